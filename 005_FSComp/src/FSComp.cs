/*
 * Exposes a file-system image builder to outside callers through CFSComp, which owns one
 * CProcThread worker and forwards each request to it. Initialize creates the worker and starts its
 * thread. SetParameter, DB_Allocation, CreateImage and GetProgress need that worker; without it
 * they record an INVALID_MODE entry in the error detail and fail. Cancel, Pause and Resume treat a
 * missing worker as success. Termination ends the thread and drops the worker only when ending
 * succeeds, after which Initialize can run again; every bool result is true only for
 * MUXSTATUS_SUCCESS.
 */
using System;

namespace FSComp
{
    /// <summary>
    /// Has no fields and an empty constructor, so creating one has no effect.
    /// </summary>
    internal class CtrlFSBuilder
    {
        public CtrlFSBuilder()
        {
        }
    }
}
//==============================================
// Muxfをコントロールするクラス定義
// 外部アプリから Muxfを使用する場合には、Muxfにアクセスするためこのクラスを使用する
//==============================================
namespace FSComp {
    using MuxCommon;
    using MuxBase;


    /// <summary>
    /// Whether m_pProcClass is null is the only record of the initialized state, and each public
    /// call except GetMinorVersion checks it first.
    /// </summary>
    public class CFSComp:MuxBase.CMuxBase , MuxBase.IMuxComp , MuxBase.IMux
    {
		/// <summary>
		/// FS作成 Compバージョン No
		/// </summary>
		public const string FS_MINOR_VERSION = "20100312-01"; // Rev 236.01対応

		//==============================================
		// file, function名
		//==============================================
		public const string XSD_VERSION              = "3.0.0.0006"; // Rev 236.01対応
        /// <summary>
        /// File names published as constants for callers; no member of this class reads these three
        /// values.
        /// </summary>
        public const string FS_BUILDER_IF_FILE_XML   = "udf_image.xml";
		public const string FILE_ADDR_MAP_FILE = "file_addr.map";
		public const string PIC_INFO_FILE      = "Pic_info_mux.dat";

        //==============================================
        // エラー情報
        //==============================================
        private CProcThread           m_pProcClass;
        /// <summary>
        /// Collects errors raised by this class itself (no worker, repeated Initialize,
        /// exceptions); GetLastError does not read it but asks the worker instead.
        /// </summary>
        private FSCommon.CErrorDetail m_pErrorDetail;
        /// <summary>
        /// Kept so Initialize can give each new worker the same error and warning callbacks that
        /// the base class receives.
        /// </summary>
        private MuxBase.ErrorDelegate m_pED;
        private MuxBase.WarningDelegate m_pWD;

		public CFSComp(ErrorDelegate pED , WarningDelegate pWD ) : base(pED , pWD)
        {
            m_pErrorDetail = new FSCommon.CErrorDetail();
            m_pED = pED;
            m_pWD = pWD;
        }
        //==============================================
	    /// <summary>
	    /// FSコンポーネントの初期化
	    /// </summary>
	    /// <returns>処理結果true：完了 falseエラー</returns>
		public bool Initialize()
		{
			// A second Initialize without a successful Termination in between is refused rather
			// than replacing the running worker.
			if( m_pProcClass != null )
			{
				//********************
				// 内容
				//********************
				// 処理不可
				//********************
				m_pErrorDetail.SetErrorList( MuxCommon.MuxStatusCode.MUXSTATUS_INVALID_MODE , this , "Already Initialized.");
				return false;
			}
			try{
				// If StartThread fails or throws after this assignment, m_pProcClass stays set, so
				// a later Initialize reports Already Initialized until Termination succeeds.
				m_pProcClass = new CProcThread(m_pED , m_pWD);
				MuxCommon.MuxStatusCode muxStatusCode = m_pProcClass.StartThread();
				return (muxStatusCode==MuxCommon.MuxStatusCode.MUXSTATUS_SUCCESS)?true:false;
			}
			catch ( Exception e )
			{
				// Every exception, whatever its type, is recorded as OUT_OF_MEMORY with its
				// message, and the method then returns false.
				m_pErrorDetail.SetErrorList( MuxCommon.MuxStatusCode.MUXSTATUS_OUT_OF_MEMORY , this ,  e.Message);
			};
			return false;
		}

	    /// <summary>
	    /// Muxコンポーネントの終了
	    /// </summary>
	    /// <param name="millisecondsTimeout">終了待ち時間</param>
	    /// <returns>処理結果true：完了 falseエラー</returns>
		public bool Termination(int millisecondsTimeout)
		{
			if( m_pProcClass != null )
			{
                // On failure the worker is kept, so Termination can be retried, for example with a
                // longer timeout.
                MuxCommon.MuxStatusCode st = m_pProcClass.EndThread(millisecondsTimeout);
				if( st != MuxCommon.MuxStatusCode.MUXSTATUS_SUCCESS )
				{
					return false;
				}
				m_pProcClass = null;
			}
			// Also reached when there was never a worker, so calling Termination twice is
			// harmless.
			return true;
		}
        //==============================================
	    /// <summary>
	    /// パラメータの設定
	    /// </summary>
	    /// <param name="fsParam">設定用構造体</param>
	    /// <returns>処理結果true：完了 falseエラー</returns>
	    public bool SetParameter( MuxBase.FSParameter fsParam)
	    {
		    if( m_pProcClass == null )
		    {
			    //********************
			    // 内容
			    //********************
			    // 処理不可
			    //********************
				m_pErrorDetail.SetErrorList( MuxCommon.MuxStatusCode.MUXSTATUS_INVALID_MODE , this , "No Initialize.");
			    return false;
		    }
		    // A non-success status from the worker becomes false; no error entry is added here, so
		    // the reason must come from GetLastError.
		    MuxCommon.MuxStatusCode st = m_pProcClass.SetParameter( fsParam);
		    if( st != MuxCommon.MuxStatusCode.MUXSTATUS_SUCCESS)
		    {
					return false;
		    }
		    return true;
	    }
        //==============================================
	    /// <summary>
	    /// 領域確保・登録処理
	    /// </summary>
	    /// <returns>処理結果true：完了 falseエラー</returns>
	    public bool DB_Allocation()
	    {
		    if( m_pProcClass == null )
		    {
			    //********************
			    // 内容
			    //********************
			    // 処理不可
			    //********************
				m_pErrorDetail.SetErrorList( MuxCommon.MuxStatusCode.MUXSTATUS_INVALID_MODE , this , "No Initialize.");
			    return false;
		    }
		    // Same shape as SetParameter: needs Initialize, and only MUXSTATUS_SUCCESS from the
		    // worker yields true.
		    MuxCommon.MuxStatusCode st = m_pProcClass.StartAllocation();
		    if( st != MuxCommon.MuxStatusCode.MUXSTATUS_SUCCESS)
		    {
				return false;
		    }
		    return true;
	    }
        //==============================================
	    /// <summary>
	    /// 作成処理の起動
	    /// </summary>
	    /// <returns>処理結果true：完了 falseエラー</returns>
		public bool CreateImage()
		{
			if( m_pProcClass == null )
			{
				//********************
				// 内容
				//********************
				// 処理不可
				//********************
				m_pErrorDetail.SetErrorList( MuxCommon.MuxStatusCode.MUXSTATUS_INVALID_MODE , this , "No Initialize.");
				return false;
			}
			MuxCommon.MuxStatusCode st = m_pProcClass.CreateImage();
			if( st != MuxCommon.MuxStatusCode.MUXSTATUS_SUCCESS)
			{
				return false;
			}
			return true;
		}

        //==============================================
		/// <summary>
		/// 処理を中止する
		/// </summary>
		/// <returns>処理結果true：完了 falseエラー</returns>
		public bool Cancel()
		{
			if( m_pProcClass == null )
			{
                // With no worker nothing is running, so this reports success instead of an error;
                // Pause and Resume below do the same.
                return true;
			}
			MuxCommon.MuxStatusCode st = m_pProcClass.Cancel();
			if( st != MuxCommon.MuxStatusCode.MUXSTATUS_SUCCESS)
			{
				return false;
			}
			return true;
		}
        //==============================================
		/// <summary>
		/// 処理を中断する
		/// </summary>
		/// <returns>処理結果true：完了 falseエラー</returns>
		public bool Pause()
		{
			if( m_pProcClass == null )
			{
                return true;
			}
			MuxCommon.MuxStatusCode st = m_pProcClass.Pause();
			if( st != MuxCommon.MuxStatusCode.MUXSTATUS_SUCCESS)
			{
				return false;
			}
			return true;
		}
        //==============================================
		/// <summary>
		/// 再開処理（中断処理・Pause後再開する）
		/// </summary>
		/// <returns>処理結果true：完了 falseエラー</returns>
		public bool Resume()
		{
			if( m_pProcClass == null )
			{
                return true;
			}
			MuxCommon.MuxStatusCode st = m_pProcClass.Resume();
			if( st != MuxCommon.MuxStatusCode.MUXSTATUS_SUCCESS)
			{
				return false;
			}
			return true;
		}
        //==============================================
		/// <summary>
		/// 進捗状況を習得する
		/// </summary>
		/// <param name="ExecuteStatusInfo">OutParam：各処理の状態情報</param>
		/// <returns>進捗状態</returns>
		public MuxBase.ProgressRetCode GetProgress( out MuxCommon.StatusInfo ExecuteStatusInfo )
		{
			if( m_pProcClass == null )
			{
				//********************
				// 内容
				//********************
				// エラー情報
				//********************
				m_pErrorDetail.SetErrorList( MuxCommon.MuxStatusCode.MUXSTATUS_INVALID_MODE , this , "No Initialize.");
				// An out parameter must be assigned before returning, so an empty StatusInfo goes
				// back together with PROGRESS_RET_ERROR.
				ExecuteStatusInfo = new StatusInfo();
				return MuxBase.ProgressRetCode.PROGRESS_RET_ERROR;
			}
			return m_pProcClass.GetProgress( out ExecuteStatusInfo );
		}
        //==============================================
        /// <summary>
        /// エラー情報
        /// </summary>
        /// <returns>エラー情報</returns>
		public string GetLastError()
		{
			if( m_pProcClass == null )
			{
				// Null means there is no worker, before Initialize or after a successful
				// Termination.
				return null;
			}
            return m_pProcClass.GetLastError();
		}
        //==============================================
        /// <summary>
        /// FSコンポーネントのバージョン情報
        /// </summary>
        /// <returns>バージョン情報</returns>
		public string GetMinorVersion()
		{
			// Works in any state, including before Initialize.
			return FS_MINOR_VERSION;
		}

	}
}
