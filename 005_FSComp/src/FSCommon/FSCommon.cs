using System;
using System.Collections.Generic;
using System.IO;
using MuxBase;
using MuxCommon;

namespace FSCommon
{
	/// <summary>
	/// Error list shared by the classes of one job. The worker writes it, the host reads it.
	/// </summary>
	public class CErrorDetail
	{
		public class CErrorEntry
		{
			public MuxStatusCode Code;
			public string Sender;
			public string Message;

			public override string ToString()
			{
				return (Message == null) ? Code.ToString() : string.Format("{0}: {1}", Code, Message);
			}
		}

		private List<CErrorEntry> m_list = new List<CErrorEntry>();

		public void SetErrorList(MuxStatusCode code, object sender, string message)
		{
			CErrorEntry entry = new CErrorEntry();
			entry.Code = code;
			entry.Sender = (sender == null) ? null : sender.GetType().Name;
			entry.Message = message;
			lock (m_list)
			{
				m_list.Add(entry);
			}
		}

		public void SetErrorList(MuxStatusCode code, object sender)
		{
			SetErrorList(code, sender, null);
		}

		public void SetError(MuxStatusCode code)
		{
			SetErrorList(code, null, null);
		}

		public MuxStatusCode GetLastError()
		{
			lock (m_list)
			{
				return (m_list.Count == 0) ? MuxStatusCode.NO_ERROR : m_list[m_list.Count - 1].Code;
			}
		}

		/// <summary>
		/// "CODE: message" of the last error, or null when none is recorded.
		/// </summary>
		public string GetLastErrorDescription()
		{
			lock (m_list)
			{
				return (m_list.Count == 0) ? null : m_list[m_list.Count - 1].ToString();
			}
		}

		public void ClearError()
		{
			lock (m_list)
			{
				m_list.Clear();
			}
		}

		public List<CErrorEntry> GetErrorList()
		{
			lock (m_list)
			{
				return new List<CErrorEntry>(m_list);
			}
		}
	}

	public static class CStaff
	{
		/// <summary>
		/// Folder of this assembly, without a trailing separator.
		/// </summary>
		public static string GetMyFolder()
		{
			return Path.GetDirectoryName(typeof(CStaff).Assembly.Location);
		}
	}

	/// <summary>
	/// The intermediate and map files are big-endian.
	/// </summary>
	public static class CIMFBase
	{
		public static ushort CVT_ENDIAN16(ushort v)
		{
			return BitConverter.IsLittleEndian ? (ushort)((v >> 8) | (v << 8)) : v;
		}

		public static uint CVT_ENDIAN32(uint v)
		{
			return BitConverter.IsLittleEndian ? ((uint)CVT_ENDIAN16((ushort)v) << 16) | CVT_ENDIAN16((ushort)(v >> 16)) : v;
		}

		public static ulong CVT_ENDIAN64(ulong v)
		{
			return BitConverter.IsLittleEndian ? ((ulong)CVT_ENDIAN32((uint)v) << 32) | CVT_ENDIAN32((uint)(v >> 32)) : v;
		}
	}

	/// <summary>
	/// The allocator's names for MuxBase.FS.FileType.
	/// </summary>
	public static class FILE_TYPE
	{
		public const MuxBase.FS.FileType FILE = MuxBase.FS.FileType.TYPE_FILE;
		public const MuxBase.FS.FileType DIRECTORY = MuxBase.FS.FileType.TYPE_DIRECTORY;
	}

	public static class Define
	{
		public const uint LB_SECTOR_SIZE = CMuxConst.CONST_NUMBER_BYTES_IN_SECTOR;
	}

	/// <summary>
	/// Common part of a file or directory of the logical tree.
	/// </summary>
	public class CBaseFile
	{
		private DateTime m_creation, m_modification, m_access;

		public MuxBase.FS.FileType FileType { get; protected set; }
		public string FileName { get; set; }
		public uint FileId { get; set; }
		public CAllocationDirectory ParentDir { get; set; }
		public uint AttrMask { get; set; }
		public uint AttrFlags { get; set; }
		public bool IsCreationDateValid { get; private set; }
		public bool IsModificationDateValid { get; private set; }
		public bool IsAccessDateValid { get; private set; }

		public DateTime CreationDate
		{
			get { return m_creation; }
			set { m_creation = value; IsCreationDateValid = true; }
		}

		public DateTime ModificationDate
		{
			get { return m_modification; }
			set { m_modification = value; IsModificationDateValid = true; }
		}

		public DateTime AccessDate
		{
			get { return m_access; }
			set { m_access = value; IsAccessDateValid = true; }
		}
	}

	public class CAllocationDirectory : CBaseFile
	{
		private List<CBaseFile> m_children = new List<CBaseFile>();

		public CAllocationDirectory(CAllocationDirectory parent, uint fileId, string name)
		{
			FileType = MuxBase.FS.FileType.TYPE_DIRECTORY;
			ParentDir = parent;
			FileId = fileId;
			FileName = name;
		}

		public int NumOfFilesAndDirectories
		{
			get { return m_children.Count; }
		}

		public CBaseFile GetDirectoryOrFile(int index)
		{
			return m_children[index];
		}

		internal void Add(CBaseFile child)
		{
			m_children.Add(child);
		}

		/// <summary>
		/// Path inside the image, e.g. \BDMV\CLIPINF; the root is \.
		/// </summary>
		public string PathInImage
		{
			get { return (ParentDir == null) ? "\\" : ParentDir.PathInImage.TrimEnd('\\') + "\\" + FileName; }
		}
	}

	public class CAllocationFile : CBaseFile
	{
		private List<CExtent> m_extents = new List<CExtent>();

		public CAllocationFile(CAllocationDirectory parent, uint fileId, string name, string sourcePath, string tsIntermediateDir)
		{
			FileType = MuxBase.FS.FileType.TYPE_FILE;
			ParentDir = parent;
			FileId = fileId;
			FileName = name;
			FilePath = sourcePath;
			TsIntermediateDir = tsIntermediateDir;
			FileExt = Path.GetExtension(name);
			IsSSIFFile = string.Compare(FileExt, ".ssif", true) == 0;
			IsStreamFile = string.Compare(FileExt, ".m2ts", true) == 0;
			if (IsStreamFile)
			{
				ClipFileInfo = Path.GetFileNameWithoutExtension(name) + ".clpi";
			}
		}

		/// <summary>Source path on disk; null for an SSIF, whose data are its two clips.</summary>
		public string FilePath { get; set; }
		public string FileExt { get; private set; }
		public string TsIntermediateDir { get; private set; }
		public long FileSize { get; set; }
		public bool IsSSIFFile { get; private set; }
		public bool IsStreamFile { get; private set; }
		public CAllocationFile File2D { get; set; }
		public CAllocationFile FileDependent { get; set; }
		/// <summary>Name of the clip information file of a stream file.</summary>
		public string ClipFileInfo { get; private set; }
		public DbInformation_SeenFromClip CLPI { get; set; }

		public int NumOfExtents
		{
			get { return m_extents.Count; }
		}

		public CExtent GetExtent(int index)
		{
			return m_extents[index];
		}

		public void AddExtent(CExtent extent)
		{
			m_extents.Add(extent);
		}

		internal void RemoveAllExtents()
		{
			m_extents.Clear();
		}
	}

	public class CExtent
	{
		public CExtent(byte layerNo, uint lbn, uint length, uint sectors, bool ssifOnly, ulong offset)
		{
			LayerNo = layerNo;
			LBN = lbn;
			ExtentLength = length;
			ExtentSector = sectors;
			IsSSIFOnly = ssifOnly;
			Offset = offset;
		}

		public byte LayerNo { get; set; }
		public uint LBN { get; set; }
		/// <summary>Length in bytes.</summary>
		public uint ExtentLength { get; set; }
		public uint ExtentSector { get; set; }
		public bool IsSSIFOnly { get; set; }
		/// <summary>Offset of the extent's first byte in the source file.</summary>
		public ulong Offset { get; set; }
	}

	/// <summary>
	/// Allocation descriptors of a multi-extent stream or SSIF file. For the UDF image an extent
	/// longer than a UDF descriptor can hold (30 bits, whole sectors) is split.
	/// </summary>
	public class CAllocationDescriptor : CMuxBase
	{
		public const uint MAX_AD_LENGTH = 0x3FFFF800;

		public class CAD
		{
			public uint LBN;
			public uint Size;
			public bool ExtSSOnly;
		}

		public class CExtentItem
		{
			public uint LBN;
			public uint Size;
			public ulong Offset;
		}

		private CAllocationFile m_file;
		private bool m_udf;

		public List<CAD> ADList = new List<CAD>();
		public List<CExtentItem> ExtentList = new List<CExtentItem>();

		public CAllocationDescriptor(ErrorDelegate pED, WarningDelegate pWD)
			: base(pED, pWD)
		{
		}

		public uint AD_num
		{
			get { return (uint)ADList.Count; }
		}

		public uint ExtentList_num
		{
			get { return (uint)ExtentList.Count; }
		}

		public void Init(CVolumeManager volMan, CAllocationFile file, bool udf)
		{
			m_file = file;
			m_udf = udf;
		}

		public void Attach()
		{
			ADList.Clear();
			ExtentList.Clear();
			for (int i = 0; i < m_file.NumOfExtents; i++)
			{
				CExtent ext = m_file.GetExtent(i);
				CExtentItem item = new CExtentItem();
				item.LBN = ext.LBN;
				item.Size = ext.ExtentLength;
				item.Offset = ext.Offset;
				ExtentList.Add(item);

				uint lbn = ext.LBN;
				uint rest = ext.ExtentLength;
				do
				{
					CAD ad = new CAD();
					ad.LBN = lbn;
					ad.Size = (m_udf && rest > MAX_AD_LENGTH) ? MAX_AD_LENGTH : rest;
					ad.ExtSSOnly = ext.IsSSIFOnly;
					ADList.Add(ad);
					lbn += ad.Size / Define.LB_SECTOR_SIZE;
					rest -= ad.Size;
				} while (rest > 0);
			}
		}
	}

	/// <summary>
	/// One physical group (sequence or interleave unit): files in the order they are laid out.
	/// </summary>
	public class CPhysicalAllocationInfo
	{
		private List<CAllocationFile> m_files = new List<CAllocationFile>();

		public CPhysicalAllocationInfo(byte allocationType)
		{
			AllocationType = allocationType;
		}

		public byte AllocationType { get; private set; }

		public int NumOfFiles
		{
			get { return m_files.Count; }
		}

		public CAllocationFile GetFile(int index)
		{
			return m_files[index];
		}

		/// <summary>
		/// Puts the file right after the file with ID folderId, or at the end when there is none.
		/// </summary>
		public bool InsertFile(uint folderId, CAllocationFile file)
		{
			int index = m_files.FindIndex(f => f.FileId == folderId);
			m_files.Insert((index < 0) ? m_files.Count : index + 1, file);
			return true;
		}
	}
}
