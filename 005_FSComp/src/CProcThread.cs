/*
 * Runs file-system allocation and UDF image creation on a background worker, driven by API calls
 * that return at once. The API object and the worker share one CProcThreadParam. API calls take
 * its mutex, refuse to run while m_bExecute is set, set that busy flag and post a command id
 * through a ManualResetEvent. The worker waits on the event, runs OnAllocation or OnCreate, stores
 * the status and clears the busy flag; callers poll GetProgress and GetLastError for the outcome.
 * The usual order is StartThread, SetParameter, StartAllocation, CreateImage, EndThread.
 * CreateImage also works alone because OnCreate reads the descriptor itself when none is held.
 */
namespace FSComp
{
	using System.Threading;
	using udf_core;

	using MuxBase;
	using FSCommon;
	using MuxCommon;


	/// <summary>
	/// State shared by reference between the API-side CProcThread and its worker instance. m_pMutex
	/// guards m_bExecute and the command handshake, but GetProgress reads the other fields without
	/// it.
	/// </summary>
	internal class CProcThreadParam
	{

		public CProcThreadParam(ErrorDelegate pED, WarningDelegate pWD)
		{
			m_eCommandId = CommandID.COMMAND_ID_UNKNOWN;
			m_pFsDescriptorXml = null;
			m_pUdfXml = null;
			m_pUdfSchema = null;
			m_driveType = MuxDriveType.OPTICAL_DRIVE;
			m_clips = null;
			m_eError = MuxStatusCode.STATUS_SUCCESS;
			m_pProgress = null;
			m_bPause = false;
			m_bExecute = false;
			m_eSequence = CmdSequence.SEQ_SET_PARAMETER;

			// Created unsignaled so the worker blocks in RecvCommand until the first SendCommand.
			m_pEventCommandRecv = new ManualResetEvent(false);
			m_pEventCommandRecv.Reset();
			m_pMutex = new Mutex();
			m_pError = new CErrorDetail();

			m_fsParam = null;

			m_prevPer = 0;
			m_prevPath = null;
			m_prevMsg = null;

			// The volume manager is replaced each time the descriptor is read; in between, extents
			// allocated by one command stay there for a later CreateImage.
			m_volMan = new CVolumeManager(pED, pWD);
			m_volMan.SetError(m_pError);
			m_fsDescReader = null;
		}

		/// <summary>
		/// Written by SendCommand before the event is set, and read by RecvCommand after the worker
		/// wakes.
		/// </summary>
		public CommandID				m_eCommandId;
		/// <summary>
		/// Moves to SEQ_CREATE_IMAGE after a successful allocation and to SEQ_COMPLETE after a
		/// successful image.
		/// </summary>
		public CmdSequence				m_eSequence;
		public string					m_pFsDescriptorXml;
		public string					m_pUdfXml;
		public string					m_pUdfSchema;
		public MuxBase.MuxDriveType		m_driveType;
		public MuxBase.DbInformation_SeenFromClip[]
										m_clips;
		public bool						m_bPause;
		/// <summary>
		/// Busy flag. StartAllocation and CreateImage set it under the mutex; the worker clears it
		/// after each command.
		/// </summary>
		public bool						m_bExecute;

		/// <summary>
		/// STATUS_EXECUTING while a command runs, then that command's result. GetProgress uses it
		/// to choose executing, complete or error.
		/// </summary>
		public MuxCommon.MuxStatusCode	m_eError;
		public CProgress				m_pProgress;

		public ManualResetEvent			m_pEventCommandRecv;
		public Mutex					m_pMutex;

		public CErrorDetail				m_pError;

		public MuxBase.FSParameter		m_fsParam;

		/// <summary>
		/// The last values GetProgress reported, used to hide a percentage that steps backwards.
		/// </summary>
		public float					m_prevPer;
		public string					m_prevPath;
		public string					m_prevMsg;

		public CVolumeManager			m_volMan;
		/// <summary>
		/// Non-null only after a successful ReadFsDescriptor. OnCreate treats null as "re-read and
		/// re-allocate", and clears it after the map and layer files are written.
		/// </summary>
		public CFSDescriptorReader		m_fsDescReader;
	}

	internal class CProcThread : MuxBase.CMuxBase
	{
		private System.Threading.Thread		m_pProcThread;
		private CProcThreadParam			m_param;
		private MuxBase.ErrorDelegate		m_pED;
		private MuxBase.WarningDelegate		m_pWD;

		public CProcThread(MuxBase.ErrorDelegate pED, MuxBase.WarningDelegate pWD)
			: base(pED, pWD)
		{
			m_pProcThread = null;

			// Each instance builds its own parameter block. StartThread overwrites the worker
			// instance's block with this one so both sides share state.
			m_param = new CProcThreadParam(pED, pWD);

			m_pED = pED;
			m_pWD = pWD;
		}

		/// <summary>
		/// Worker loop: it blocks for a command, runs it and publishes the result. Ids other than
		/// the two handled restart the wait without clearing the busy flag.
		/// </summary>
		public void ProcThreadMain()
		{
			try
			{
				for ( ; ; )
				{
					CommandID eCommandId = RecvCommand();

					switch (eCommandId)
					{
						case CommandID.COMMAND_ID_START_ALLOCATION:
							m_param.m_eError = OnAllocation();
							break;

						case CommandID.COMMAND_ID_CREATE_IMAGE:
							m_param.m_eError = OnCreate();
							break;

						default:
							continue;
					}

					// The bare status code is recorded only when the handler left no more specific
					// error in the error detail.
					if ((m_param.m_eError != MuxCommon.MuxStatusCode.STATUS_SUCCESS)&&
						(m_param.m_pError.GetLastError() == MuxCommon.MuxStatusCode.STATUS_SUCCESS))
					{
						m_param.m_pError.SetError(m_param.m_eError);
					}

					// Cleared under the mutex so EndThread and the API methods see a consistent
					// busy flag.
					m_param.m_pMutex.WaitOne();
					m_param.m_bExecute = false;
					m_param.m_pMutex.ReleaseMutex();
				}
			}
			catch (ThreadAbortException)
			{
				// EndThread ends the loop with Thread.Abort, which surfaces here as
				// ThreadAbortException.
				;
			}
		}

		/**
		 *	CProcThread Method 
		 */
		public MuxCommon.MuxStatusCode StartThread()
		{
			// One worker per instance; a second start is rejected until EndThread clears
			// m_pProcThread.
			if (m_pProcThread != null)
			{
				m_param.m_pError.SetErrorList(MuxCommon.MuxStatusCode.STATUS_INVALID_SEQUENCE, this, "Duplicate Thread.");
				return MuxCommon.MuxStatusCode.STATUS_INVALID_SEQUENCE;
			}
			try
			{
				// The thread runs on a separate CProcThread that shares m_param, while
				// m_pProcThread stays on this instance for Pause, Resume, Cancel and EndThread.
				CProcThread pProcThreadEntry = new CProcThread(m_pED, m_pWD);

				pProcThreadEntry.m_param = m_param;
				this.m_pProcThread = new System.Threading.Thread(new System.Threading.ThreadStart(pProcThreadEntry.ProcThreadMain));
				this.m_pProcThread.Name = "FS Comp Process Thread\n";

				this.m_pProcThread.Start();
			}
			catch (System.Exception e)
			{
				m_param.m_pError.SetErrorList(MuxCommon.MuxStatusCode.STATUS_INTERNAL_ERROR, this, e.Message);
				return MuxCommon.MuxStatusCode.STATUS_INTERNAL_ERROR;
			}
			return MuxCommon.MuxStatusCode.STATUS_SUCCESS;
		}

		/// <summary>
		/// Polls the busy flag every 500 ms up to 1000 times, about 500 s. If a command is still
		/// running it returns STATUS_INVALID_SEQUENCE and leaves the thread alive. Otherwise it
		/// resumes a paused worker, aborts it and waits up to timeOut milliseconds for it to
		/// finish.
		/// </summary>
		public MuxCommon.MuxStatusCode EndThread(int timeOut)
		{
			bool bExecute;
			
			for (int i=0; i<1000;i++)
			{
				System.Threading.Thread.Sleep(500);
				m_param.m_pMutex.WaitOne();
				bExecute = m_param.m_bExecute;
				m_param.m_pMutex.ReleaseMutex();
				if (!bExecute)
				{
					break;
				}
			}

			m_param.m_pMutex.WaitOne();
			if (m_param.m_bExecute)
			{
				m_param.m_pError.SetErrorList(MuxCommon.MuxStatusCode.STATUS_INVALID_SEQUENCE, this, "Busy.");
				m_param.m_pMutex.ReleaseMutex();
				return MuxCommon.MuxStatusCode.STATUS_INVALID_SEQUENCE;
			}
			m_param.m_pMutex.ReleaseMutex();

			if (m_pProcThread != null)
			{
				if (m_param.m_bPause)
				{
					m_pProcThread.Resume();
					m_param.m_bPause = false;
				}
				m_pProcThread.Abort();
				m_pProcThread.Join(timeOut);
				m_pProcThread = null;
			}
			return MuxCommon.MuxStatusCode.STATUS_SUCCESS;
		}

		private string GetUniquTempPath()
		{
			// Returns an empty string when Path.GetTempFileName throws.
			string	path = "";
			try
			{
				path = System.IO.Path.GetTempFileName();
			}
			catch (System.Exception)
			{
				path = "";
				;
			}
			return (path);
		}

		/**
		 *	APIÉÅÉ\ÉbÉh
		 */
		public MuxCommon.MuxStatusCode SetParameter(MuxBase.FSParameter param)
		{
			// The mutex is held across the whole update so a command cannot start halfway through.
			// The setters run in order and store their values as they succeed. If SetClips fails,
			// the XML path and drive type are already replaced but m_fsParam keeps its old value.
			m_param.m_pMutex.WaitOne();

			m_param.m_pError.ClearError();
			if (m_param.m_bExecute)
			{
				m_param.m_pError.SetErrorList(MuxCommon.MuxStatusCode.STATUS_INVALID_SEQUENCE, this, "Busy.");
				m_param.m_pMutex.ReleaseMutex();
				return MuxCommon.MuxStatusCode.STATUS_INVALID_SEQUENCE;
			}

			MuxCommon.MuxStatusCode status;
			status = SetFilePath(param.FsXmlPath);
			if (status != MuxCommon.MuxStatusCode.STATUS_SUCCESS)
			{
				m_param.m_pMutex.ReleaseMutex();
				return (status);
			}

			status = this.SetDriveType(param.Type);
			if (status != MuxCommon.MuxStatusCode.STATUS_SUCCESS)
			{
				m_param.m_pMutex.ReleaseMutex();
				return (status);
			}

			status = this.SetClips(param.clip);
			if (status != MuxCommon.MuxStatusCode.STATUS_SUCCESS)
			{
				m_param.m_pMutex.ReleaseMutex();
				return (status);
			}

			m_param.m_fsParam = param;

			m_param.m_pMutex.ReleaseMutex();

			return (status);
		}

		private MuxCommon.MuxStatusCode	SetFilePath(string pFsXml)
		{
			// The schema path is always udf_image.xsd in the folder returned by
			// CStaff.GetMyFolder. The descriptor path is stored unchecked, and any problem with it
			// appears only when ReadFsDescriptor runs.
			string path = FSCommon.CStaff.GetMyFolder();
			string schema;

			schema = path + "\\" + "udf_image.xsd";
	
			m_param.m_pFsDescriptorXml = pFsXml;
			m_param.m_pUdfSchema  = schema;

			return (MuxCommon.MuxStatusCode.STATUS_SUCCESS);
		}

		private MuxCommon.MuxStatusCode SetDriveType(MuxBase.MuxDriveType type)
		{
			if ((type != MuxBase.MuxDriveType.SSD_DRIVE) &&
					(type != MuxBase.MuxDriveType.OPTICAL_DRIVE))
			{
				m_param.m_pError.SetErrorList(MuxCommon.MuxStatusCode.STATUS_PARAM_ERROR, this, "Drive type is invalid.");
				return MuxCommon.MuxStatusCode.STATUS_PARAM_ERROR;
			}
			// Also pushed into the current volume manager. ReadFsDescriptor copies m_driveType
			// into each new one it creates.
			m_param.m_driveType = type;
			m_param.m_volMan.DriveType = type;
			
			return (MuxCommon.MuxStatusCode.STATUS_SUCCESS);
		}

		private MuxCommon.MuxStatusCode	SetClips(MuxBase.DbInformation_SeenFromClip[] clips)
		{
			// A null array fails with STATUS_INVALID_SEQUENCE; an empty array is accepted.
			if (clips == null)
			{
				m_param.m_pError.SetErrorList(MuxCommon.MuxStatusCode.STATUS_INVALID_SEQUENCE, this, "CLPI[] is NULL.");
				return MuxCommon.MuxStatusCode.STATUS_INVALID_SEQUENCE;

			}

			m_param.m_clips = clips;

			return (MuxCommon.MuxStatusCode.STATUS_SUCCESS);
		}

		public MuxCommon.MuxStatusCode StartAllocation()
		{
			m_param.m_pMutex.WaitOne();

			m_param.m_pError.ClearError();
			if (m_param.m_bExecute)
			{
				m_param.m_pError.SetErrorList(MuxCommon.MuxStatusCode.STATUS_INVALID_SEQUENCE, this, "Busy");
				m_param.m_pMutex.ReleaseMutex();
				return MuxCommon.MuxStatusCode.STATUS_INVALID_SEQUENCE;

			}
			// Busy flag and STATUS_EXECUTING are set before the command is posted, so a
			// GetProgress call right after this returns already reports executing. The allocation
			// result arrives later through m_eError.
			m_param.m_bExecute = true;
			m_param.m_eError = MuxCommon.MuxStatusCode.STATUS_EXECUTING;

			if (m_param.m_pProgress != null)
			{
				m_param.m_pProgress.Init();
			}
			SendCommand(CommandID.COMMAND_ID_START_ALLOCATION);

			m_param.m_pMutex.ReleaseMutex();
			return MuxCommon.MuxStatusCode.STATUS_SUCCESS;
		}

		public MuxCommon.MuxStatusCode CreateImage()
		{
			m_param.m_pMutex.WaitOne();

			m_param.m_pError.ClearError();
			if (m_param.m_bExecute)
			{
				m_param.m_pError.SetErrorList(MuxCommon.MuxStatusCode.STATUS_INVALID_SEQUENCE, this, "Busy.");
				m_param.m_pMutex.ReleaseMutex();
				return MuxCommon.MuxStatusCode.STATUS_INVALID_SEQUENCE;
			}
			// Same handshake as StartAllocation, posting the image command instead.
			m_param.m_bExecute = true;
			m_param.m_eError = MuxCommon.MuxStatusCode.STATUS_EXECUTING;

			if (m_param.m_pProgress != null)
			{
				m_param.m_pProgress.Init();
			}
			SendCommand(CommandID.COMMAND_ID_CREATE_IMAGE);

			m_param.m_pMutex.ReleaseMutex();
			return MuxCommon.MuxStatusCode.STATUS_SUCCESS;
		}

		public MuxCommon.MuxStatusCode Cancel()
		{
			MuxCommon.MuxStatusCode status = MuxCommon.MuxStatusCode.STATUS_SUCCESS;

			m_param.m_pMutex.WaitOne();

			try
			{
				// A paused worker is resumed so it can act on the abort request raised through the
				// progress object. Handlers that see IsAborted return STATUS_ABORT.
				if (m_pProcThread != null)
				{
					if (m_param.m_bPause)
					{
						m_pProcThread.Resume();
						m_param.m_bPause = false;
					}
					if (m_param.m_pProgress != null)
					{
						m_param.m_pProgress.Abort();
					}
				}
			}
			catch (System.Exception e)
			{
				m_param.m_pError.SetErrorList(MuxCommon.MuxStatusCode.STATUS_INTERNAL_ERROR, this, e.Message);
				status = MuxCommon.MuxStatusCode.STATUS_INTERNAL_ERROR;
			}

			m_param.m_pMutex.ReleaseMutex();

			return (status);
		}

		public MuxCommon.MuxStatusCode Pause()
		{
			MuxCommon.MuxStatusCode status = MuxCommon.MuxStatusCode.STATUS_SUCCESS;

			m_param.m_pMutex.WaitOne();

			try
			{
				if ((m_pProcThread != null) && (!m_param.m_bPause))
				{
					// Suspends the worker wherever it happens to be running. m_bPause records this
					// so Cancel, Resume and EndThread resume it again.
					m_pProcThread.Suspend();
					m_param.m_bPause = true;
				}
			}
			catch (System.Exception e)
			{
				m_param.m_pError.SetErrorList(MuxCommon.MuxStatusCode.STATUS_INTERNAL_ERROR, this, e.Message);
				status = MuxCommon.MuxStatusCode.STATUS_INTERNAL_ERROR;
			}

			m_param.m_pMutex.ReleaseMutex();

			return (status);
		}

		public MuxCommon.MuxStatusCode Resume()
		{
			MuxCommon.MuxStatusCode status = MuxCommon.MuxStatusCode.STATUS_SUCCESS;

			m_param.m_pMutex.WaitOne();

			try
			{
				if ((m_pProcThread != null) && (m_param.m_bPause))
				{
					m_pProcThread.Resume();
					m_param.m_bPause = false;
				}
			}
			catch (System.Exception e)
			{
				m_param.m_pError.SetErrorList(MuxCommon.MuxStatusCode.STATUS_INTERNAL_ERROR, this, e.Message);
				status = MuxCommon.MuxStatusCode.STATUS_INTERNAL_ERROR;
			}

			m_param.m_pMutex.ReleaseMutex();

			return (status);
		}

		/// <summary>
		/// Prefers the path from progress slot 1 and falls back to slot 0 when it is empty. Apart
		/// from SSIF allocation, a percentage lower than the previous report is sent as -1 with the
		/// previous message. Example: 80 then 10 gives -1, and since -1 is then stored, a following
		/// 12 is shown as 12. On success the stored percentage resets to 0 and -1 is sent. Any
		/// other status returns PROGRESS_RET_ERROR with an empty StatusInfo.
		/// </summary>
		public MuxBase.ProgressRetCode GetProgress(out StatusInfo ExecuteStatusInfo)
		{
			if (m_param.m_pProgress != null)
			{
				float	perPerCent;
				MuxBase.FS.ProgNo progNo = m_param.m_pProgress.GetProgNo();
				string	path;

				m_param.m_pProgress.GetProgress(1, out perPerCent, out path);

				if ((path == null) || (path.Length <= 0))
				{
					m_param.m_pProgress.GetProgress(0, out perPerCent, out path);
				}
				string	msg = "";

				switch (progNo)
				{
					case MuxBase.FS.ProgNo.PROG_ALLOCATING:
						msg = "Allocation.";
						break;
					case MuxBase.FS.ProgNo.PROG_ALLOCATING_SSIF:
						msg = "Allocation(SSIF).";
						break;
					case MuxBase.FS.ProgNo.PROG_CREATING_CPTBL:
						msg = "Creating CPTBL.";
						break;
					case MuxBase.FS.ProgNo.PROG_CREATING_UCD:
						msg = "Creating UCD.";
						break;
					case MuxBase.FS.ProgNo.PROG_IMAGE_CREATING:
						msg = "Creating UDF image.";
						break;
					case MuxBase.FS.ProgNo.PROG_NONE:
						break;

				}

				if ((progNo != MuxBase.FS.ProgNo.PROG_ALLOCATING_SSIF) &&
					(m_param.m_prevPer > perPerCent))
				{
					perPerCent = -1;
					msg = m_param.m_prevMsg;
				}

				m_param.m_prevPer = perPerCent;
				m_param.m_prevPath = path;
				m_param.m_prevMsg = msg;

				if (m_param.m_eError == MuxCommon.MuxStatusCode.STATUS_EXECUTING)
				{
					ExecuteStatusInfo = this.GetDetailMsg(MuxCommon.MuxStatusCode.STATUS_PROGRESS, msg, m_param.m_prevPer, m_param.m_prevPath);
					return (ProgressRetCode.PROGRESS_RET_EXECUTING);
				}
				else if (m_param.m_eError == MuxStatusCode.STATUS_SUCCESS)
				{
					m_param.m_prevPer = 0;
					ExecuteStatusInfo = this.GetDetailMsg(MuxCommon.MuxStatusCode.STATUS_PROGRESS, msg, -1, m_param.m_prevPath);
					return (ProgressRetCode.PROGRESS_RET_COMPLETE);
				}
			}
			else
			{
				// No progress object exists until the first command runs, so a fixed executing
				// state at 0 percent is reported.
				ExecuteStatusInfo = this.GetDetailMsg(MuxCommon.MuxStatusCode.STATUS_PROGRESS, "Executing.", 0, "");
				return (ProgressRetCode.PROGRESS_RET_EXECUTING);
			}
			ExecuteStatusInfo = new StatusInfo();
			return (ProgressRetCode.PROGRESS_RET_ERROR);
		}

		public string GetLastError()
		{
			if (m_param.m_pError != null)
			{
				return (m_param.m_pError.GetLastErrorDescription());
			}
			return (null);
		}

		/**
		 *	ÅöÇªÇÃëºÇÃÉÅÉ\ÉbÉh
		 */
		private CommandID RecvCommand()
		{
			// Waits without timeout. The reset re-arms the event so the next loop iteration
			// blocks, and the busy flag keeps a second id from being posted before this one is
			// read.
			if(m_param.m_pEventCommandRecv.WaitOne() == true)
			{
				m_param.m_pEventCommandRecv.Reset();

				return m_param.m_eCommandId;
			}

			return CommandID.COMMAND_ID_UNKNOWN;
		}

		private bool SendCommand(CommandID eCmmandId)
		{
			// The id must be stored before Set, or the worker could wake and read the previous
			// command.
			m_param.m_eCommandId = eCmmandId;
			m_param.m_pEventCommandRecv.Set();

			return true;
		}


		/**
		 *	ÉRÉ}ÉìÉhèàóùÉÅÉ\ÉbÉh
		 */
		private MuxCommon.MuxStatusCode OnAllocation()
		{
			// With Execute_Allocate set, the extent start-point file is deleted first. The control
			// databases are then built in every case. Without Execute_Allocate the method stops
			// there with success. Otherwise it reads the descriptor into a fresh volume manager,
			// allocates into it, and terminates the database on every exit path. Progress error
			// and abort are checked only after that, error first.
			try
			{
				if (m_param.m_pProgress == null)
				{
					m_param.m_pProgress = new CProgress();
					if (m_param.m_pProgress == null)
					{
						m_param.m_pError.SetErrorList(MuxCommon.MuxStatusCode.STATUS_ALLOCATION_ERROR, this,
										"New failure of CProgress object");

						return (MuxCommon.MuxStatusCode.STATUS_ALLOCATION_ERROR);
					}

					m_param.m_pProgress.Init();
				}

				/**
				 *	Control DB
				 */
				CCtrlDB			ctrlDB = new CCtrlDB(m_pED, m_pWD);
				ctrlDB.SetError(m_param.m_pError);

				ctrlDB.FSParam = m_param.m_fsParam; // ÉãÅ[Égíléœçsç œÇ›ÇÃÇΩÇﬂÅAÇ±Ç±Ç≈ê›íË
				ctrlDB.Progress = m_param.m_pProgress;

				if (m_param.m_fsParam.Execute_Allocate)
				{
					if (ctrlDB.DeleteExtentStartPointImfFile() == false)
					{
						ctrlDB.Terminate();
						return MuxCommon.MuxStatusCode.STATUS_FS_ALLOCATION_ERROR;
					}
				}

				if ((ctrlDB.Init() == false) || (ctrlDB.CreateAllDB() == false))
				{
					ctrlDB.Terminate();
					return MuxCommon.MuxStatusCode.STATUS_FS_ALLOCATION_ERROR;
				}

				if (!m_param.m_fsParam.Execute_Allocate)
				{
					ctrlDB.Terminate();
					return MuxCommon.MuxStatusCode.STATUS_SUCCESS;
				}

				MuxCommon.MuxStatusCode status;

				status = this.ReadFsDescriptor();
				if (status != MuxCommon.MuxStatusCode.STATUS_SUCCESS)
				{
					ctrlDB.Terminate();
					return status;
				}

				// m_pUdfXml was set by ReadFsDescriptor just above and names the intermediate XML
				// the allocator is initialised with.
				CCtrlAllocator	ctrlAllocator = new CCtrlAllocator(m_pED, m_pWD);
				ctrlAllocator.SetError(m_param.m_pError);
		
				if (!ctrlAllocator.Init(m_param.m_fsDescReader, m_param.m_pUdfXml))
				{
					ctrlDB.Terminate();
					return MuxCommon.MuxStatusCode.STATUS_INVALID_SEQUENCE;
				}

				ctrlAllocator.DriveType = m_param.m_driveType;
				ctrlAllocator.VolumeManager = m_param.m_volMan;
				ctrlAllocator.CtrlDB = ctrlDB;

				if (!ctrlAllocator.Allocate(m_param.m_pProgress))
				{
					ctrlDB.Terminate();
					return MuxCommon.MuxStatusCode.STATUS_FS_ALLOCATION_ERROR;
				}

				if (ctrlDB.Terminate() == false)
				{
					return MuxCommon.MuxStatusCode.STATUS_FS_ALLOCATION_ERROR;
				}

				if (m_param.m_pProgress.IsError())
				{
					return MuxCommon.MuxStatusCode.STATUS_INVALID_SEQUENCE;
				}

				if (m_param.m_pProgress.IsAborted())
				{
					return MuxCommon.MuxStatusCode.STATUS_ABORT;
				}

				m_param.m_eSequence = CmdSequence.SEQ_CREATE_IMAGE;
			}

			catch (System.Exception e)
			{
				m_param.m_pError.SetErrorList(MuxCommon.MuxStatusCode.STATUS_FS_ALLOCATION_ERROR, this, e.Message);
				return (MuxCommon.MuxStatusCode.STATUS_FS_ALLOCATION_ERROR);
			}

			return MuxCommon.MuxStatusCode.STATUS_SUCCESS;
		}
		private MuxCommon.MuxStatusCode OnCreate()
		{
			// When no descriptor reader is held, it rebuilds the allocation state from saved
			// extent information. It then writes the address-map file and the layer file, and only
			// then builds the UDF image from m_pUdfXml and the schema. A failure in either output
			// file ends progress with EndCode.ERROR. After image creation a progress error maps to
			// STATUS_UDF_IMAGE_ERROR rather than the allocation path's STATUS_INVALID_SEQUENCE.
			try
			{
				if (m_param.m_pProgress == null)
				{
					m_param.m_pProgress = new CProgress();
					if (m_param.m_pProgress == null)
					{
						m_param.m_pError.SetErrorList(MuxCommon.MuxStatusCode.STATUS_ALLOCATION_ERROR, this);

						return (MuxCommon.MuxStatusCode.STATUS_ALLOCATION_ERROR);
					}

					m_param.m_pProgress.Init();
				}

				if (m_param.m_fsDescReader == null)
				{
					MuxCommon.MuxStatusCode status;

					status = ReadFsDescriptor();
					if (status != MuxCommon.MuxStatusCode.STATUS_SUCCESS)
					{
						return status;
					}

					CCtrlAllocator ctrlAllocator = new CCtrlAllocator(m_pED, m_pWD);
					ctrlAllocator.SetError(m_param.m_pError);

					if (!ctrlAllocator.Init(m_param.m_fsDescReader, m_param.m_pUdfXml))
					{
						return MuxCommon.MuxStatusCode.STATUS_INVALID_SEQUENCE;
					}

					ctrlAllocator.DriveType = m_param.m_driveType;
					ctrlAllocator.VolumeManager = m_param.m_volMan;
					ctrlAllocator.CtrlDB = null;

					// Loads previously stored extent information. Every extent item without a base
					// dependency is then dropped so that Allocate can place those items again.
					if (!ctrlAllocator.LoadExtentInfo(true))
					{
						return MuxCommon.MuxStatusCode.STATUS_UDF_IMAGE_ERROR;
					}

					m_param.m_volMan.RemoveAllExtentItemWithoutBeseDependent();

					// This database only gets Init: no CreateAllDB, no start-point file deletion
					// and no progress object, unlike OnAllocation.
					CCtrlDB ctrlDB = new CCtrlDB(m_pED, m_pWD);
					ctrlDB.SetError(m_param.m_pError);

					ctrlDB.FSParam = m_param.m_fsParam;
					if (ctrlDB.Init() == false)
					{
						ctrlDB.Terminate();
						return MuxCommon.MuxStatusCode.STATUS_FS_ALLOCATION_ERROR;
					}
					ctrlAllocator.CtrlDB = ctrlDB;

					if (!ctrlAllocator.Allocate(m_param.m_pProgress))
					{
						ctrlDB.Terminate();
						return MuxCommon.MuxStatusCode.STATUS_FS_ALLOCATION_ERROR;
					}

					if (ctrlDB.Terminate() == false)
					{
						return MuxCommon.MuxStatusCode.STATUS_FS_ALLOCATION_ERROR;
					}

					if (m_param.m_pProgress.IsError())
					{
						return MuxCommon.MuxStatusCode.STATUS_INVALID_SEQUENCE;
					}

					if (m_param.m_pProgress.IsAborted())
					{
						return MuxCommon.MuxStatusCode.STATUS_ABORT;
					}
				}

				bool result = CreateFileAddrMapFile();

				if (result)
				{
					result = CreatePicFile();
				}

				if (!result)
				{
					m_param.m_pProgress.End();
					m_param.m_pProgress.EndNotice(MuxBase.FS.EndCode.ERROR);
					return MuxCommon.MuxStatusCode.STATUS_UDF_IMAGE_ERROR;
				}

				// Extents and the reader are cleared before imaging, so a later CreateImage reads
				// the descriptor again. m_pUdfXml keeps its value for CUdfCore below.
				m_param.m_volMan.RemoveAllExtentItem();
				m_param.m_fsDescReader = null;

				m_param.m_pProgress.SetProgNo(MuxBase.FS.ProgNo.PROG_IMAGE_CREATING);
				using CUdfCore udfCore = new CUdfCore(m_pED, m_pWD);


				if (udfCore.Init(m_param.m_pUdfXml, m_param.m_pUdfSchema) == false)
				{
					udfCore.Dispose();
					return MuxCommon.MuxStatusCode.STATUS_UDF_IMAGE_ERROR;
				}

				if (udfCore.Create(m_param.m_pProgress, false) == false)
				{
					udfCore.Dispose();
					return MuxCommon.MuxStatusCode.STATUS_UDF_IMAGE_ERROR;
				}

				udfCore.Dispose();

				if (m_param.m_pProgress.IsError())
				{
					return MuxCommon.MuxStatusCode.STATUS_UDF_IMAGE_ERROR;
				}

				if (m_param.m_pProgress.IsAborted())
				{
					return MuxCommon.MuxStatusCode.STATUS_ABORT;
				}

				m_param.m_eSequence = CmdSequence.SEQ_COMPLETE;
			}

			catch (System.Exception e)
			{
				m_param.m_pError.SetErrorList(MuxCommon.MuxStatusCode.STATUS_UDF_IMAGE_ERROR, this, e.Message);
				return (MuxCommon.MuxStatusCode.STATUS_UDF_IMAGE_ERROR);
			}

			return MuxCommon.MuxStatusCode.STATUS_SUCCESS;
		}

		private MuxCommon.MuxStatusCode ReadFsDescriptor()
		{
			// The reader is cleared before reading, so a failed read leaves it null and OnCreate
			// will retry the full read. The volume manager is filled by the reader during Read.
			CFSDescriptorReader pFsDescReader = new CFSDescriptorReader(m_pED, m_pWD);
			m_param.m_fsDescReader = null;
			m_param.m_volMan = new CVolumeManager(m_pED, m_pWD);
			m_param.m_volMan.SetError(m_param.m_pError);
			m_param.m_volMan.DriveType = m_param.m_driveType;

			pFsDescReader.ErrDetail = m_param.m_pError;
			pFsDescReader.XmlPath = m_param.m_pFsDescriptorXml;
			
			pFsDescReader.DriveType = m_param.m_driveType;
			pFsDescReader.Clips = m_param.m_clips;

			pFsDescReader.VolumeManager = m_param.m_volMan;

			if (!pFsDescReader.Read())
			{
				// Returns whatever status the reader recorded in the shared error detail.
				return m_param.m_pError.GetLastError();
			}

			m_param.m_fsDescReader = pFsDescReader;
			// The intermediate XML lives in the reader's intermediate folder under the fixed name
			// CFSComp.FS_BUILDER_IF_FILE_XML.
			m_param.m_pUdfXml = string.Format("{0}\\{1}", pFsDescReader.FsIntermediateFolder, CFSComp.FS_BUILDER_IF_FILE_XML);

			return MuxStatusCode.STATUS_SUCCESS;
		}


		private bool CreateFileAddrMapFile()
		{
			// Steps run only while the previous one succeeded: open, file count, recursive entries
			// from the logical root, close. On failure the error list is attached to the output
			// path, and Close is called again for a map left open.
			string pFileName = m_param.m_fsDescReader.OutPathAddrMap;
			CFileAddrMap pFileAddr = new CFileAddrMap(m_pED, m_pWD);
			bool result = true;

			pFileAddr.SetError(m_param.m_pError);
			result = pFileAddr.Open(pFileName);
			if (result)
			{
				result = pFileAddr.WriteNumOfFile((int)m_param.m_volMan.GetNumOfAllFiles());
			}
			if (result)
			{
				result = WriteFileAddrress(pFileAddr, m_param.m_volMan.GetLogicalRootDirectory());
			}
			if (result)
			{
				result = pFileAddr.Close();
			}

			if (!result)
			{
				this.SetErrorInfo(MuxStatusCode.STATUS_FILE_ADDR_MAP_ERROR, m_param.m_pError.GetErrorList(), -1, pFileName);
				pFileAddr.Close();
			}
			return (result);
		}

		/// <summary>
		/// Adds 4 plus the path's character count per file and 10 per extent, recursing into
		/// directories. Example: a path of 20 characters with 3 extents adds 4 + 20 + 30 = 54.
		/// </summary>
		private void CalcFileAddrMapFileSize_entry(ref uint size, CAllocationDirectory pParent)
		{
			CBaseFile pChild = null;

			for (int i=0; i<pParent.NumOfFilesAndDirectories; i++)
			{
				pChild = pParent.GetDirectoryOrFile(i);

				if (pChild.FileType == MuxBase.FS.FileType.TYPE_FILE)
				{
					CAllocationFile pAllocFile = (CAllocationFile)pChild;
					string pFilePath = m_param.m_volMan.GetLogicalFilePath(pAllocFile);

					size += (uint)(4 + pFilePath.Length);
					size += (uint)(10 * pAllocFile.NumOfExtents);
				}
				else
				{
					pChild = pParent.GetDirectoryOrFile(i);

					if (pChild.FileType == MuxBase.FS.FileType.TYPE_DIRECTORY)
					{
						CAllocationDirectory allocDir = (CAllocationDirectory)pChild;
						CalcFileAddrMapFileSize_entry(ref size, allocDir);
					}
				}
			}
		}
		public uint CalcFileAddrMapFileSize()
		{
			// Starts at 2 for the map header before any entries.
			uint size = 2;
			CalcFileAddrMapFileSize_entry(ref size, m_param.m_volMan.GetLogicalRootDirectory());
			return (size);
		}

		/// <summary>
		/// Writes entries depth-first in the order GetDirectoryOrFile returns them, each with an
		/// inclusive start and end sector range. Stream or SSIF files with two or more extents are
		/// written from their allocation descriptors, whose byte sizes round up to whole sectors.
		/// Example: a size of three sectors plus one byte starting at LSN 1000 gives 4 sectors, so
		/// 1000 to 1003. Other files use each extent's ExtentSector count directly. The first
		/// failed write stops the whole walk.
		/// </summary>
		private bool WriteFileAddrress(CFileAddrMap pFileAddr, CAllocationDirectory pParent)
		{
			CBaseFile pChild = null;


			for (int i=0; i<pParent.NumOfFilesAndDirectories; i++)
			{
				pChild = pParent.GetDirectoryOrFile(i);

				if (pChild.FileType == MuxBase.FS.FileType.TYPE_FILE)
				{
					CAllocationFile pAllocFile = (CAllocationFile)pChild;
					string pFilePath = m_param.m_volMan.GetLogicalFilePath(pAllocFile);

					if ((pAllocFile.NumOfExtents >= 2) &&
						((pAllocFile.IsStreamFile) || (pAllocFile.IsSSIFFile)))
					{
						CAllocationDescriptor allocDesc =
							new CAllocationDescriptor(m_pED, m_pWD);

						allocDesc.Init(m_param.m_volMan, pAllocFile, true);
						allocDesc.Attach();
						if (!pFileAddr.WriteFileHeader(pFilePath.Length, pFilePath, (int)allocDesc.AD_num))
						{
							return (false);
						}
						for (int j=0; j<allocDesc.AD_num; j++)
						{
							uint start;
							uint end;
							uint sector;

							start = m_param.m_volMan.ConvertLBNToLSN(allocDesc.ADList[j].LBN);
							sector = allocDesc.ADList[j].Size / Define.LB_SECTOR_SIZE;
							if ((allocDesc.ADList[j].Size % Define.LB_SECTOR_SIZE) > 0)
							{
								sector++;
							}
							end = start + sector - 1;

							if (!pFileAddr.WriteUnit(start, end))
							{
								return (false);
							}
						}
					}
					else
					{
						if (!pFileAddr.WriteFileHeader(pFilePath.Length, pFilePath, pAllocFile.NumOfExtents))
						{
							return (false);
						}
						for (int j=0; j<pAllocFile.NumOfExtents; j++)
						{
							CExtent pExtent = pAllocFile.GetExtent(j);

							uint start;
							uint end;

							start = m_param.m_volMan.ConvertLBNToLSN(pExtent.LBN);
							end   = start + pExtent.ExtentSector - 1;

							if (!pFileAddr.WriteUnit(start, end))
							{
								return (false);
							}
						}
					}
				}
				else
				{
					pChild = pParent.GetDirectoryOrFile(i);

					// Only directories recurse; entries of any other type are skipped.
					if (pChild.FileType == MuxBase.FS.FileType.TYPE_DIRECTORY)
					{
						CAllocationDirectory allocDir = (CAllocationDirectory)pChild;
						if (!(WriteFileAddrress(pFileAddr, allocDir)))
						{
							return (false);
						}
					}
				}
			}
			return (true);
		}
		private bool CreatePicFile()
		{

			string pFileName = m_param.m_fsDescReader.OutPathPicInfo;
			CPicFile pPicFile = new CPicFile(m_pED, m_pWD);
			// One count byte plus a 14-byte record per layer, so two layers give 29 bytes.
			uint fileSize = 1u + (14u * m_param.m_volMan.NumOfLayers);
			bool result = true;

			pPicFile.SetFileSize(fileSize);
			pPicFile.SetError(m_param.m_pError);
			pPicFile.SetDriveType(m_param.m_driveType);
			result = pPicFile.Open(pFileName);

			if(result)
			{
				result = pPicFile.WriteNumOfLayer(m_param.m_volMan.NumOfLayers);
			}
			if (result)
			{
				// Layer 0 is always written with transfer rate 0. Layer 1 is added only when the
				// volume reports exactly two layers.
				result = pPicFile.WritePicInfo(0, 0, m_param.m_volMan.GetLayerFAU(0), m_param.m_volMan.GetLayerLAU(0));
			}
			if ((result) && (m_param.m_volMan.NumOfLayers == 2))
			{
				result = pPicFile.WritePicInfo(1, 0, m_param.m_volMan.GetLayerFAU(1), m_param.m_volMan.GetLayerLAU(1));
			}
			if (result)
			{
				result = pPicFile.Close();
			}

			if (!result)
			{
				this.SetErrorInfo(MuxStatusCode.STATUS_FILE_ADDR_MAP_ERROR, m_param.m_pError.GetErrorList(), -1, pFileName);
				pPicFile.Close();
			}

			return (result);
		}

		private bool CopyFileAddrMapFile()
		{
			// Copies the address map prepared in the intermediate folder over the output path. A
			// failure is recorded both in the error list and as error info naming the destination.
			string fromFileName =
				string.Format("{0}\\{1}", m_param.m_fsDescReader.FsIntermediateFolder, CFSComp.FILE_ADDR_MAP_FILE);
			string destFileName = m_param.m_fsDescReader.OutPathAddrMap;

			try 
			{
				System.IO.File.Copy(fromFileName, destFileName, true);
				return (true);
			}
			catch (System.Exception e)
			{
				m_param.m_pError.SetErrorList(MuxCommon.MuxStatusCode.STATUS_FILE_ADDR_MAP_ERROR, this, e.Message);
				this.SetErrorInfo(MuxStatusCode.STATUS_FILE_ADDR_MAP_ERROR, m_param.m_pError.GetErrorList(), -1, destFileName);
			}

			return (false);
		}

		private bool CopyPicFile()
		{
			// Same copy as CopyFileAddrMapFile, for the layer file under CFSComp.PIC_INFO_FILE.
			string fromFileName =
				string.Format("{0}\\{1}", m_param.m_fsDescReader.FsIntermediateFolder, CFSComp.PIC_INFO_FILE);
			string destFileName = m_param.m_fsDescReader.OutPathPicInfo;

			try 
			{
				System.IO.File.Copy(fromFileName, destFileName, true);
				return (true);
			}
			catch (System.Exception e)
			{
				m_param.m_pError.SetErrorList(MuxCommon.MuxStatusCode.STATUS_FILE_ADDR_MAP_ERROR, this, e.Message);
				this.SetErrorInfo(MuxStatusCode.STATUS_FILE_ADDR_MAP_ERROR, m_param.m_pError.GetErrorList(), -1, destFileName);
			}

			return (false);
		}
	}
}
