/*
 * Lays a progress window over the Vegas main window's client area. The constructor loads the label
 * text and subscribes to AppWindowChanged so that every change reruns AdjustPosition. It does not
 * place the window itself, so a caller must call AdjustPosition or wait for the event.
 * AdjustPosition scales pixel positions and sizes by the DPI ratios from GetDPIRatios.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ScriptPortal.Vegas.GPCLibrary
{
    /// <summary>
    /// Interaction logic for ProgressBar.xaml
    /// </summary>
    public partial class ProgressBar : Window
    {
        private Vegas m_vegas;

        public ProgressBar(Vegas vegas)
        {
            m_vegas = vegas;
            InitializeComponent();
            SetupStrings();

            // add an event handler to update the progress bar location
            m_vegas.AppWindowChanged += new EventHandler(HandleAppWindowChanged);
            // A newly built delegate for the same method on the same instance compares equal, so
            // this removes the subscription and stops Vegas calling into a closed window.
            this.Closed += (sender, args) => m_vegas.AppWindowChanged -= new EventHandler(HandleAppWindowChanged);
        }

        private void HandleAppWindowChanged(object sender, EventArgs args)
        {
            AdjustPosition();
        }

        public void AdjustPosition()
        {
            // get the client area of the main window and place the progress bar window over it
            MS.RECT clientRect;
            bool success = MS.GetClientRect(m_vegas.MainWindow.Handle, out clientRect);
            // On either failure a message box appears and the window keeps its previous position
            // and size.
            if (!success)
            {
                System.Windows.Forms.MessageBox.Show("ERROR");
                return;
            }

            // get the window position
            MS.POINT pt;
            success = MS.ClientToScreen(m_vegas.MainWindow.Handle, out pt);
            if (!success)
            {
                System.Windows.Forms.MessageBox.Show("ERROR");
                return;
            }

            // get DPI ratios
            double dpiRatioX = 1;
            double dpiRatioY = 1;
            GetDPIRatios(out dpiRatioX, out dpiRatioY);

            // make adjustments in DPI
            this.Top = pt.y * dpiRatioY;
            this.Left = pt.x * dpiRatioX;
            this.Width = (clientRect.Right - clientRect.Left) * dpiRatioX;
            this.Height = (clientRect.Bottom - clientRect.Top) * dpiRatioY;
        }

        private void SetupStrings()
        {
            m_progressBarLabel.Text = LRZ("ProgressBarLabel");
        }

        public static String LRZ(String id)
        {
            // For example, "ProgressBarLabel" becomes "GuidedVideoCreator.ProgressBarLabel" before
            // the lookup.
            return Vegas.LRZ(String.Format("GuidedVideoCreator.{0}", id));
        }

        static public void GetDPIRatios(out double dpiRatioX, out double dpiRatioY)
        {
            // A Graphics for a zero handle gives the screen DPI and is disposed right after
            // reading it.
            using (var graphics = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
            {
                dpiRatioX = 96.0 / graphics.DpiX;
                dpiRatioY = 96.0 / graphics.DpiY;
            }
        }

    }
}
