using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using ScriptPortal.Vegas;

namespace MotionTrackWindow {

    /// <summary>
    /// This is our dockable plug-in window.
    /// </summary>
    public class MotionTrackingView : DockableControl {

        /// ID of Window as registered in Vegas
        protected const uint IDWMotionTrackGui = 31;

        private ElementHost elementHost1;
        private MainWindow mUserControl;

        /// Required designer variable.
        private System.ComponentModel.IContainer components = null;

        /// Creates the hosted user control and sets up the layout
        /// and other defaults.
        private bool setup() {
            try {
                // Creating Elementhost and new User Control 
                mUserControl = new MainWindow(this.myVegas);
                mUserControl.InitializeComponent();

                // Add Settings for Plugin Window Resizing / Handling
                this.DefaultFloatingSize = new Size(this.myVegas.UIScale(280), this.myVegas.UIScale(360));

                this.elementHost1 = new ElementHost();
                // Layout is suspended while the host is configured and resumed without forcing a
                // layout pass.
                this.SuspendLayout();

                // elementHost1
                this.elementHost1.Dock = DockStyle.Fill;
                this.elementHost1.Location = new Point(0, 0);
                this.elementHost1.Name = "elementHost1";
                this.elementHost1.TabIndex = 0;
                this.elementHost1.Child = mUserControl;
                this.AutoSize = true;
                this.Controls.Add(this.elementHost1);
                this.Name = "MotionTrackingView";
                this.ResumeLayout(false);
            }
            catch (Exception ex) {
                this.myVegas.LogEvent("MotionTrack MainWindow Init Failed: " + ex.Message);
                // On failure mUserControl may be null or half-built; openMenu would then throw.
                return false;
            }
            
            return true;
        }

        public MotionTrackingView() : base(Vegas.LRZ("MotionTrackGui.Title")){
            // The result is ignored, so a failed setup still yields an empty dock window.
            setup();
        }

        public void openMenu() {
            mUserControl.openAttachMenu();
        }

        /// A dockable control should override the DockWindowID
        /// property and return its own ID here.  The ID determines
        /// where the window is initially docked.
        public override uint DockWindowID {
            // The ID is fixed; assigning it always throws.
            set { throw new System.NotSupportedException(); }
            get { return IDWMotionTrackGui; }
        }

        /// Clean up any resources being used.
        protected override void Dispose(bool disposing) {
            if (mUserControl != null) {
                // The WPF control is closed even when disposing is false, that is, from a
                // finalizer.
                mUserControl.Close();
            }

            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }

}
