// Stand-in for the host's shared message dialog (ScriptPortal.Vegas.VegasUtilities.InformationDialog):
// a WinForms dialog with a title, a description, an optional "don't ask again" checkbox and an optional
// Cancel button. Where the host stand-in's AnswerDialogs is set, it answers instead of a user.
using System.Drawing;
using System.Windows.Forms;

namespace ScriptPortal.Vegas.VegasUtilities
{
    public class InformationDialogArgs
    {
        public string Title = "";
        public string Description = "";
        public bool WasCancelled;
        public bool DontAskAgain;
    }

    public class InformationDialog : Form
    {
        public InformationDialogArgs m_dlgArgs = new InformationDialogArgs();
        readonly Vegas m_vegas;
        readonly Label m_description = new Label { Dock = DockStyle.Fill, Padding = new Padding(12) };
        readonly CheckBox m_dontAskAgain = new CheckBox { Dock = DockStyle.Bottom, Padding = new Padding(12, 0, 0, 0) };
        readonly FlowLayoutPanel m_buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
        readonly Button m_ok = new Button { DialogResult = DialogResult.OK };
        readonly Button m_cancel = new Button { DialogResult = DialogResult.Cancel };

        // A property dialog asks (OK and Cancel); the others only inform (OK).
        public InformationDialog(Vegas vegas, bool isPreference, bool showHideCheckbox, bool hideMessage, bool showOpenBrowser,
            bool isPropertyDlg, string browserUrl, string browserLabel, bool dontAskAgain)
        {
            m_vegas = vegas;
            m_dlgArgs.DontAskAgain = dontAskAgain;
            m_dontAskAgain.Visible = showHideCheckbox;
            m_cancel.Visible = isPropertyDlg;
            m_buttons.Controls.AddRange(new Control[] { m_cancel, m_ok });
            Controls.AddRange(new Control[] { m_description, m_dontAskAgain, m_buttons });
            AcceptButton = m_ok;
            CancelButton = m_cancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(vegas.UIScale(420), vegas.UIScale(180));
        }

        public void SetupDialogStrings()
        {
            Text = m_dlgArgs.Title;
            m_description.Text = m_dlgArgs.Description;
            m_dontAskAgain.Text = Vegas.LRZ("InformationDialog.DontAskAgain");
            m_dontAskAgain.Checked = m_dlgArgs.DontAskAgain;
            m_ok.Text = Vegas.LRZ("InformationDialog.OK");
            m_cancel.Text = Vegas.LRZ("InformationDialog.Cancel");
        }

        public new DialogResult ShowDialog()
        {
            if (m_vegas.AnswerDialogs != null)
            {
                m_vegas.AnswerDialogs(m_dlgArgs);
                return m_dlgArgs.WasCancelled ? DialogResult.Cancel : DialogResult.OK;
            }
            DialogResult result = base.ShowDialog();
            m_dlgArgs.WasCancelled = result != DialogResult.OK;
            m_dlgArgs.DontAskAgain = m_dontAskAgain.Checked;
            return result;
        }
    }
}
