using System;
using System.Windows;
using System.Windows.Controls;

namespace ScriptPortal.Vegas.QuickStartLibrary
{
    /// <summary>
    /// Content of the Quick Start pane. In condensed mode the description is hidden and the
    /// margins shrink, so the steps still fit a short pane.
    /// </summary>
    public partial class UserControl1 : UserControl
    {
        private Vegas m_vegas;

        public UserControl1(Vegas vegas)
        {
            m_vegas = vegas;
            InitializeComponent();
            m_title.Text = LRZ("Title");
            m_description.Text = LRZ("Description");
            m_steps.Text = LRZ("Steps");
        }

        public void SetCondensedMode(bool condensed)
        {
            m_description.Visibility = condensed ? Visibility.Collapsed : Visibility.Visible;
            m_panel.Margin = new Thickness(condensed ? 4 : 12);
            m_title.FontSize = condensed ? 14 : 18;
        }

        public static string LRZ(string id)
        {
            return Vegas.LRZ(String.Format("QuickStart.{0}", id));
        }
    }
}
