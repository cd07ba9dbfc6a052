using System;
using System.Windows;

namespace ScriptPortal.Vegas.GPCLibrary
{
    /// <summary>
    /// Asks before switching to power-user (full editing) mode. The answer is yes unless the
    /// dialog was shown and not confirmed, so an unshown dialog lets the switch go ahead.
    /// </summary>
    public partial class ConfirmDialog : Window
    {
        private Vegas m_vegas;
        private bool m_result = true;

        public ConfirmDialog(Vegas vegas)
        {
            m_vegas = vegas;
            InitializeComponent();
            SetupStrings();
        }

        public bool GetResult()
        {
            return m_result;
        }

        private void SetupStrings()
        {
            Title = LRZ("ConfirmDialogTitle");
            m_message.Text = LRZ("ConfirmDialogMessage");
            m_dontShowAgain.Content = LRZ("ConfirmDialogDontShowAgain");
            m_okButton.Content = LRZ("ConfirmDialogOK");
            m_cancelButton.Content = LRZ("ConfirmDialogCancel");
        }

        private void ConfirmDialog_Loaded(object sender, RoutedEventArgs e)
        {
            // Shown: only the OK button confirms from here on.
            m_result = false;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            m_result = true;
            if (m_dontShowAgain.IsChecked == true)
            {
                m_vegas.SetPreference(TPreferenceBOOLType.TimelineBlocker_ShowPowerUserModeDialog, false);
            }
            Close();
        }

        public static String LRZ(String id)
        {
            return Vegas.LRZ(String.Format("GuidedVideoCreator.{0}", id));
        }
    }
}
