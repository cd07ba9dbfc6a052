using System;
using System.ComponentModel;
using System.Windows.Forms.Integration;
using ScriptPortal.MediaSoftware.Skins;
using ScriptPortal.Vegas;

namespace ScriptPortal.Vegas.Update
{
    /// <summary>
    /// Dock host for the WPF panel, wrapped in an ElementHost so the Windows Forms docking system
    /// can show it.
    /// </summary>
    public class HardwareDetectionView : DockableControl
    {
        private ElementHost elementHost1;
        private HardwareDetectionUpdate mUserControl;

        protected const uint IDW_HardwareDetectionGui = 41;

        private System.ComponentModel.IContainer components;

        // ---------------------------------------------------------
        public HardwareDetectionView() : base(Vegas.LRZ("HardwareDetectionGui.Title"))
        {
            // user control code
            try
            {
                mUserControl = new HardwareDetectionUpdate(myVegas);
                mUserControl.InitializeComponent();
            }
            catch (Exception ex)
            {
                // Prevent user control exceptions from aborting whole app
                myVegas.LogEvent("HardwareDetection Init Failed: " + ex.Message);
                // Returning here leaves the view without its host control or floating size, so the
                // dock view is created but empty.
                return;
            }

            // Register floating window preferred size
            DefaultFloatingSize = new System.Drawing.Size(myVegas.UIScale(800), myVegas.UIScale(400));

            // gather UI widgets
            elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            // SuspendLayout batches the property changes below; ResumeLayout(false) ends the batch
            // without forcing an immediate layout pass.
            this.SuspendLayout();

            // place user control in container
            elementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
            elementHost1.Location = new System.Drawing.Point(0, 0);
            elementHost1.Name = "elementHost1";      
            elementHost1.TabIndex = 0;
            // The child takes its colors from DynamicResource keys that its own constructor
            // publishes.
            elementHost1.Child = mUserControl;

            this.AutoSize = true;
            this.Controls.Add(elementHost1);
            this.Name = "HardwareDetectionView";
            this.Width = 800;
            this.Height = 400;

            this.ResumeLayout(false);
        }

        // ---------------------------------------------------------
        // Define the window ID for the Vegas docking system
        //   MUST re-define an IDW_ id in the upper 16-bits!
        //   Do not use previously defined ID values
        // ---------------------------------------------------------
        public override uint DockWindowID
        {
            get
            {
                return (IDW_HardwareDetectionGui << 16);   // overlap with other docked windows IDs, so explicit offset
            }
            // The setter refuses writes, so the docking system always sees the same ID for this
            // window.
            set
            {
                throw new NotSupportedException();
            }
        }

        // ---------------------------------------------------------
        // container elements desstroyed when closed
        // ---------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            // user control code
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // ---------------------------------------------------------
        // respond to being shown & hidden
        // ---------------------------------------------------------
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
        }
    }
}
