using System;
using System.Collections.Generic;
using MuxCommon;

namespace MuxBase
{
	/// <summary>
	/// Error callback of the host: the status code and a readable text.
	/// </summary>
	public delegate void ErrorDelegate(MuxStatusCode code, string message);

	/// <summary>
	/// Warning callback of the host. A non-zero return turns the warning into an error.
	/// </summary>
	public delegate int WarningDelegate(MuxStatusCode code, string message);

	public interface IMux
	{
	}

	public interface IMuxComp
	{
	}

	public enum MuxDriveType
	{
		OPTICAL_DRIVE,
		SSD_DRIVE,
		CAV,
		BD9,
		BDPreRecord,
	}

	/// <summary>
	/// ERR and END are the names the database component reports its end with; they are the same
	/// values as PROGRESS_RET_ERROR and PROGRESS_RET_COMPLETE.
	/// </summary>
	public enum ProgressRetCode
	{
		PROGRESS_RET_EXECUTING,
		PROGRESS_RET_COMPLETE,
		PROGRESS_RET_ERROR,
		ERR = PROGRESS_RET_ERROR,
		END = PROGRESS_RET_COMPLETE,
	}

	/// <summary>
	/// Type_B_TS_RefToBaseView is the clip-info name of the dependent view, the same clip as DEP.
	/// </summary>
	public enum MVC_Type
	{
		BASE,
		DEP,
		Type_B_TS_RefToBaseView = DEP,
	}

	/// <summary>
	/// Allocation type of a physical group (MAlloc_Normal = 1, MAlloc_BrowsableSlideShow = 5).
	/// </summary>
	public enum SequenceAllocType
	{
		Normal = 1,
		Interleave = 2,
		InterleaveAngle = 3,
		BrowsableSlideshow = 5,
	}

	/// <summary>
	/// Clip information as the database component sees it; PairClip lists the clips of the other view.
	/// </summary>
	public class DbInformation_SeenFromClip
	{
		public string ClipFileName;
		public MVC_Type MyClipType;
		public List<DbInformation_SeenFromClip> PairClip = new List<DbInformation_SeenFromClip>();
		public string Intermediatefile_dir;
	}

	/// <summary>
	/// Inputs of the database component: the playlists and the four database description files.
	/// </summary>
	public class DBParameter
	{
		public string[] mpls;
		public string IndexTableFile;
		public string MovieObjectFile;
		public string MoviePlayListFile;
		public string CLIPDescriptorFile;
		public string DB_output_dir;
	}

	public class FSParameter
	{
		public string FsXmlPath;
		public MuxDriveType Type = MuxDriveType.OPTICAL_DRIVE;
		public DbInformation_SeenFromClip[] clip = new DbInformation_SeenFromClip[0];
		public bool Execute_Allocate;
		public DBParameter DBParam = new DBParameter();
	}

	public class MuxApplicationException : Exception
	{
		public MuxStatusCode Code;
	}

	/// <summary>
	/// Common base of the component classes: hands errors and warnings to the host callbacks.
	/// Either callback may be null.
	/// </summary>
	public class CMuxBase
	{
		private ErrorDelegate m_pED;
		private WarningDelegate m_pWD;

		public CMuxBase(ErrorDelegate pED, WarningDelegate pWD)
		{
			m_pED = pED;
			m_pWD = pWD;
		}

		// Tags: [0] component, [1] class, [2] method, [5] file or message, [6] version.
		private static string JoinTags(string[] tags)
		{
			List<string> parts = new List<string>();
			foreach (string tag in tags)
			{
				if (!string.IsNullOrEmpty(tag))
					parts.Add(tag);
			}
			return string.Join(" ", parts.ToArray());
		}

		protected void SetErrorInfo(MuxApplicationException e)
		{
			if (m_pED != null)
				m_pED(e.Code, e.Message);
		}

		protected void SetErrorInfo(MuxStatusCode code, string[] tags)
		{
			if (m_pED != null)
				m_pED(code, JoinTags(tags));
		}

		/// <summary>
		/// Reports the entry at index of the error list (-1 = the last one) together with the path.
		/// </summary>
		protected void SetErrorInfo(MuxStatusCode code, List<FSCommon.CErrorDetail.CErrorEntry> list, int index, string path)
		{
			if (m_pED == null)
				return;
			if (index < 0)
				index = list.Count - 1;
			string msg = (index >= 0 && index < list.Count) ? list[index].ToString() : code.ToString();
			m_pED(code, string.Format("{0} ({1})", msg, path));
		}

		/// <summary>
		/// Status for the host; rate is the fraction done (0 to 1), -1 marks a new step or the end.
		/// </summary>
		protected StatusInfo GetDetailMsg(MuxStatusCode code, string msg, float rate, string path)
		{
			StatusInfo info = new StatusInfo();
			info.Status = code;
			info.Message = msg;
			info.Percent = (rate < 0) ? -1 : (int)(rate * 100);
			info.FilePath = path;
			return info;
		}

		protected int InternalWarning(MuxStatusCode code, string[] tags)
		{
			return (m_pWD != null) ? m_pWD(code, JoinTags(tags)) : 0;
		}
	}
}

namespace MuxBase.FS
{
	public enum ProgNo
	{
		PROG_NONE,
		PROG_ALLOCATING,
		PROG_ALLOCATING_SSIF,
		PROG_CREATING_CPTBL,
		PROG_CREATING_UCD,
		PROG_IMAGE_CREATING,
	}

	/// <summary>
	/// ERROR and EndCode_Fail are the names the callers end a failed step with; both are END_ERROR.
	/// </summary>
	public enum EndCode
	{
		END_ABORTED,
		END_ERROR,
		ERROR = END_ERROR,
		EndCode_Fail = END_ERROR,
	}

	public enum FileType
	{
		TYPE_FILE,
		TYPE_DIRECTORY,
	}

	/// <summary>
	/// Progress sink handed to the allocator and the image writer. It also holds the current stage.
	/// </summary>
	public abstract class CNotice
	{
		private volatile ProgNo m_progNo = ProgNo.PROG_NONE;

		public abstract void ProgressNotice(uint dividend, uint divisor);
		public abstract void ProgressNoticeFile(byte layer, uint dividend, uint divisor, string fileName);
		public abstract void EndNotice(EndCode endCode);
		public abstract void SetFileName(byte layer, string fileName);
		public abstract bool IsAborted();
		public abstract void Abort();

		/// <summary>
		/// Ends the current step: no stage is running any more.
		/// </summary>
		public void End()
		{
			m_progNo = ProgNo.PROG_NONE;
		}

		public ProgNo GetProgNo()
		{
			return m_progNo;
		}

		public void SetProgNo(ProgNo progNo)
		{
			m_progNo = progNo;
		}
	}
}
