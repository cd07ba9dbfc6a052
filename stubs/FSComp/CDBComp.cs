// Stand-in for DBComp.CDBComp, the disc database compiler the FS component drives (no package
// serves it). It checks that each database description XML it is given exists and is well-formed
// XML, and reports END, or ERR with an error through the host's error callback. It writes no
// database files.
using System;
using System.IO;
using System.Xml;
using MuxBase;
using MuxCommon;

namespace DBComp
{
	public class CDBComp
	{
		private ErrorDelegate m_pED;
		private string[] m_mpls;
		private DbInformation_SeenFromClip[] m_clips;
		private string m_outputDir;
		private ProgressRetCode m_status = ProgressRetCode.END;
		private string m_message;

		public CDBComp(ErrorDelegate pED, WarningDelegate pWD)
		{
			m_pED = pED;
		}

		public bool Initialize()
		{
			m_status = ProgressRetCode.END;
			return true;
		}

		public bool SetMoviePlayLists(ref string[] mpls)
		{
			m_mpls = mpls;
			return true;
		}

		public bool SetDbInformation_SeenFromClip(ref DbInformation_SeenFromClip[] clips)
		{
			m_clips = clips;
			return true;
		}

		public bool SetOutputPath(string dir)
		{
			m_outputDir = dir;
			return true;
		}

		/// <summary>
		/// Checks one description file; clpiIds (base, dependent pairs) names the clips to update.
		/// </summary>
		public bool AnalyzeXmlFile(string xmlPath, int[] clpiIds)
		{
			m_message = null;
			try
			{
				if (string.IsNullOrEmpty(xmlPath) || !File.Exists(xmlPath))
					throw new FileNotFoundException(string.Format("Database description file is not found. {0}", xmlPath));
				using (XmlReader reader = XmlReader.Create(xmlPath))
				{
					while (reader.Read())
					{
					}
				}
				m_status = ProgressRetCode.END;
			}
			catch (Exception e)
			{
				m_status = ProgressRetCode.ERR;
				m_message = e.Message;
				if (m_pED != null)
					m_pED(MuxStatusCode.GENERAL__XML_UNABLE_TO_OPEN, m_message);
			}
			return true;
		}

		public ProgressRetCode GetProgress(ref StatusInfo info)
		{
			info.Status = (m_status == ProgressRetCode.END) ? MuxStatusCode.STATUS_SUCCESS : MuxStatusCode.GENERAL__XML_UNABLE_TO_OPEN;
			info.Message = m_message;
			info.Percent = 100;
			return m_status;
		}

		public bool Clean()
		{
			m_message = null;
			return true;
		}

		public bool Termination(int millisecondsTimeout)
		{
			return true;
		}
	}
}
