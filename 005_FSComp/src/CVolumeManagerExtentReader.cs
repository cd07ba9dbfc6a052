using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using FSCommon;
using MuxBase;
using MuxCommon;

namespace FSComp
{
	internal class CVolumeManagerExtentReader : CMuxBase, IDisposable
	{
		private CVolumeManager m_volMan;
		private CErrorDetail m_pError;

		private udf_image m_udf;
		private FileStream m_udfStream;
		private BinaryReader m_udfReader;

		private uint m_maxUserFileLBN;
		private bool m_partialAlloc;		// Only clipinf


		public CVolumeManagerExtentReader(ErrorDelegate pED, WarningDelegate pWD,
			CVolumeManager volMan, CErrorDetail pError, bool partialAlloc)
				: base(pED, pWD)
		{
			m_volMan = volMan;
			m_pError = pError;
			m_partialAlloc = partialAlloc;
		}

		public void Dispose()
		{
			if (m_udfReader != null)
			{
				m_udfReader.Close();
				m_udfReader = null;
			}

			if (m_udfStream != null)
			{
				m_udfStream.Close();
				m_udfStream = null;
			}
		}

		#region public method
		/// <summary>
		/// The order matters: the XML and extent.bin are opened first, volume info sets the layer
		/// count and break point that extent parsing uses, and user file sizes need the highest LBN
		/// that extent parsing finds.
		/// </summary>
		public bool GetDataFromFile(string path)
		{
			if (!ReadUdfImageXml(path))
				return false;

			// Parse 
			if (!GetVolumeInfo())
				return false;

			if (!GetExtentInfo())
				return false;

			GetUserFileSize();

			return true;
		}
		#endregion

		#region create Udf image of DP XML
		private bool ReadUdfImageXml(string path)
		{
			XmlReader reader = null;
			XmlReaderSettings settings = null;

			string xsd = CStaff.GetMyFolder() + "\\udf_image.xsd";

			// Create the XmlReader object with validator
			try
			{
				settings = new XmlReaderSettings();
				settings.ValidationType = ValidationType.Schema;
				// add xsd file
				settings.Schemas.Add(null, xsd);     
				// The reader copies the settings, so the schema is added before it is created.
				reader = XmlReader.Create(path, settings);
			}
			catch (Exception e)
			{
				m_pError.SetErrorList(MuxStatusCode.GENERAL__XML_UNABLE_TO_OPEN,
					this, e.Message);
				return false;
			}

			m_udf = new udf_image();

			// Parse xml file

			/*
			 * In xml parser, the target information is converted in columnName (item name)
			 * and column value ("=value").
			 * Then the internal DataSet of the parser creates a DataRow in a DataTable.
			 * 
			 * CURSOR is operated according to the number of columns, 
			 * so DataRow can be accessible by using ***Array()
			 * e.g.) m_udf.signature.Array().value;
			 * 
			 * Furthermore, the item (DataRow) can be managed as an array
			 * e.g.) thinner_break_point[0]
			 */
			try
			{
				m_udf.ReadXml(reader);

				// Open and Parse extent.bin

				string binPath;
				binPath = String.Format("{0}\\extent.bin", Path.GetDirectoryName(path));

				// Reopening replaces any stream left from an earlier call, so the reader never
				// keeps two handles.
				if (m_udfReader != null)
					m_udfReader.Close();

				if (m_udfStream != null)
					m_udfStream.Close();

				m_udfStream = new FileStream(binPath, FileMode.Open, FileAccess.Read);
				m_udfReader = new BinaryReader(m_udfStream);
				// Check the version of mux intermediate file
				BinFileCheckVersion();

				reader.Close();
				return true;
			}
			catch (Exception fe)
			{
				m_pError.SetErrorList(MuxStatusCode.GENERAL__XML_UNABLE_TO_OPEN,
					this, fe.Message);
				reader.Close();
			}
			return false;
		}
		#endregion

		#region Check the version of extent.bin
		/// <summary>
		/// The header starts with the ASCII version text, compared byte by byte; any difference
		/// throws. The 6 bytes after it are skipped, so extent groups start at offset 16, which
		/// BinFileSeekToFileID rewinds to.
		/// </summary>
		private void BinFileCheckVersion()
		{
			string version = CCtrlAllocator.UDF_BIN_VERSION;
			string errMessage = "The version of FS intermediate file is illegal. Please ReExecution DB and Allocation.";

			m_udfStream.Seek(0, SeekOrigin.Begin);
			byte[] binversion = m_udfReader.ReadBytes(version.Length);

			if (binversion == null || binversion.Length != version.Length)
				throw new Exception(errMessage);

			for (int i = 0; i < version.Length; i++)
			{
				if (Convert.ToChar(binversion[i]) != version[i])
					throw new Exception(errMessage);
			}

			// The excess portion in the header of extent.bin overplus
			m_udfStream.Seek(6, SeekOrigin.Current);
		}
		#endregion

		#region Extent.bin Seek
		/// <summary>
		/// Seek the file extent information by specifying the file ID
		/// </summary>
		private void BinFileSeekToFileID(uint fileID)
		{
			// Scans extent groups forward from the current position. Each group is a file ID, an
			// extent count with 12 bytes per extent, then a descriptor count with 20 bytes per
			// descriptor. If the end is reached, it rewinds once to offset 16 and throws if the ID
			// is still missing. When it returns, the stream is just past the matching file ID.
			uint alocExtents;
			uint numOfAllocationExtents = 0;
			uint thisFileID = 0;
			
			bool found = false;
			bool again = false;		// In the case that the corresponding ID is not detected halfway

			while (!found)
			{
				// endless loop check
				// First time to go back to the front
				if (again)
					m_udfStream.Seek(16, SeekOrigin.Begin);

				// Check the file ID of Extent Group
				while (m_udfStream.Position < m_udfStream.Length)
				{
					thisFileID = CIMFBase.CVT_ENDIAN32(m_udfReader.ReadUInt32());
					if (thisFileID == fileID)
					{
						found = true;
						break;
					}

					// Read the value n of Number of Allocation Extents
					numOfAllocationExtents = CIMFBase.CVT_ENDIAN32(m_udfReader.ReadUInt32());
					m_udfStream.Seek(12 * numOfAllocationExtents,
						SeekOrigin.Current);

					alocExtents = CIMFBase.CVT_ENDIAN32(m_udfReader.ReadUInt32());
					m_udfStream.Seek(20 * alocExtents,
						SeekOrigin.Current);
				}

				if (!found)
				{
					if (again)
						throw new Exception("Failed in the input of the FS intermediate file.");

					// Another try again from the beginning
					again = true;
				}
			}
		}
		#endregion

		#region Get volume information from UdfImage

		private bool GetVolumeInfo()
		{
			// Partial allocation re-reads only clip-info extents, so layer and metadata sizes from
			// the first pass are kept.
			if (m_partialAlloc)	// ClipInf 
				return true;

			try
			{
				m_volMan.LayerBreakPoint = m_udf.layer_break_point[0].LBN;

				// A break point of zero means a single-layer disc.
				if (0 < m_udf.layer_break_point[0].LBN)
					m_volMan.NumOfLayers = 2;
				else
					m_volMan.NumOfLayers = 1;

				m_volMan.MetadataFile = m_udf.metadata_extent[0].extent_length;
				
				// With a filler (Note: UIDMapping is ECC Block Granularity in FSmux)
				// not ceil. discard utility follows FSmux.
				m_volMan.UIDMappingDataFile =
					m_udf.UID_mapping_data_extent[0].extent_length / CMuxConst.CONST_NUMBER_BYTES_IN_SECTOR;
				if ((m_udf.UID_mapping_data_extent[0].extent_length %
					CMuxConst.CONST_NUMBER_BYTES_IN_SECTOR) != 0)
					m_volMan.UIDMappingDataFile += 1;
				m_volMan.UIDMappingDataFile =
					m_volMan.AdjustEccBlock(m_volMan.UIDMappingDataFile, false);

				//if there are MirrorMetadata
				if ((0 < m_udf.metadata_mirror.Count) && (0 < m_udf.metadata_mirror_extent.Count))
				{
					m_volMan.MetadataMirrorFile = m_udf.metadata_mirror_extent[0].extent_length;
					m_volMan.MirrorLBN = m_udf.metadata_mirror_extent[0].LBN;

					// The mirror belongs to layer 1 only on a two-layer disc when it starts at or
					// after the break point.
					if ((m_volMan.NumOfLayers > 1) &&
						(m_udf.metadata_mirror_extent[0].LBN >= m_udf.layer_break_point[0].LBN))
						m_volMan.MirrorLayerNo = 1;
					else
						m_volMan.MirrorLayerNo = 0;
				}

				return true;
			}
			catch (Exception e)
			{
				m_pError.SetErrorList(MuxStatusCode.GENERAL__XML_UNABLE_TO_OPEN, this, e.Message);
			}

			return false;
		}
		#endregion

		#region Get file extent infomation from Udf image
		private bool GetExtentInfo()
		{
			if (m_udf.physical_dir_struct.Count == 0)
				return true;

			m_maxUserFileLBN = 0;

			try
			{
				// Get physical information from XML
				foreach (udf_image.fileRow fileRow in
					m_udf.physical_dir_struct[0].GetfileRows())
				{
					uint fileID = fileRow.file_id;
					byte layerNo = 0;
					bool backup = false;

					// In UDF image ContentHashTable is not listed
					if (IsContentHashTableFile(fileID, out layerNo, out backup))
					{
						if (m_partialAlloc)
							continue;

						InsertContentHashTableFile(fileID, layerNo, backup);
					}

					// Find the file using fileID
					CAllocationFile thisFile = m_volMan.FindFile(fileID);

					// Files like PlayList aren't listed under mux_physical_dir_struct.
					if (thisFile == null)
					{
						thisFile = FindLogicalFile(fileID);
						if (thisFile == null)
							continue;
					}

					// point the target file id to the extent.bin
					BinFileSeekToFileID(fileID);

					// FileID, get the number of GROUP_EXTENT_INFO which file has
					uint numOfAllocationExtents =
						CIMFBase.CVT_ENDIAN32(m_udfReader.ReadUInt32());

					// Get each value of Extent Group
					for (uint alocIndex = 0; alocIndex < numOfAllocationExtents; alocIndex++)
					{
						uint extentStartLBN =
							CIMFBase.CVT_ENDIAN32(m_udfReader.ReadUInt32());
						uint extentLength =
							CIMFBase.CVT_ENDIAN32(m_udfReader.ReadUInt32());
						byte extentFlag = m_udfReader.ReadByte();
						// Each extent record is 12 bytes: start LBN, byte length, a flag byte and
						// 3 padding bytes.
						m_udfReader.BaseStream.Seek(3, SeekOrigin.Current);

						// Zero-length extents are skipped, so they add no extent and do not move
						// the highest LBN.
						if (extentLength > 0)
						{
							uint extentSector =
								extentLength / CMuxConst.CONST_NUMBER_BYTES_IN_SECTOR;
							if ((extentLength %
								CMuxConst.CONST_NUMBER_BYTES_IN_SECTOR) != 0)
								extentSector += 1;

							// In the case where extent is only in Layer1
							if ((m_volMan.NumOfLayers > 1) &&
								(extentStartLBN >= m_volMan.LayerBreakPoint))
								layerNo = 1;
							else
								layerNo = 0;

							// SSIF File allocation information permanent
							CExtent thisExtend = null;
							// Only SSIF files keep the top bit of the flag byte. Every other file
							// gets false.
							if (thisFile.IsSSIFFile)
							{
								thisExtend = new CExtent(layerNo,
									extentStartLBN, extentLength, extentSector,
									((extentFlag & 0x80) != 0), 0);
							}
							else
							{
								thisExtend = new CExtent(layerNo,
									extentStartLBN, extentLength,
									extentSector, false, 0);									
							}
							thisFile.AddExtent(thisExtend);

							// The value LBN of extent is stored
							if (m_maxUserFileLBN < (extentStartLBN + extentSector))
								m_maxUserFileLBN = (extentStartLBN + extentSector);
						}
					}

					// the Number of Descriptor has, because there is no data...
					uint numOfDescripters = CIMFBase.CVT_ENDIAN32(m_udfReader.ReadUInt32());
					// Descriptors are skipped so the stream ends at a group boundary, though the
					// next file seeks again anyway.
					m_udfReader.BaseStream.Seek(20
						* numOfDescripters, SeekOrigin.Current);
				}

				return true;
			}
			catch (Exception e)
			{
				m_pError.SetErrorList(MuxStatusCode.GENERAL__XML_UNABLE_TO_OPEN, this, e.Message);
			}

			return false;
		}

		/// <summary>
		/// Key 1 file size
		/// </summary>
		private void GetUserFileSize()
		{
			if (m_partialAlloc)
				return;

			uint adv = 0;

			adv += 32;	// AVDP
			adv += m_volMan.MetadataFile;
			adv += m_volMan.UIDMappingDataFile;

			if (0 < m_volMan.LayerBreakPoint)
			{
				// Key 2 Jump Condition
				if (m_volMan.MirrorLBN < m_volMan.LayerBreakPoint)
				{
					adv += 32;   // AVDP Jump
					adv += m_volMan.MetadataMirrorFile;
					// ( The value in Udf_image, which is the Break Point) - adv
					m_volMan.Files0 = m_volMan.LayerBreakPoint - adv;
					m_volMan.Files0 = m_volMan.AdjustEccBlock(m_volMan.Files0, false);
					m_volMan.Files1 = m_maxUserFileLBN - m_volMan.LayerBreakPoint;
					m_volMan.Files1 = m_volMan.AdjustEccBlock(m_volMan.Files1, false);
				}
				else
				{
					/*
					 * ( The value in Udf_image, which is the Break Point
					 * + 32 +Mirror metadata ) - adv
					 */
					m_volMan.Files0 = m_volMan.LayerBreakPoint - adv;
					m_volMan.Files0 = m_volMan.AdjustEccBlock(m_volMan.Files0, false);
					m_volMan.Files1 = m_maxUserFileLBN - 
						(m_volMan.LayerBreakPoint +	32 + m_volMan.MetadataMirrorFile);
					m_volMan.Files1 = m_volMan.AdjustEccBlock(m_volMan.Files1, false);
				}
			}
			else
			{
				// This LBN is the start of Metadata
				m_volMan.Files0 = m_maxUserFileLBN - adv;
				m_volMan.Files0 = m_volMan.AdjustEccBlock(m_volMan.Files0, false);
			}
		}

		private bool IsContentHashTableFile(uint fileID, out byte layerNo, out bool backup)
		{
			layerNo = 0;
			backup = false;

			return false;
		}

		private void InsertContentHashTableFile(uint fileID, byte layerNo, bool backup)
		{
			string errMessage = "Failed in the input of the FS intermediate file.";

			// Get Source path
			string srcPath = GetSourceFilePath(fileID);
			if (srcPath == null)
				throw new Exception(errMessage);

			// Create a folder "AACS"
			uint aacsFolderID = m_volMan.GetAACSFolderID(null, backup);
			if (aacsFolderID == 0)
				throw new Exception(errMessage);

			// Add a Content Hash File
			string name;
			name = layerNo == 0 ? "ContentHash000.tbl" : "ContentHash001.tbl";

			CAllocationFile file = m_volMan.AddFile(aacsFolderID, fileID,
				name, srcPath, null);
			if (file == null)
				throw new Exception(errMessage);

			// Create a folder "layerX" belonging to AACS
			uint layerFolderID = m_volMan.GetAACSCertFile(null, layerNo, backup);
			if (layerFolderID == 0)
				throw new Exception(errMessage);

			CPhysicalAllocationInfo pinfo = m_volMan.GetPhysicalGroup(layerFolderID);
			if (pinfo == null)
				throw new Exception(errMessage);

			// Allocate the location to the file
			if (!pinfo.InsertFile(layerFolderID, file))
				throw new Exception(errMessage);
		}

		/// <summary>
		/// Builds the path by walking parent directories up to the root entry with file_id 0,
		/// adding each name in front. It returns null if any entry is missing.
		/// </summary>
		private string GetPathInImage(uint fileID)
		{
			string pathInImage = null;

			udf_image.file_entryRow thisRow = null;

			// Get the "parent directory" of the parent
			for (udf_image.directoryRow dirRow = GetParentDirectoryFromUdfXml(fileID);
				dirRow != null;
				dirRow = GetParentDirectoryFromUdfXml(dirRow.file_id))
			{
				// root directory
				if (dirRow.file_id == 0)
				{
					// If there was directory tracking the 1th
					if (pathInImage != null)
						break;

					// When the directory tracking terminate
					pathInImage = @"\";
					break;
				}
				// Others
				else
				{
					// Find the directory ID that coincides with the parent directory ID
					thisRow = GetFileEntryFromUdfXml(dirRow.file_id);
					if (thisRow == null)
						return null;

					// Create the path in image
					if (pathInImage == null)
						pathInImage = String.Format(@"\{0}", thisRow.file_name);
					else
						pathInImage = String.Format(@"\{0}{1}", thisRow.file_name, pathInImage);
				}
			}

			// Find the file_id
			thisRow = GetFileEntryFromUdfXml(fileID);
			if (thisRow == null)
				return null;

			if (pathInImage == null)
				pathInImage = String.Format(@"\{0}", thisRow.file_name);
			else
				pathInImage = String.Format(@"{0}\{1}", pathInImage, thisRow.file_name);

			return pathInImage;
		}

		private string GetSourceFilePath(uint fileID)
		{
			udf_image.fileRow[] rows = m_udf.physical_dir_struct[0].GetfileRows();
			for (int i = 0; i < rows.Length; i++)
			{
				if (rows[i].file_id == fileID)
					return rows[i].file_path;
			}
			return null;
		}

		/// <summary>
		/// Feed<file_id> from the mk udf_image
		/// </summary>
		private udf_image.directoryRow GetParentDirectoryFromUdfXml(uint fileID)
		{
			udf_image.directoryRow[] rowDirs = m_udf.logical_dir_struct[0].GetdirectoryRows();
			for (int j = 0; j < rowDirs.Length; j++)   
			{
				foreach (udf_image.file_entryRow rowFiles in rowDirs[j].Getfile_entryRows())
				{
					if (rowFiles.file_id == fileID)
						return rowDirs[j];
				}
			}
			return null;
		}

		private udf_image.file_entryRow GetFileEntryFromUdfXml(uint fileID)
		{
			// ExtLBN Obtain Index sub from file_id.
			foreach (udf_image.directoryRow rowDirs in m_udf.logical_dir_struct[0].GetdirectoryRows())
			{
				udf_image.file_entryRow[] rows = rowDirs.Getfile_entryRows();
				for (int j = 0; j < rows.Length; j++)
				{
					if (rows[j].file_id == fileID)
						return rows[j];
				}
			}
			return null;
		}

		private FSCommon.CAllocationFile FindLogicalFile(uint fileID)
		{
			List<FSCommon.CAllocationFile> list = new List<CAllocationFile>();
			m_volMan.GetLogicalFileList(list);

			for (int num = 0; num < list.Count; num++)
			{
				if (list[num].FileId == fileID)
					return list[num];
			}

			return null;
		}
		#endregion
	}
}
