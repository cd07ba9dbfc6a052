/*
 * Writes a binary address map in a fixed call order: Open, WriteNumOfFile, then for each file a
 * WriteFileHeader followed by its WriteUnit records, then Close. m_nSequence records the last
 * step, and each write method returns false with an internal-error status unless that step allows
 * it. Every number passes through the CIMFBase endian conversion before it is written, and each
 * write flushes at once.
 */
using System;
using System.IO;

using MuxBase;
using MuxCommon;

using FSCommon;

namespace FSComp
{
	internal class CFileAddrMap : CMuxBase
	{
		private enum FILE_ADDR_MAP_FILE_SEQUENCE
		{
			CLOSE,
			OPEN,
			WRITE_NUM_OF_FILE,
			WRITE_FILE_INFO,
			WRITE_ADDR_INFO,
		}

		private int m_nSequence;
		private FileStream m_pFs;
		private BinaryWriter m_pWriter;

		/// <summary>
		/// Number written in the next unit record; WriteFileHeader resets it to 1, and WriteUnit
		/// increments it after each successful record.
		/// </summary>
		private int m_nUnitNumber;

		/// <summary>
		/// Length to preallocate on Open; zero means no preallocation.
		/// </summary>
		private uint m_fileSize;

		// About Error
		private CErrorDetail m_pError;

		// Construction 
		public CFileAddrMap(ErrorDelegate pED, WarningDelegate pWD)
			: base(pED, pWD)
		{
			m_nSequence = (int)FILE_ADDR_MAP_FILE_SEQUENCE.CLOSE;

			m_pFs = null;
			m_pWriter = null;

			m_nUnitNumber = 0;

			m_fileSize = 0;

			// About Error
			m_pError = null;
		}

		// Open
		public bool Open(string pFileName)
		{
			try
			{
				// FileMode.Create replaces any existing file, and a size set earlier by
				// SetFileSize then extends it, so the file keeps at least that length even when
				// fewer bytes are written.
				m_pFs = new FileStream(pFileName, FileMode.Create);
				if (m_fileSize > 0)
				{
					m_pFs.SetLength(m_fileSize);
				}
				m_pWriter = new BinaryWriter(m_pFs);
				m_nSequence = (int)FILE_ADDR_MAP_FILE_SEQUENCE.OPEN;
				return true;
			}
			catch (Exception e)
			{
				m_pError.SetErrorList(MuxStatusCode.GENERAL__XML_ADDR_MAP_FILE_CANNOT_OPEN,
					this, e.Message);
				if (m_pFs != null)
					m_pFs.Close();
				m_pFs = null;
			}

			return false;
		}

		public void SetFileSize(uint size)
		{
			m_fileSize = size;
		}

		public bool WriteNumOfFile(int nNum)
		{
			ushort nTemp = 0;

			// Error check
			if (m_nSequence != (int)FILE_ADDR_MAP_FILE_SEQUENCE.OPEN)
			{
				m_pError.SetErrorList(MuxStatusCode.GENERAL__XML_ADDR_MAP_FILE_INTERNAL_ERROR,
					this, "Internal Error : CFileAddrMap.WriteNumOfFile");
				return false;
			}

			// output 2byte NumOfFile
			nTemp = (ushort)nNum;
			// The cast keeps only the low 16 bits, so counts above 65535 wrap.
			nTemp = CIMFBase.CVT_ENDIAN16(nTemp);

			try
			{
				m_pWriter.Write(nTemp);
				m_pWriter.Flush();
			}
			catch (Exception e)
			{
				m_pError.SetErrorList(MuxStatusCode.GENERAL__XML_ADDR_MAP_FILE_CANNOT_OPEN,
					this, e.Message);
				return false;
			}

			m_nSequence = (int)FILE_ADDR_MAP_FILE_SEQUENCE.WRITE_NUM_OF_FILE;

			return true;
		}

		public bool WriteFileHeader(int nLength, string pFileName, int nNumOfUnit)
		{
			ushort nTemp = 0;

			// Error check
			if (m_nSequence !=
				(int)FILE_ADDR_MAP_FILE_SEQUENCE.WRITE_NUM_OF_FILE &&
				m_nSequence != (int)FILE_ADDR_MAP_FILE_SEQUENCE.WRITE_ADDR_INFO)
			{
				m_pError.SetErrorList(MuxStatusCode.GENERAL__XML_ADDR_MAP_FILE_INTERNAL_ERROR,
					this, "Internal Error : CFileAddrMap.WriteFileHeader");
				return false;
			}

			// write 2byte length
			try
			{
				m_nUnitNumber = 1;

				// Header layout is a 2-byte name length, that many name bytes, then a 2-byte unit
				// count; a 5-character name gives 9 bytes.
				nTemp = (ushort)nLength;
				nTemp = CIMFBase.CVT_ENDIAN16(nTemp);
				m_pWriter.Write(nTemp);

				// output File ID
				for (int i = 0; i < nLength; i++)
				{
					// Each character is cut to its low byte; a name shorter than nLength throws
					// here, and the catch below reports it.
					m_pWriter.Write((Byte)pFileName[i]);
				}

				// output Number of unit
				nTemp = (ushort)nNumOfUnit;
				nTemp = CIMFBase.CVT_ENDIAN16(nTemp);
				m_pWriter.Write(nTemp);

				// write complete
				m_pWriter.Flush();
			}
			catch (Exception e)
			{
				m_pError.SetErrorList(MuxStatusCode.GENERAL__XML_ADDR_MAP_FILE_CANNOT_OPEN,
					this, e.Message);
				return false;
			}

			m_nSequence = (int)FILE_ADDR_MAP_FILE_SEQUENCE.WRITE_ADDR_INFO;

			return true;
		}

		public bool WriteUnit(uint nStartAddr, uint nEndAddr)
		{
			ushort nNoUnitTemp = 0;
			uint nAddrTemp = 0;

			// Error check
			if (m_nSequence != (int)FILE_ADDR_MAP_FILE_SEQUENCE.WRITE_ADDR_INFO)
			{
				m_pError.SetErrorList(MuxStatusCode.GENERAL__XML_ADDR_MAP_FILE_INTERNAL_ERROR,
					this, "Internal Error : CFileAddrMap.WriteUnit");
				return false;
			}

			// write address information 2byte
			try
			{
				// output Number_of_Unit
				nNoUnitTemp = (ushort)m_nUnitNumber;
				// Each unit record is 10 bytes: the 2-byte unit number, then 4-byte start and
				// 4-byte end addresses. After a header, three calls write the numbers 1, 2 and 3.
				nNoUnitTemp = CIMFBase.CVT_ENDIAN16(nNoUnitTemp);
				m_pWriter.Write(nNoUnitTemp);

				// output Start Point
				nAddrTemp = nStartAddr;
				nAddrTemp = CIMFBase.CVT_ENDIAN32(nAddrTemp);
				m_pWriter.Write(nAddrTemp);

				// output End point
				nAddrTemp = nEndAddr;
				nAddrTemp = CIMFBase.CVT_ENDIAN32(nAddrTemp);
				m_pWriter.Write(nAddrTemp);

				// write complete
				m_pWriter.Flush();
			}
			catch (Exception e)
			{
				m_pError.SetErrorList(MuxStatusCode.GENERAL__XML_ADDR_MAP_FILE_CANNOT_OPEN,
					this, e.Message);
				return false;
			}

			m_nUnitNumber++;
			return true;
		}

		public bool Close()
		{
			// Calling Close while already closed does nothing and returns true.
			if (m_nSequence != (int)FILE_ADDR_MAP_FILE_SEQUENCE.CLOSE)
			{
				try
				{
					// Close
					m_pWriter.Close();

					// Closing the BinaryWriter also closes the FileStream under it, so both
					// references are only dropped here.
					m_pFs = null;
					m_pWriter = null;

					m_nSequence = (int)FILE_ADDR_MAP_FILE_SEQUENCE.CLOSE;
				}
				catch (Exception e)
				{
					m_pError.SetErrorList(MuxStatusCode.GENERAL__XML_ADDR_MAP_FILE_CANNOT_OPEN,
					this, e.Message);
					return false;
				}
			}
			return true;
		}

		public void SetError(CErrorDetail pError)
		{
			m_pError = pError;
		}
	}
}
