// Stand-in for FileAllocator.CAllocator and CSeamlessConUnit, the disc layout engine (no package
// serves it). It lays the files out one after another in the order of the physical groups on the
// volume model: the metadata file at LBN 32, one ECC block of UID mapping data, then each file in
// whole sectors (an SSIF is its dependent clip then its base clip), the metadata mirror before the
// file the descriptor names or at the end of layer 0, and layer 1 from the layer-break file on
// (a break given by clip, STC and PTS breaks before that clip). It does no interleaving and no
// seamless-jump checks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using FSCommon;
using MuxBase;
using MuxBase.FS;
using MuxCommon;

namespace FileAllocator
{
	public class CAllocator
	{
		/// <summary>Longest extent of one file; larger files get several extents.</summary>
		public const uint MAX_EXTENT_LENGTH = 0x3FFFF800;

		private CErrorDetail m_pError;
		private MuxDriveType m_driveType;
		private CSeamlessConUnit m_scUnit;
		private bool m_layerBreakSpec;
		private uint m_layerBreakFileId;

		public CAllocator(ErrorDelegate pED, WarningDelegate pWD)
		{
		}

		public CVolumeManager VolumeManager { private get; set; }
		public uint MaxLayerEcc { private get; set; }
		public bool IsMirrorSpec { private get; set; }
		public uint MirrorBeforeID { private get; set; }
		public string FsIntermediateFolder { private get; set; }
		public CNotice Notice { private get; set; }

		public void SetError(CErrorDetail pError)
		{
			m_pError = pError;
		}

		public void SetDriveType(MuxDriveType type)
		{
			m_driveType = type;
		}

		public void SetSeamlessConUnit(CSeamlessConUnit unit)
		{
			m_scUnit = unit;
		}

		public void SetLayerBreak(bool spec, bool over, uint fileId, uint stcId, uint pts, uint range)
		{
			m_layerBreakSpec = spec;
			m_layerBreakFileId = fileId;
		}

		public void Init()
		{
		}

		public bool Allocate()
		{
			CVolumeManager vm = VolumeManager;
			vm.MetadataFile = vm.AdjustEccBlock(2 * vm.GetNumOfAllEntries(), false);
			vm.MetadataMirrorFile = vm.MetadataFile;
			vm.UIDMappingDataFile = CVolumeManager.ECC_BLOCK_SECTORS;
			uint cursor = vm.GetUIDMappingDataStartLBN() + vm.UIDMappingDataFile;
			uint layerStart = cursor;
			byte layer = 0;
			bool mirrorPlaced = false;
			vm.LayerBreakPoint = 0;

			ArrayList files = vm.GetPhysicalFileList();
			for (int i = 0; i < files.Count; i++)
			{
				CAllocationFile file = (CAllocationFile)files[i];
				if (Notice.IsAborted())
				{
					m_pError.SetErrorList(MuxStatusCode.MUX_ABORT, this, "Allocation was aborted.");
					return false;
				}
				Notice.SetProgNo(file.IsSSIFFile ? ProgNo.PROG_ALLOCATING_SSIF : ProgNo.PROG_ALLOCATING);

				if (m_layerBreakSpec && layer == 0 && file.FileId == m_layerBreakFileId)
				{
					cursor = vm.AdjustEccBlock(cursor, false);
					vm.Files0 = cursor - layerStart;
					if (!mirrorPlaced)
					{
						cursor = PlaceMirror(cursor, layer);
						mirrorPlaced = true;
					}
					if (!CheckLayerSize(cursor, 0))
						return false;
					vm.LayerBreakPoint = layerStart = cursor;
					layer = 1;
				}
				if (IsMirrorSpec && !mirrorPlaced && file.FileId == MirrorBeforeID)
				{
					cursor = PlaceMirror(vm.AdjustEccBlock(cursor, false), layer);
					mirrorPlaced = true;
				}

				if (file.IsSSIFFile)
				{
					cursor = PlaceFile(file.FileDependent, cursor, layer);
					cursor = PlaceFile(file.File2D, cursor, layer);
					file.RemoveAllExtents();
					foreach (CAllocationFile clip in new CAllocationFile[] { file.FileDependent, file.File2D })
					{
						for (int e = 0; e < clip.NumOfExtents; e++)
						{
							CExtent ext = clip.GetExtent(e);
							file.AddExtent(new CExtent(ext.LayerNo, ext.LBN, ext.ExtentLength, ext.ExtentSector, false, ext.Offset));
						}
					}
				}
				else
				{
					cursor = PlaceFile(file, cursor, layer);
				}
				Notice.ProgressNotice((uint)(i + 1), (uint)files.Count);
			}
			Notice.End();

			cursor = vm.AdjustEccBlock(cursor, false);
			if (layer == 0)
			{
				vm.Files0 = cursor - layerStart;
				if (!mirrorPlaced)
					cursor = PlaceMirror(cursor, 0);
			}
			else
			{
				vm.Files1 = cursor - layerStart;
			}
			vm.NumOfLayers = (byte)(layer + 1);
			vm.SetLogicalVolumeSpaceLength(cursor);
			return CheckLayerSize((layer == 0) ? cursor : cursor - vm.LayerBreakPoint, layer);
		}

		/// <summary>
		/// Keeps extents the file still has when they lie at or after the cursor (base and
		/// dependent clips keep theirs across passes; extents read back from extent.bin have no
		/// source offsets, so these are counted again); otherwise places the file at the cursor.
		/// Returns the first sector after the file.
		/// </summary>
		private uint PlaceFile(CAllocationFile file, uint cursor, byte layer)
		{
			if (file.NumOfExtents > 0 && file.GetExtent(0).LBN >= cursor)
			{
				ulong off = 0;
				for (int e = 0; e < file.NumOfExtents; e++)
				{
					file.GetExtent(e).Offset = off;
					off += file.GetExtent(e).ExtentLength;
				}
				CExtent last = file.GetExtent(file.NumOfExtents - 1);
				return last.LBN + last.ExtentSector;
			}
			file.RemoveAllExtents();
			file.FileSize = new FileInfo(file.FilePath).Length;
			ulong offset = 0;
			while (offset < (ulong)file.FileSize)
			{
				uint length = (uint)Math.Min((ulong)MAX_EXTENT_LENGTH, (ulong)file.FileSize - offset);
				uint sectors = (length + Define.LB_SECTOR_SIZE - 1) / Define.LB_SECTOR_SIZE;
				file.AddExtent(new CExtent(layer, cursor, length, sectors, false, offset));
				cursor += sectors;
				offset += length;
			}
			return cursor;
		}

		/// <summary>
		/// One ECC block whose last sector holds the mirror's file entry, then the mirror itself.
		/// </summary>
		private uint PlaceMirror(uint cursor, byte layer)
		{
			VolumeManager.MirrorLBN = cursor + CVolumeManager.ECC_BLOCK_SECTORS;
			VolumeManager.MirrorLayerNo = layer;
			return VolumeManager.MirrorLBN + VolumeManager.MetadataMirrorFile;
		}

		private bool CheckLayerSize(uint sectors, byte layer)
		{
			if (MaxLayerEcc > 0 && sectors > MaxLayerEcc * CVolumeManager.ECC_BLOCK_SECTORS)
			{
				m_pError.SetErrorList(MuxStatusCode.MUX_ERROR, this, string.Format("Layer {0} needs {1} sectors, more than Layer_max_size ({2} ECC blocks).", layer, sectors, MaxLayerEcc));
				return false;
			}
			return true;
		}

		/// <summary>
		/// Nothing is held between passes.
		/// </summary>
		public void Terminal()
		{
		}
	}

	/// <summary>
	/// Seamless connections between clips as the descriptor lists them.
	/// </summary>
	public class CSeamlessConUnit
	{
		private CVolumeManager m_volMan;
		private List<uint[]> m_list = new List<uint[]>();
		public string m_errStr;

		public CSeamlessConUnit(CVolumeManager volMan)
		{
			m_volMan = volMan;
		}

		/// <summary>
		/// A connection end must be a stream file or an SSIF of the logical tree.
		/// </summary>
		public bool CheckClip(uint fileId)
		{
			CAllocationFile file = m_volMan.SearchFile(fileId);
			if (file == null || !(file.IsStreamFile || file.IsSSIFFile))
			{
				m_errStr = string.Format("FileID({0}) specified for <Seamless_connection_unit> is not a clip.", fileId);
				return false;
			}
			return true;
		}

		public void AddListFsDesc(uint fromId, uint toId, bool multiAngle)
		{
			m_list.Add(new uint[] { fromId, toId, multiAngle ? 1u : 0u });
		}

		public ArrayList GetToIDs(uint fromId)
		{
			ArrayList ids = new ArrayList();
			m_list.ForEach(c => { if (c[0] == fromId) ids.Add(c[1]); });
			return ids;
		}

		public ArrayList GetFromIDs(uint toId)
		{
			ArrayList ids = new ArrayList();
			m_list.ForEach(c => { if (c[1] == toId) ids.Add(c[0]); });
			return ids;
		}
	}
}
