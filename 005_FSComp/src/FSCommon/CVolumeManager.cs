using System;
using System.Collections;
using System.Collections.Generic;
using MuxBase;
using MuxCommon;

namespace FSCommon
{
	/// <summary>
	/// The volume model: the logical tree the descriptor names, the physical groups in layout
	/// order, the extents the allocator gives each file and the layer geometry.
	///
	/// LBN layout: 0-31 reserved (metadata file entry at 0), the metadata file from 32, one ECC
	/// block of UID mapping data, the user files, and the metadata mirror (its file entry in the
	/// sector before it) at the end of layer 0, or before the file the descriptor names. The
	/// partition starts at sector 0 of the image, so an LSN equals its LBN.
	/// </summary>
	public class CVolumeManager : CMuxBase
	{
		public const uint ECC_BLOCK_SECTORS = 32;
		public const uint METADATA_START_LBN = 32;
		public const uint PARTITION_START_LSN = 0;

		private CErrorDetail m_pError;
		private CAllocationDirectory m_root = new CAllocationDirectory(null, 0, "");
		private Dictionary<uint, CBaseFile> m_ids = new Dictionary<uint, CBaseFile>();
		private List<CPhysicalAllocationInfo> m_groups = new List<CPhysicalAllocationInfo>();
		private uint m_logicalVolumeSpaceLength;
		private DateTime m_recordingDate;

		public CVolumeManager(ErrorDelegate pED, WarningDelegate pWD)
			: base(pED, pWD)
		{
			m_ids[0] = m_root;
		}

		public void SetError(CErrorDetail pError)
		{
			m_pError = pError;
		}

		public MuxDriveType DriveType { get; set; }

		#region logical tree
		public CAllocationDirectory AddDirectory(uint parentId, uint fileId, string name)
		{
			CAllocationDirectory parent = GetDirectory(parentId);
			if (parent == null)
				return null;
			CAllocationDirectory dir = new CAllocationDirectory(parent, fileId, name);
			parent.Add(dir);
			m_ids[fileId] = dir;
			return dir;
		}

		public CAllocationFile AddFile(uint parentId, uint fileId, string name, string sourcePath, string tsIntermediateDir)
		{
			CAllocationDirectory parent = GetDirectory(parentId);
			if (parent == null)
				return null;
			CAllocationFile file = new CAllocationFile(parent, fileId, name, sourcePath, tsIntermediateDir);
			parent.Add(file);
			m_ids[fileId] = file;
			return file;
		}

		private CAllocationDirectory GetDirectory(uint id)
		{
			CBaseFile item;
			return m_ids.TryGetValue(id, out item) ? item as CAllocationDirectory : null;
		}

		public CAllocationFile SearchFile(uint fileId)
		{
			CBaseFile item;
			return m_ids.TryGetValue(fileId, out item) ? item as CAllocationFile : null;
		}

		/// <summary>
		/// Looks in the physical groups first, then in the logical tree.
		/// </summary>
		public CAllocationFile FindFile(uint fileId)
		{
			foreach (CAllocationFile file in GetPhysicalFileList())
			{
				if (file.FileId == fileId)
					return file;
			}
			return SearchFile(fileId);
		}

		/// <summary>
		/// The SSIF under dir (null = the whole tree) that uses clip as its base or dependent view.
		/// </summary>
		public CAllocationFile GetSSIFFileFromClip(CAllocationFile clip, CAllocationDirectory dir)
		{
			List<CAllocationFile> list = new List<CAllocationFile>();
			CollectFiles(dir ?? m_root, list);
			return list.Find(f => f.IsSSIFFile && (f.File2D == clip || f.FileDependent == clip));
		}

		public void GetLogicalFileList(List<CAllocationFile> list)
		{
			CollectFiles(m_root, list);
		}

		private static void CollectFiles(CAllocationDirectory dir, List<CAllocationFile> list)
		{
			for (int i = 0; i < dir.NumOfFilesAndDirectories; i++)
			{
				CBaseFile child = dir.GetDirectoryOrFile(i);
				if (child is CAllocationDirectory)
					CollectFiles((CAllocationDirectory)child, list);
				else
					list.Add((CAllocationFile)child);
			}
		}

		/// <summary>
		/// IDs of the logical files, leaving out the clips an SSIF is made of.
		/// </summary>
		public void GetLogicalFileIDsWithoutClipOfSSIF(ArrayList ids)
		{
			List<CAllocationFile> list = new List<CAllocationFile>();
			CollectFiles(m_root, list);
			foreach (CAllocationFile file in list)
			{
				if (GetSSIFFileFromClip(file, null) == null)
					ids.Add(file.FileId);
			}
		}

		public CAllocationDirectory GetLogicalRootDirectory()
		{
			return m_root;
		}

		public string GetLogicalFilePath(CAllocationFile file)
		{
			return file.ParentDir.PathInImage.TrimEnd('\\') + "\\" + file.FileName;
		}

		public uint GetNumOfAllFiles()
		{
			List<CAllocationFile> list = new List<CAllocationFile>();
			CollectFiles(m_root, list);
			return (uint)list.Count;
		}

		internal uint GetNumOfAllEntries()
		{
			return (uint)m_ids.Count;
		}
		#endregion

		#region physical groups
		public bool AddPhysicalFileGroup(byte allocType, int count, uint[] fileIds)
		{
			CPhysicalAllocationInfo group = new CPhysicalAllocationInfo(allocType);
			for (int i = 0; i < count; i++)
			{
				CAllocationFile file = SearchFile(fileIds[i]);
				if (file == null)
				{
					m_pError.SetErrorList(MuxStatusCode.FS_XML_VALUE_INVALID, this, string.Format("File_ID({0}) in <Physical_dir_struct> is not a file.", fileIds[i]));
					return false;
				}
				group.InsertFile(uint.MaxValue, file);
			}
			m_groups.Add(group);
			return true;
		}

		/// <summary>
		/// A new list of the files of all groups in layout order.
		/// </summary>
		public ArrayList GetPhysicalFileList()
		{
			ArrayList list = new ArrayList();
			foreach (CPhysicalAllocationInfo group in m_groups)
			{
				for (int i = 0; i < group.NumOfFiles; i++)
					list.Add(group.GetFile(i));
			}
			return list;
		}

		public List<CPhysicalAllocationInfo> PhysicalGroupList
		{
			get { return m_groups; }
		}

		/// <summary>
		/// The group holding the file with this ID, or null.
		/// </summary>
		public CPhysicalAllocationInfo GetPhysicalGroup(uint fileId)
		{
			return m_groups.Find(g => { for (int i = 0; i < g.NumOfFiles; i++) { if (g.GetFile(i).FileId == fileId) return true; } return false; });
		}

		/// <summary>
		/// ID of the AACS directory (AACS\DUPLICATE for the backup), or 0.
		/// </summary>
		public uint GetAACSFolderID(CAllocationDirectory dir, bool backup)
		{
			CAllocationDirectory aacs = FindChild(dir ?? m_root, "AACS") as CAllocationDirectory;
			if (aacs != null && backup)
				aacs = FindChild(aacs, "DUPLICATE") as CAllocationDirectory;
			return (aacs == null) ? 0 : aacs.FileId;
		}

		/// <summary>
		/// ID of the content certificate of a layer (Content000.cer, Content001.cer), or 0.
		/// </summary>
		public uint GetAACSCertFile(CAllocationDirectory dir, byte layer, bool backup)
		{
			CAllocationDirectory aacs = GetDirectory(GetAACSFolderID(dir, backup));
			CBaseFile cert = (aacs == null || aacs == m_root) ? null : FindChild(aacs, string.Format("Content00{0}.cer", layer));
			return (cert == null) ? 0 : cert.FileId;
		}

		private static CBaseFile FindChild(CAllocationDirectory dir, string name)
		{
			for (int i = 0; i < dir.NumOfFilesAndDirectories; i++)
			{
				if (string.Compare(dir.GetDirectoryOrFile(i).FileName, name, true) == 0)
					return dir.GetDirectoryOrFile(i);
			}
			return null;
		}
		#endregion

		#region extents
		public void RemoveAllExtentItem()
		{
			List<CAllocationFile> list = new List<CAllocationFile>();
			CollectFiles(m_root, list);
			list.ForEach(f => f.RemoveAllExtents());
		}

		/// <summary>
		/// Drops the extents of every file except the base and dependent clips of an SSIF.
		/// </summary>
		public void RemoveAllExtentItemWithoutBeseDependent()
		{
			List<CAllocationFile> list = new List<CAllocationFile>();
			CollectFiles(m_root, list);
			foreach (CAllocationFile file in list)
			{
				if (GetSSIFFileFromClip(file, null) == null)
					file.RemoveAllExtents();
			}
		}
		#endregion

		#region geometry
		public uint ConvertLBNToLSN(uint lbn)
		{
			return lbn + PARTITION_START_LSN;
		}

		public byte NumOfLayers { get; set; } = 1;
		/// <summary>First LBN of layer 1; 0 for a single layer.</summary>
		public uint LayerBreakPoint { get; set; }
		/// <summary>Largest layer size in ECC blocks; 0 = no limit.</summary>
		public uint LayerMaxSize { get; set; }
		public uint? MirrorBeforeID { get; set; }
		public uint MirrorLBN { get; set; }
		public byte MirrorLayerNo { get; set; }
		public bool LayerBreakSpec { get; set; }
		public bool LayerBreakOver { get; set; }
		public uint LayerBreakFileID { get; set; }
		public uint LayerBreakStcID { get; set; }
		public uint LayerBreakPTS { get; set; }
		public uint LayerBreakRange { get; set; }
		/// <summary>Sectors of the metadata file, its mirror and the UID mapping data.</summary>
		public uint MetadataFile { get; set; }
		public uint MetadataMirrorFile { get; set; }
		public uint UIDMappingDataFile { get; set; }
		/// <summary>Sectors of user files on layer 0 and layer 1.</summary>
		public uint Files0 { get; set; }
		public uint Files1 { get; set; }

		/// <summary>
		/// The mirror goes before a file the descriptor names only when it names one.
		/// </summary>
		public bool IsMirrorSpec
		{
			get { return MirrorBeforeID.HasValue; }
		}

		public uint GetLogicalVolumeSpaceLength()
		{
			return m_logicalVolumeSpaceLength;
		}

		internal void SetLogicalVolumeSpaceLength(uint sectors)
		{
			m_logicalVolumeSpaceLength = sectors;
		}

		public uint GetVolumeSpaceLength()
		{
			return PARTITION_START_LSN + m_logicalVolumeSpaceLength;
		}

		public uint GetLayerFAU(int layer)
		{
			return (layer == 0) ? 0 : ConvertLBNToLSN(LayerBreakPoint);
		}

		public uint GetLayerLAU(int layer)
		{
			return ((layer == 0 && NumOfLayers > 1) ? ConvertLBNToLSN(LayerBreakPoint) : GetVolumeSpaceLength()) - 1;
		}

		/// <summary>
		/// Rounds a sector count to whole ECC blocks, up or (roundDown) down.
		/// </summary>
		public uint AdjustEccBlock(uint sectors, bool roundDown)
		{
			uint blocks = sectors / ECC_BLOCK_SECTORS;
			if (!roundDown && (sectors % ECC_BLOCK_SECTORS) != 0)
				blocks++;
			return blocks * ECC_BLOCK_SECTORS;
		}

		public uint GetUIDMappingDataStartLBN()
		{
			return METADATA_START_LBN + MetadataFile;
		}

		public uint GetUIDMappingDataBytes()
		{
			return UIDMappingDataFile * Define.LB_SECTOR_SIZE;
		}
		#endregion

		#region volume identification
		public string VolumeID { get; set; }
		public string VolumeSetID { get; set; }
		public string ApplicationID { get; set; }
		public string ImplementationID { get; set; }
		public string ImplementationUse { get; set; }
		public string LogicalVolumeID { get; set; }
		public string FileSetID { get; set; }
		public bool IsRecordingDateValid { get; private set; }

		public DateTime RecordingDate
		{
			get { return m_recordingDate; }
			set { m_recordingDate = value; IsRecordingDateValid = true; }
		}
		#endregion
	}
}
