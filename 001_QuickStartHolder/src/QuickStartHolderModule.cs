/*
 * Registers a Vegas custom command that opens a dockable Quick Start pane hosting a WPF user
 * control. Vegas calls InitializeModule first to hand over the application object, then
 * GetCustomCommands to collect the command and wire its handlers. Invoking the command brings an
 * existing pane forward or creates a new QuickStartHolderView, whose constructor embeds the
 * control and switches it to condensed mode when the pane gets short.
 */
using System;
using ScriptPortal.Vegas;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ScriptPortal.Vegas.QuickStartLibrary;


namespace QuickStartHolder
{
    // A module (plug-in) that exposes a custom command.
    public class QuickStartHolderModule : ICustomCommandModule
    {
        protected Vegas myVegas;
        public void InitializeModule(Vegas vegas)
        {
            myVegas = vegas;
        }

        private CustomCommand myViewCommand = new CustomCommand(CommandCategory.CommandCategoryMisc, "QuickStartPaneCommand");

        public ICollection GetCustomCommands()
        {
            myViewCommand.DisplayName = "QuickStartPane";
            // Add command event handlers.
            myViewCommand.Invoked += HandleInvoked;
            myViewCommand.MenuPopup += HandleMenuPopup;
            // The command is kept off toolbars, menus and keybindings.
            myViewCommand.CanAddToToolbar = false;
            myViewCommand.CanAddToMenu = false;
            myViewCommand.CanAddToKeybindings = false;
            // Return the list.
            return new CustomCommand[] { myViewCommand };
        }

        // Handles the QuickStartPane custom command's InvokedEvent.
        private void HandleInvoked(Object sender, EventArgs args)
        {
            // ActivateDockView returns false when no pane with this name is open, so a second pane
            // is only created when none exists.
            if(!myVegas.ActivateDockView("QuickStartPane"))
            {
                QuickStartHolderView view = new QuickStartHolderView();
                // Display the User window and not the script GUI.
                myVegas.LoadDockView(view);
            }
        }

        // Handles the QuickStartPane custom command's MenuPopupEvent.
        private void HandleMenuPopup(Object sender, EventArgs args)
        {
            // Shows the command as checked while the pane is open.
            myViewCommand.Checked = myVegas.FindDockView("QuickStartPane");
        }
    }

    public class QuickStartHolderView : DockableControl
    {
        /// <summary>
        /// Unscaled pane height in pixels below which the control is condensed.
        /// </summary>
        const int MIN_QUICKSTART_FULL_SIZE = 510;

        private UserControl1 m_userControl;
        /// <summary>
        /// The DockWindowID for the Quickstart Pane
        /// </summary>
        protected const uint IDW_Quickstart = 27;
        // Required designer variable.
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Integration.ElementHost elementHost1;

        public QuickStartHolderView()
            : base(LRZ("QuickstartTitle"))
        {
            DefaultFloatingSize = new Size(myVegas.UIScale(300), myVegas.UIScale(500));
            InitializeComponent();

            // The WPF control takes the Vegas object and is initialized explicitly before being
            // placed in the ElementHost that fills the pane.
            m_userControl = new UserControl1(myVegas);
            m_userControl.InitializeComponent();
            elementHost1.Child = m_userControl;

            // establish control event handling
            this.SizeChanged += OnSizeChanged;
        }

        public static string LRZ(string id)
        {
            // Prefixes the id, so "QuickstartTitle" looks up "QuickStart.QuickstartTitle".
            return Vegas.LRZ(string.Format("QuickStart.{0}", id));
        }

        private void OnSizeChanged(object sender, EventArgs e)
        {
            // The threshold is scaled like the pane itself; if UIScale(510) returns 765, a
            // 700-pixel-high pane is condensed and an 800-pixel one is not.
            m_userControl.SetCondensedMode(
                        Size.Height < myVegas.UIScale(MIN_QUICKSTART_FULL_SIZE));
        }


        /// <summary>
        /// The pane always reports window id 27, and any attempt to set it throws.
        /// </summary>
        public override uint DockWindowID
        {
            get
            {
                return IDW_Quickstart;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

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
            // QuickStartHolderView
            // 
            this.AutoSize = true;
            this.Controls.Add(this.elementHost1);
            this.Name = "QuickStartHolderView";
            this.Text = "QuickStartHolderView";
            this.Size = new System.Drawing.Size(300, 300);
            this.ResumeLayout(false);
            
        }
        #endregion
    }
}
