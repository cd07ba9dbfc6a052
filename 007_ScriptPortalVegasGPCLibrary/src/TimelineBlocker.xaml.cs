/*
 * Covers the Vegas timeline with a window that blocks input and follows the timeline as the
 * application window changes. AppWindowChanged reruns AdjustPlexiglass until the window closes.
 * AdjustPlexiglass converts the timeline's client rectangle and screen origin from pixels to WPF
 * units, stretching the window upward by a fixed offset. The power-user button asks for
 * confirmation through ConfirmDialog, gated by a preference. Only on confirmation does it close
 * the blocker and post a frame command.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace ScriptPortal.Vegas.GPCLibrary
{
    public partial class TimelineBlocker : Window
    {
        private Vegas m_vegas;

        public TimelineBlocker(Vegas vegas)
        {
            m_vegas = vegas;
            InitializeComponent();

            // add an event handler to update the plexiglass location
            m_vegas.AppWindowChanged += new EventHandler(HandleAppWindowChanged);
            // Equal delegates let this removal drop the subscription, so a closed blocker is no
            // longer moved.
            this.Closed += (sender, args) => m_vegas.AppWindowChanged -= new EventHandler(HandleAppWindowChanged);
        }

        private void HandleAppWindowChanged(object sender, EventArgs args)
        {
            AdjustPlexiglass();
        }

        public void AdjustPlexiglass()
        {
            // get the client area of the main window and place the plexiglass window over it
            MS.RECT clientRect;
            bool success = MS.GetClientRect(m_vegas.TimelineWindow.Handle, out clientRect);
            // A failed call shows a message box and leaves the window where it was.
            if (!success)
            {
                System.Windows.Forms.MessageBox.Show("ERROR");
                return;
            }

            // get the window position
            MS.POINT pt;
            success = MS.ClientToScreen(m_vegas.TimelineWindow.Handle, out pt);
            if (!success)
            {
                System.Windows.Forms.MessageBox.Show("ERROR");
                return;
            }

            // get DPI ratios
            double dpiRatioX = 1;
            double dpiRatioY = 1;
            // Top moves up by the offset and Height grows by it, so the bottom edge stays put:
            // with pt.y 400, client height 300 and ratio 1, Top is 379, Height 321 and the bottom
            // is 700.
            double yOffset = 21; // Guideline height should be subtracted from the y value
            GetDPIRatios(out dpiRatioX, out dpiRatioY);

            // make adjustments in DPI
            this.Top = (pt.y - yOffset) * dpiRatioY;
            this.Left = pt.x * dpiRatioX;
            this.Width = (clientRect.Right - clientRect.Left) * dpiRatioX;
            this.Height = (clientRect.Bottom - clientRect.Top + yOffset) * dpiRatioY;
        }

        static public void GetDPIRatios(out double dpiRatioX, out double dpiRatioY)
        {
            using (var graphics = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
            {
                dpiRatioX = 96.0 / graphics.DpiX;
                dpiRatioY = 96.0 / graphics.DpiY;
            }
        }

        private void PowerUserButton_Click(object sender, RoutedEventArgs e)
        {
            // The blocker closes before the command is posted, and only when UserConfirm returns
            // true.
            if (UserConfirm())
            {
                this.Close();
                Vegas.COM.PostFrameCommand(33473u);
            }
        }

        private bool UserConfirm()
        {
            ConfirmDialog confirmDialog = new ConfirmDialog(m_vegas);

            bool showDialog = m_vegas.GetPreference(TPreferenceBOOLType.TimelineBlocker_ShowPowerUserModeDialog); 

            // The dialog is built every time, but it is shown only when the preference is on.
            // GetResult is read either way, so with the preference off the answer is whatever the
            // unshown dialog returns.
            if (showDialog)
            {
                confirmDialog.ShowDialog();
            }
            return confirmDialog.GetResult();
        }
    }
}
