using Magix.Hub.Sdk.SdkInterface;
using ScriptPortal.Vegas;
using System;
using System.Windows.Forms;

#if VEGAS170
using DockableControl = ScriptPortal.Vegas.DockableControl;
#endif

namespace Text2SpeechHolder
{
    public partial class Text2SpeechHolderView : DockableControl
    {
        protected const uint IDW_Text2Speech = 38;
        private ScriptPortal.Vegas.Text2Speech.Text2Speech m_userControl;
        private System.ComponentModel.IContainer components = null;

        private void LogUnhandledException(object sender, System.UnhandledExceptionEventArgs args)
        {
            Exception e = (Exception)args.ExceptionObject;
            myVegas.LogEvent("Text2SpeechHolderView Caught: " + e.Message);
        }


        public Text2SpeechHolderView(bool isLoadingDockview)
            : base(Text2SpeechHolderView.LRZ("Text2SpeechTitle"))
        {
            try
            {
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(LogUnhandledException);

                DefaultFloatingSize = new System.Drawing.Size(myVegas.UIScale(780), myVegas.UIScale(520));

                InitializeComponent();

                m_userControl = new ScriptPortal.Vegas.Text2Speech.Text2Speech(myVegas, isLoadingDockview);
                elementHost1.Child = m_userControl;
                this.Closed += new System.EventHandler(Close);
            }
            catch (Exception ex)
            {
                myVegas.LogEvent("Text2SpeechHolderView Init Failed: " + ex.Message);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected void Close(Object sender, EventArgs args)
        {
            AppDomain.CurrentDomain.UnhandledException -= new UnhandledExceptionEventHandler(LogUnhandledException);
            if (null != m_userControl)
            {
                m_userControl.Close();
            }
        }

        public void SetBrowserVisibility(Boolean newState)
        {
            if (IsDisposed)
            {
                return;
            }

            m_userControl.Dispatcher.BeginInvoke(new System.Action(() => m_userControl.SetBrowserVisible(newState)));
        }

        public void RefreshContent(bool isLoginAction)
        {
            if (IsDisposed)
            {
                return;
            }

            m_userControl.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                // The login check is happening too soon after token acquired, so the web page isn't reporting as logged in. So delay the response slightly.
                if (isLoginAction == false)
                {
                    System.Threading.Thread.Sleep(500);
                }

                m_userControl.RefreshBrowser(isLoginAction);
            }));
        }

        // for convenience
        public static String LRZ(String id)
        {
            return Vegas.LRZ(String.Format("Text2Speech.{0}", id));
        }

        #region " Accessors "
        public override uint DockWindowID
        {
            get { return IDW_Text2Speech; }
            set { throw new System.NotSupportedException(); }
        }
        #endregion

    }
}
