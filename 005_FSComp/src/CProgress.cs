using System;
using System.Threading;

using MuxBase;
using MuxBase.FS;

namespace FSComp
{
	//CProcess Status
	internal class CProgress : CNotice
	{
		/// <summary>
		/// Holds progress for two layers, index 0 and 1. Any layer other than 0 goes to slot 1.
		/// </summary>
		private bool m_bError;
		private bool m_bAborted;
		private float[] m_fpProgress;
		private string[] m_pFileName;

		private Mutex	m_pMutex;


		public CProgress()
			: base()
		{
			m_fpProgress = new float[2];
			m_pFileName = new string[2];
			m_pMutex = new Mutex();
		}

		public bool Init()
		{
			m_bError = false;
			m_bAborted = false;
			m_fpProgress[0] = 0.0F;
			m_fpProgress[1] = 0.0F;
			m_pFileName[0] = null;
			m_pFileName[1] = null;
			return true;
		}

		// Implement CNotice
		public override void ProgressNotice(uint dividend, uint divisor)
		{
			// ZERO divide error
			if (divisor == 0)
				return;

			/* progress status */
			// Resource exclusion lock
			m_pMutex.WaitOne();

			int percent;
			// The product is computed in ulong, so large byte counts do not wrap. The result is
			// capped at 100 percent.
			percent = (int)(((ulong)dividend * 100) / divisor);
			if (100 < percent)
				percent = 100;
			m_fpProgress[0] = ((float)percent) / 100;

			// Unlock
			m_pMutex.ReleaseMutex();
		}


		// Progress status setting
		public override void ProgressNoticeFile(byte byLayer, uint dividend, uint divisor, string pFileName)
		{
			// Resource exclusion lock
			m_pMutex.WaitOne();

			int percent;
			// ZERO divide error
			if (divisor == 0)
				percent = 0;
			else
				percent = (int)(((ulong)dividend * 100) / divisor);

			if (100 < percent)
				percent = 100;

			if (byLayer == 0)
			{
				m_fpProgress[0] = (float)percent / 100;
				m_pFileName[0] = pFileName;
			}
			else
			{
				m_fpProgress[1] = (float)percent / 100;
				m_pFileName[1] = pFileName;
			}

			// Unlock
			m_pMutex.ReleaseMutex();
		}

		// Setting end status
		public override void EndNotice(EndCode endCode)
		{
			//End Status Codes
			if (endCode == EndCode.END_ABORTED)
			{
				// These flags are set and read without the mutex.
				m_bAborted = true;
			}
			else if (endCode == EndCode.END_ERROR)
			{
				m_bError = true;
			}
		}

		//////////////////////////////////////////////////////////////////// Other

		// Obtain the current schedule ratio.
		public void GetProgress(out float fpProgress)
		{
			// Resource exclusion lock
			m_pMutex.WaitOne();

			fpProgress = m_fpProgress[0];

			// Unlock
			m_pMutex.ReleaseMutex();
		}

		// Get Progress
		public void GetProgress(byte byLayer, out float fpProgress, out string ppFileName)
		{
			// Resource exclusion lock
			m_pMutex.WaitOne();

			if (byLayer == 0)
			{
				fpProgress = m_fpProgress[0];
				ppFileName = m_pFileName[0];
			}
			else
			{
				fpProgress = m_fpProgress[1];
				ppFileName = m_pFileName[1];
			}

			// Unlock
			m_pMutex.ReleaseMutex();
		}

		public override void SetFileName(byte byLayer, string pFileName)
		{
			// Resource exclusion lock
			m_pMutex.WaitOne();

			if (byLayer == 0)
			{
				m_pFileName[0] = pFileName;
			}
			else
			{
				m_pFileName[1] = pFileName;
			}

			// Unlock
			m_pMutex.ReleaseMutex();
		}

		// Inquire about the process to have discontinued.
		public virtual bool IsError()
		{
			return m_bError;
		}

		public override bool IsAborted()
		{
			return m_bAborted;
		}

		// Interrupt process
		public override void Abort()
		{
			m_bAborted = true;
		}
	}
}
