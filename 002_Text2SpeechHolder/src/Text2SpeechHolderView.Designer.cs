using System.ComponentModel;
using System.Windows.Forms;
using ScriptPortal.Vegas;

#if VEGAS170
using DockableControl = ScriptPortal.Vegas.DockableControl;
#endif

namespace Text2SpeechHolder
{
    public partial class Text2SpeechHolderView
    {
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.SuspendLayout();
            // 
            // elementHost1
            // 
            this.elementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHost1.Location = new System.Drawing.Point(0, 0);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.TabIndex = 0;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = null;
            // 
            // Text2SpeechHolderView
            // 
            this.AutoSize = true;
            this.Controls.Add(this.elementHost1);
            this.Name = "Text2SpeechHolderView";
            this.Text = "Text2SpeechHolderView";
            this.Size = new System.Drawing.Size(300, 300);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Integration.ElementHost elementHost1;
    }
}
