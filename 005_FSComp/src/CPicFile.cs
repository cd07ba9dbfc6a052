/*
 * Writes a small binary layer-information file: one count byte, then a 14-byte record per layer.
 * m_nSequence enforces the call order Open, WriteNumOfLayer once, WritePicInfo per layer, Close;
 * any call out of order returns false without writing. Failures are reported into the CErrorDetail
 * passed to SetError, so that must be set before Open.
 */
namespace FSComp
{
	using System;

	using FSCommon;
	using MuxBase;
	using MuxCommon;

	internal class CPicFile : MuxBase.CMuxBase
	{
		/// <summary>
		/// Holds a PIC_FILE_SEQUENCE value. WritePicInfo leaves it at WRITE_NUM_OF_LAYER, so a
		/// second layer record can follow the first.
		/// </summary>
		private int								m_nSequence;
		private System.IO.FileStream			m_pFs;
		private System.IO.BinaryWriter			m_pWriter;

		private uint							m_fileSize;
		private CErrorDetail					m_pError;
		private MuxDriveType					m_driveType;

		private enum	PIC_FILE_SEQUENCE
		{
			CLOSE						= 0,
			OPEN						= 1,
			WRITE_NUM_OF_LAYER			= 2,
			WRITE_PIC_INFO				= 3
		}

		public CPicFile(MuxBase.ErrorDelegate pED, MuxBase.WarningDelegate pWD)
			: base(pED, pWD)
		{
			m_nSequence = (int)PIC_FILE_SEQUENCE.CLOSE;
			m_pFs = null;
			m_pWriter = null;

			m_fileSize = 0;
			m_pError = null;
			m_driveType = MuxDriveType.OPTICAL_DRIVE;
		}

		public bool Open(string pFileName)
		{
			try
			{
				m_pFs = new System.IO.FileStream(pFileName, System.IO.FileMode.Create);
				// A non-zero size from SetFileSize preallocates the file. FileMode.Create has
				// already truncated any existing file.
				if (m_fileSize > 0)
				{
					m_pFs.SetLength(m_fileSize);
				}
				m_pWriter = new System.IO.BinaryWriter(m_pFs);
				m_nSequence = (int)PIC_FILE_SEQUENCE.OPEN;
				return (true);
			}
			catch (System.Exception e)
			{
				m_pError.SetErrorList(MuxStatusCode.STATUS_FILE_ADDR_MAP_ERROR, this, e.Message);
				if (m_pFs != null)
					m_pFs.Close();
				m_pFs = null;
			}

			return (false);
		}

		public void SetFileSize(uint size)
		{
			m_fileSize = size;
		}

		public bool WriteNumOfLayer(byte byNum)
		{
			if (m_nSequence != (int)PIC_FILE_SEQUENCE.OPEN)
			{
				return (false);
			}
			try
			{
				m_pWriter.Write(byNum);
			}
			catch (System.Exception e)
			{
				m_pError.SetErrorList(MuxStatusCode.STATUS_FILE_ADDR_MAP_ERROR, this, e.Message);
				return (false);
			}

			m_nSequence = (int)PIC_FILE_SEQUENCE.WRITE_NUM_OF_LAYER;
			return (true);
		}

		public bool WritePicInfo(byte byLayerNumber, byte byTransferRate, uint nFAU, uint nLAU)
		{
			uint val = 0;
	
			if (m_nSequence != (int)PIC_FILE_SEQUENCE.WRITE_NUM_OF_LAYER)
			{
				return (false);
			}

			try
			{
				m_pWriter.Write(byLayerNumber);
				m_pWriter.Write(byTransferRate);

				// Record layout is a layer byte, a rate byte, then three 32-bit values: sector
				// count, FAU and LAU, 14 bytes in all. For layer 0 the count is one larger on
				// optical drives. With FAU 100 and LAU 199 it is 100 on SSD and 101 otherwise.
				// Layer numbers above 1 return false after their two bytes are already written.
				if (byLayerNumber == 0)
				{
					// ì¡ÇÃç\ë¢ÅBÅEÉçÅ[Égñ{êîÇÕÇ∑Ç◊ÇƒÇçwíË
					if (m_driveType == MuxDriveType.SSD_DRIVE)
					{
						val = nLAU - nFAU + 1;
					}
					else
					{
						val = nLAU - nFAU + 2;
					}
					val = CIMFBase.CVT_ENDIAN32(val);
					m_pWriter.Write(val);
				}
				else if (byLayerNumber == 1)
				{
					val = nLAU - nFAU + 1;
					val = CIMFBase.CVT_ENDIAN32(val);
					m_pWriter.Write(val);
				}
				else
				{
					return (false);
				}

				val = nFAU;
				val = CIMFBase.CVT_ENDIAN32(val);
				m_pWriter.Write(val);

				val = nLAU;
				val = CIMFBase.CVT_ENDIAN32(val);
				m_pWriter.Write(val);
			}
			catch (System.Exception e)
			{
				m_pError.SetErrorList(MuxStatusCode.STATUS_FILE_ADDR_MAP_ERROR, this, e.Message);
				return (false);
			}
			return (true);
		}

		public bool Close()
		{
			// After a close the state is CLOSE, so a repeated call returns true and does nothing.
			// Closing the writer also closes m_pFs.
			if (m_nSequence != (int)PIC_FILE_SEQUENCE.CLOSE)
			{
				try
				{
					m_pWriter.Close();
				}
				catch (System.Exception e)
				{
					m_pError.SetErrorList(MuxStatusCode.STATUS_FILE_ADDR_MAP_ERROR, this, e.Message);
					return (false);
				}
				m_pFs = null;
				m_pWriter = null;
				m_nSequence = (int)PIC_FILE_SEQUENCE.CLOSE;
			}
			return (true);
		}

		public void SetError(CErrorDetail pError)
		{
			m_pError = pError;
		}

		public void SetDriveType(MuxDriveType type)
		{
			m_driveType = type;
		}
	}

}
