/*
 * Save records the on-disk length of each .clpi file lying directly in \BDMV\CLIPINF or
 * \BDMV\BACKUP\CLIPINF in the volume manager's physical file list. IsReAllocateRequired later
 * compares those lengths with the present ones in whole sectors. If any file gained a sector,
 * ResizeAllFile rewrites the size and single extent of every saved file. Save must run first, and
 * the public methods keep exception messages in ErrorMsg and return false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using FSCommon;
using MuxCommon;

namespace FSComp
{
	internal class CReAllocationCheckerItem
	{
		private CAllocationFile m_file;
		private long m_length;	// Size from the output of DB command
		

		public CReAllocationCheckerItem()
		{
		}

		public CReAllocationCheckerItem(CAllocationFile file, long length)
		{
			m_file = file;
			m_length = length;
		}

		public CAllocationFile File
		{
			get { return m_file; }
			set { m_file = value; }
		}

		public long Length
		{
			get { return m_length; }
			set { m_length = value; }
		}

		#region enum ItemType
		public enum ItemType
		{
			Unknown = -1,
			File = 0,
		}
		#endregion
	}

	internal class CReAllocationChecker : IDisposable
	{
		private CVolumeManager m_volMan;
		private List<CReAllocationCheckerItem> m_list = new List<CReAllocationCheckerItem>();
		private string m_errorMsg;
		
		#region constructor
		public CReAllocationChecker(CVolumeManager volMan)
		{
			m_volMan = volMan;
		}
		#endregion

		#region public property method
		public string ErrorMsg
		{
			get { return m_errorMsg; }
		}
		#endregion

		#region IDisposable
		public void Dispose()
		{
			m_list.Clear();
		}
		#endregion

		#region Save cliipinf file lengths
		public bool Save()
		{
			try
			{
				CreateItemList();
				return true;
			}
			catch (Exception e)
			{
				m_errorMsg = e.Message;
			}
			return false;
		}
		#endregion

		#region Check the length of clipinf file
		public bool IsReAllocateRequired(ref bool reAlloc)
		{
			// The return value only reports success: true with reAlloc false means no file grew,
			// and a missing file makes FileInfo.Length throw, giving false with ErrorMsg set.
			reAlloc = false;

			try
			{
				for (int num = 0; num < m_list.Count; num++)
				{
					CAllocationFile file = m_list[num].File;
					FileInfo fileInfo = new FileInfo(file.FilePath);

					if (IsChangedFileSize(m_list[num].Length, fileInfo.Length))
					{
						reAlloc = true;
						break;
					}
				}

				// Reallocate all clipinf files
				if (reAlloc)
				{
					return ResizeAllFile();
				}
				return true;
			}
			catch (Exception e)
			{
				m_errorMsg = e.Message;
			}
			return false;
		}

		/// <summary>
		/// Resize all clipinf files
		/// </summary>
		public bool ResizeAllFile()
		{
			try
			{
				for (int num = 0; num < m_list.Count; num++)
				{
					CAllocationFile file = m_list[num].File;
					FileInfo fileInfo = new FileInfo(file.FilePath);

					// Every saved file is passed, not only the grown ones; ResizeFile skips those
					// whose recorded FileSize already equals the disk length.
					ResizeFile(m_list[num].File, fileInfo.Length);
				}
				return true;
			}
			catch (Exception e)
			{
				m_errorMsg = e.Message;
			}
			return false;
		}
		#endregion

		#region private method
		private void CreateItemList()
		{
			// Clearing first makes each Save replace the previous snapshot instead of adding to
			// it.
			m_list.Clear();

			CAllocationFile file;
			ArrayList fileList = m_volMan.GetPhysicalFileList();

			for (int num = 0; num < fileList.Count; num++)
			{
				file = (CAllocationFile)fileList[num];

				if (IsClipInfoFile(file))
				{
					FileInfo fileInfo = new FileInfo(file.FilePath);
					m_list.Add(new CReAllocationCheckerItem(file, fileInfo.Length));
				}
			}
		}

		private bool IsClipInfoFile(CAllocationFile file)
		{
			CAllocationDirectory parentDir = (CAllocationDirectory)file.ParentDir;
			if (parentDir == null)
				return false;

			// Comparisons ignore case, so \bdmv\clipinf and X.CLPI also match; files in subfolders
			// of these directories do not.
			if (String.Compare(parentDir.PathInImage, @"\BDMV\CLIPINF", true) == 0 ||
				String.Compare(parentDir.PathInImage, @"\BDMV\BACKUP\CLIPINF", true) == 0)
			{
				if (String.Compare(file.FileExt, ".clpi", true) == 0)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Returns true if the length of the previous file is shorter than the current one.
		/// </summary>
		private bool IsChangedFileSize(long prevLen, long curLen)
		{
			// Lengths are rounded up to whole sectors. Growing from one byte to exactly one sector
			// stays at 1 sector and returns false, while one byte more gives 2 sectors and returns
			// true; shrinking never returns true.
			uint prevSize = (uint)(prevLen / CMuxConst.CONST_NUMBER_BYTES_IN_SECTOR);
			if (prevLen % CMuxConst.CONST_NUMBER_BYTES_IN_SECTOR > 0)
				prevSize++;

			uint curSize = (uint)(curLen / CMuxConst.CONST_NUMBER_BYTES_IN_SECTOR);
			if (curLen % CMuxConst.CONST_NUMBER_BYTES_IN_SECTOR > 0)
				curSize++;

			if (prevSize < curSize)
				return true;

			return false;
		}

		/// <summary>
		/// A file is resize
		/// </summary>
		private void ResizeFile(CAllocationFile file, long newSize)
		{
			if (file.NumOfExtents == 0)
				return;

			if (file.FileSize == newSize)
				return;

			// Only single-extent files can be resized here, since the whole new size is put into
			// extent 0.
			if (1 < file.NumOfExtents)
				throw new Exception(String.Format("Internal error: The size of the file is larger than the maximum size of a extent. File={0}",
					file.FilePath));

			CExtent extent = file.GetExtent(0);
			uint sectors = (uint)(newSize / CMuxConst.CONST_NUMBER_BYTES_IN_SECTOR);
			if (newSize % CMuxConst.CONST_NUMBER_BYTES_IN_SECTOR != 0)
				sectors++;

			file.FileSize = newSize;
			// ExtentLength takes the byte count and ExtentSector the rounded-up sector count, so
			// one and a half sectors of bytes gives 2.
			extent.ExtentLength = (uint)newSize;
			extent.ExtentSector = sectors;
		}
		#endregion
	}
}
