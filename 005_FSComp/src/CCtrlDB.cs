/*
 * Drives a DB generation component through a fixed lifecycle using the shared FSParameter. Init
 * creates the component and hands it the movie play lists and the per-clip information.
 * CreateAllDB then analyzes four XML descriptor files in turn, and each file goes through
 * output-path setup, analysis, completion polling and cleanup. UpdateSsifClpi reruns only the clip
 * descriptor analysis, limited to base/dependent clip ID pairs looked up from SSIF IDs. Terminate
 * cleans up and terminates the component. FSParam must be set before Init, because Init and the
 * later steps read it, while Progress may stay null.
 */
using MuxBase;
using MuxCommon;
using System;
using System.Collections.Generic;
using System.Threading;

namespace FSComp
{
    /// <summary>
    /// DB生成制御クラス
    /// </summary>
    class CCtrlDB : CMuxBase, IDisposable
    {
        /// <summary>
        /// エラー情報クラス
        /// </summary>
        FSCommon.CErrorDetail m_pError;

        /// <summary>
        /// エラー通知メソッド
        /// </summary>
        ErrorDelegate m_pED;

        /// <summary>
        /// 警告通知メソッド
        /// </summary>
        WarningDelegate m_pWD;

        /// <summary> DB生成コンポーネントクラス </summary>
        DBComp.CDBComp m_DbComp;
        /// <summary> FS生成パラメータ(共有情報) </summary>
        FSParameter m_fsParam;
        /// <summary>進捗情報扱いクラス</summary>
        CProgress m_progress;


        /// <summary> コンストラクタ </summary>
        /// <param name="pED">エラー通知delegate</param>
        /// <param name="pWD">警告通知delegate</param>
        public CCtrlDB(ErrorDelegate pED, WarningDelegate pWD)
            : base(pED, pWD)
        {
            // A private error detail is kept until SetError replaces it with a shared one. Non-Mux
            // exceptions and user aborts are recorded here.
            m_pError = new FSCommon.CErrorDetail();
            // The delegates are kept so that Init can pass them to the DB component it creates.
            m_pED = pED;
            m_pWD = pWD;
        }

        /// <summary> エラー情報クラス(共有) </summary>
        public void SetError(FSCommon.CErrorDetail pError) { m_pError = pError; }

        /// <summary> オブジェクト破棄処理 </summary>
        public void Dispose()
        {
            if (m_DbComp != null)
            {
                // Only the reference is dropped here; neither Clean nor Termination is called on
                // the component.
                m_DbComp = null;
            }
        }

        /// <summary> FS生成パラメータ(共有情報) </summary>
        public FSParameter FSParam
        {
            get { return m_fsParam; }
            set { m_fsParam = value; }
        }

        /// <summary>進捗情報扱いクラス</summary>
        public CProgress Progress
        {
            get { return  m_progress ; }
            set { m_progress = value; }
        }

        /// <summary> 初期化処理 </summary>
        /// <returns>true=正常終了、false=エラー検出</returns>
        public bool Init()
        {
            bool bRet;

            try
            {
                // Each Init call creates a fresh component, replacing any earlier one.
                m_DbComp = new DBComp.CDBComp(m_pED, m_pWD);

                // 初期化
                bRet = Initialize();
                // Each step runs only if every earlier step returned true, so the first false is
                // what Init returns.
                if (bRet == true)
                {
                    bRet = SetMoviePlayLists();
                }

                if ( bRet == true)
                {
                    // 解析してから情報を各ファイルに反映する
					bRet = SetDbInformation_SeenFromClip();
                }
                // SetAuiPath always returns true, so this step never fails.
                if ( bRet == true)
                {
                    bRet = SetAuiPath();
                }

                return bRet;
            }
            catch (MuxApplicationException e)
            {
                // エラー情報の通知
                base.SetErrorInfo(e);
            }
            catch (Exception e)
            {
                // A MuxApplicationException goes to base.SetErrorInfo instead; either way control
                // falls through to return false.
                m_pError.SetErrorList(MuxStatusCode.FSC_E_EXCEPTION, this, e.Message);
            }

            return false;
        }

        /// <summary> 終了処理 </summary>
        /// <returns>true=正常終了、false=エラー検出</returns>
        public bool Terminate()
        {
            try
            {
                // 進捗通知
                 if (m_progress != null)
                {
                   // A null path clears the file name shown in progress before the final cleanup.
                   m_progress.ProgressNoticeFile(0, 0, 0, null);
                }
                //クリーン
                bool bRet = Clean();
                // Complete, which calls Termination with 60000, runs only if Clean succeeded.
                if (bRet == true)
                {
                    // 終了処理
                    bRet = Complete();
                }
                return bRet;
            }
            catch (MuxApplicationException e)
            {
                // エラー情報の通知
                base.SetErrorInfo(e);
            }
            catch (Exception e)
            {
                m_pError.SetErrorList(MuxStatusCode.FSC_E_EXCEPTION, this, e.Message);
            }

            return false;
        }

        /// <summary> DB情報生成 </summary>
        /// <returns>true=正常終了、false=エラー検出</returns>
        public bool CreateAllDB()
        {
            try
            {
                // The four files are analyzed in order, and the first failure stops the rest.
                return AnalyzeAllXmlFile();
            }
            catch (MuxApplicationException e)
            {
                // エラー情報の通知
                base.SetErrorInfo(e);
            }
            catch (Exception e)
            {
                m_pError.SetErrorList(MuxStatusCode.FSC_E_EXCEPTION, this, e.Message);
            }

            return false;
        }

        /// <summary> SSIF用のファイルの更新 </summary>
        /// <returns>true=正常終了、false=エラー検出</returns>
        public bool UpdateSsifClpi(List<int> ssifs)
        {
            try
            {
                // An empty or null list counts as success and leaves the component untouched.
                if (ssifs == null || ssifs.Count == 0)
                {
                    return true;
                }

                // Each SSIF ID expands to a base ID followed by its dependent ID. If any SSIF has
                // no matching pair, the result is null.
                var ids = CreateSsifClipIDs(ssifs);

                // Only the clip descriptor file is reanalyzed here, and the collected IDs are
                // passed with it.
                return AnalyzeXmlFile(m_fsParam.DBParam.CLIPDescriptorFile, ids);
            }
            catch (MuxApplicationException e)
            {
                // エラー情報の通知
                SetErrorInfo(e);
            }
            catch (Exception e)
            {
                m_pError.SetErrorList(MuxStatusCode.FSC_E_EXCEPTION, this, e.Message);
            }

            return false;
        }

        /// <summary>初期化処理</summary>
        /// <returns>true=正常終了、false=エラー検出</returns>
        bool Initialize()
        {
            return m_DbComp.Initialize();
        }

        /// <summary>初期化処理(シナリオ情報の通知)</summary>
        /// <returns>true=正常終了、false=エラー検出</returns>
        bool SetMoviePlayLists()
        {
            // The argument is passed by ref, so any array the component assigns is stored back
            // into the shared parameter.
            return m_DbComp.SetMoviePlayLists(ref m_fsParam.DBParam.mpls);
        }

        /// <summary> 初期化処理(DB情報取得構造体情報の通知) </summary>
        /// <returns>true=正常終了、false=エラー検出</returns>
        bool SetDbInformation_SeenFromClip()
        {
            // The shared clip array is passed by ref for the same reason; GetSsifRelationClip and
            // DeleteExtentStartPointImfFile later read that same array.
            return m_DbComp.SetDbInformation_SeenFromClip(ref m_fsParam.clip);
        }

        bool SetAuiPath()
        {
            return true;
        }

        bool SetOutputPath()
        {
            // This is called before every file analysis, so the output directory is applied anew
            // for each file.
            return m_DbComp.SetOutputPath(m_fsParam.DBParam.DB_output_dir);
        }

        /// <summary>DB生成実行</summary>
        /// <returns>true=正常終了、false=エラー検出</returns>
        bool AnalyzeAllXmlFile()
        {
            // The files are analyzed in a fixed order: index table, movie object, play list, clip
            // descriptor. Every call passes null ids.
            if (AnalyzeXmlFile(m_fsParam.DBParam.IndexTableFile, null) == false)
            {
                return false;
            }
            if (AnalyzeXmlFile(m_fsParam.DBParam.MovieObjectFile, null) == false)
            {
                return false;
            }
            if (AnalyzeXmlFile(m_fsParam.DBParam.MoviePlayListFile, null) == false)
            {
                return false;
            }
            if (AnalyzeXmlFile(m_fsParam.DBParam.CLIPDescriptorFile, null) == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>xmlファイル単体の解析実行</summary>
        /// <param name="path">ファイル名</param>
        /// <param name="ids">clpi更新対象ID/dep,base</param>
        /// <returns>true=正常終了、false=エラー検出</returns>
        bool AnalyzeXmlFile(string path, int[] ids)
        {
           // ファイルパス名の通知
             if (m_progress != null)
            { 
                 // The file name is shown before work starts and cleared only after cleanup
                 // succeeds, so on a failure it stays shown.
                 m_progress.ProgressNoticeFile(0, 0, 0, path);
            }

            // 出力先決定
            if (SetOutputPath() == false)
            {
                return false;
            }

            // DB情報生成
            if (m_DbComp.AnalyzeXmlFile(path,ids) == false)
            {
                // Any failure returns at once, which skips both the Clean call and the progress
                // reset below.
                return false;
            }

            // 進捗取得
            if (GetProgress() == false)
            {
                return false;
            }

            // クリーン
            if (Clean() == false)
            {
                return false;
            }

            // ファイルパス名の通知
            if (m_progress != null)
            {
                m_progress.ProgressNoticeFile(0, 0, 0, null);
            }

            return true;
        }

        /// <summary>進捗情報の取得</summary>
        /// <returns>true=正常終了、false=エラー検出</returns>
        /// <remarks>DB生成は正常終了もしくは異常終了しか存在しない</remarks>
        bool GetProgress()
        {
            // One StatusInfo instance is reused by ref across all polls.
            StatusInfo info = new StatusInfo();

            // The loop ends only on an abort, ERR or END. Any other code sleeps 500 ms and polls
            // again, so the wait lasts as long as the component keeps reporting progress.
            while (true)
            {
                // 中断ボタン押下
                if (m_progress != null && m_progress.IsAborted())
                {
                    // The abort flag is checked before each poll, so a user abort is noticed
                    // within about one sleep interval.
                    m_pError.SetErrorList(MuxStatusCode.FSC_E_USER_ABORT, this);
                    return false;
                }

                // 進捗情報の取得
                ProgressRetCode progressRet = m_DbComp.GetProgress(ref info);

                // 異常
                if (progressRet == ProgressRetCode.ERR)
                {
                    // Nothing is recorded in m_pError for ERR.
                    return false;
                }
                // 正常終了
                else if (progressRet == ProgressRetCode.END)
                {
                    return true;
                }
                else
                {
                    // 次回の進捗情報の取得要求までの時間
                    Thread.Sleep(500);
                }
            }

        }

        /// <summary>クリーン処理</summary>
        /// <returns>true=正常終了、false=エラー検出</returns>
        bool Clean()
        {
            return m_DbComp.Clean();
        }

        /// <summary>終了処理</summary>
        /// <returns>true=正常終了、false=エラー検出</returns>
        bool Complete()
        {
            // 60000 is the timeout argument handed to the component's Termination.
            return m_DbComp.Termination(60000);
        }

        int[] CreateSsifClipIDs( List<int> ssifs)
        {
            List<int>  list = new List<int>();
            // These values are reused across iterations, and GetSsifRelationClip resets both to 0
            // before each search.
            int baseID = 0, depID = 0;
            for (int i = 0; i < ssifs.Count; i++)
            {
                if (!GetSsifRelationClip(ssifs[i], ref baseID, ref depID))
                {
                    // A single unmatched SSIF discards the whole list.
                    return null;
                }
                // Example: ssifs {1}, where clip "00001" is BASE and paired with DEP clip "00002",
                // gives {1, 2}.
                list.Add(baseID);
                list.Add(depID);
            }

            return list.ToArray();
        }

        bool GetSsifRelationClip(int ssifID, ref int baseID, ref int depID)
        {
            bool ret = false;

            baseID = 0;
            depID = 0;

            // This requires m_fsParam.clip to be non-null.
            int count = m_fsParam.clip.Length;
            // view数はユーザ指定取得情報数(=IxView有無判定は不要)
            for (int i = 0; i < count; i++)
            {
                // Example: ssifID 5 formats to "00005", which is compared case-insensitively with
                // each clip file name.
                string ssifClipName = string.Format("{0:00000}", ssifID);
                // A match needs a BASE clip whose first pair is DEP, and only the first matching
                // clip is used.
                if (string.Compare(m_fsParam.clip[i].ClipFileName, ssifClipName, true) == 0 
                    && m_fsParam.clip[i].MyClipType == MVC_Type.BASE 
                    && m_fsParam.clip[i].PairClip != null
                    && m_fsParam.clip[i].PairClip.Count != 0
                    && m_fsParam.clip[i].PairClip[0].MyClipType == MVC_Type.DEP)
                {
                    baseID = ssifID;
                    // int.Parse throws on a non-numeric pair name, and UpdateSsifClpi's catch then
                    // records the exception.
                    depID = int.Parse(m_fsParam.clip[i].PairClip[0].ClipFileName);
                    ret = true;
                    break;
                }
            }
            return ret;
        }

        public bool DeleteExtentStartPointImfFile()
        {
            // These values build the path to ExtentStartPoint.ifo inside each clip's intermediate
            // directory.
            string DelFilePath = null;
            string dir = null;
            string file = "ExtentStartPoint.ifo";
            DbInformation_SeenFromClip[] clip = m_fsParam.clip;

            try
            {
                for (int idx = 0; idx < clip.Length; idx++)
                {
                    // Clips with a null or empty intermediate directory are skipped.
                    if (clip[idx].Intermediatefile_dir != null && clip[idx].Intermediatefile_dir.Length != 0)
                    {
                        dir = clip[idx].Intermediatefile_dir;

                        // フォルダ名と結合
                        if (dir[dir.Length - 1] == '\\')
                        {
                            // One trailing backslash is removed so the join does not double it;
                            // for example, "work\" becomes "work\ExtentStartPoint.ifo".
                            dir = dir.Substring(0,dir.Length - 1);
                        }

                        DelFilePath = string.Format("{0}\\{1}", dir, file);

                       // 存在すれば削除
                       if (System.IO.File.Exists(DelFilePath))
                      {
                           // A missing file is not an error. An exception here stops the loop,
                           // leaving the files of later clips in place, and the method returns
                           // false.
                           System.IO.File.Delete(DelFilePath);
                       }                    
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                m_pError.SetErrorList(MuxStatusCode.FSC_E_EXCEPTION, this, e.Message);
            }

            return false;
        }

    }
}
