using System;
using ScriptPortal.Vegas;

namespace MotionTrackWindow {

    /// The actual plug-in needs to reside in something
    /// that derives from ICustomCommandModule.  This class
    /// installs four custom commands and loads the MotionTrackingView
    /// if instructed to do so.
    public class MotionTrackingHolder : ICustomCommandModule {
        /// <summary>
        /// Set only in InitializeModule; every handler below dereferences it, so commands must not
        /// run before the module is initialized.
        /// </summary>
        internal Vegas myVegas;
        internal MotionTrackingView mtv;
        /// <summary>
        /// Holds only the most recent copy operation; each shape or mask command replaces it with a
        /// new instance.
        /// </summary>
        internal CopyShapeToBzMask copyShapeToBzMask;

        public void InitializeModule(Vegas vegas) {
            // We only need to keep a reference to our Vegas object.
            myVegas = vegas;
        }

        // Dispose the dock view when the holder is garbage collected.
        ~MotionTrackingHolder() {
            // A finalizer runs on the finalizer thread, so this Dispose call reaches the dock view
            // off the UI thread.
            if (mtv != null) {
                mtv.Dispose();
            }
        }

        /// The only Vegas method we care about.
        public System.Collections.ICollection GetCustomCommands() {
            // Create the command that opens our dockable control window.
            mOpenMotionTrackerGuiCommand.DisplayName = "MotionTrackGui";
            // The handlers are attached with +=, so calling GetCustomCommands more than once
            // subscribes them again and each invocation then runs repeatedly.
            mOpenMotionTrackerGuiCommand.Invoked += HandleInvoked;
            mOpenMotionTrackerGuiCommand.MenuPopup += HandleMenuPopup;
            mOpenMotionTrackerGuiCommand.CanAddToMenu = false;

            // Copy Shape to BzMask
            mCopyShapeToBzMask.Invoked += ShapeCopyHandleInvoked;
            // The copy commands are hidden from toolbar, menu and keybindings, so they can only be
            // invoked by name.
            mCopyShapeToBzMask.CanAddToToolbar = false;
            mCopyShapeToBzMask.CanAddToMenu = false;
            mCopyShapeToBzMask.CanAddToKeybindings = false;

            mCopyMochaTrackingToTracker.Invoked += MochaCopyHandleInvoked;
            mCopyMochaTrackingToTracker.CanAddToToolbar = false;
            mCopyMochaTrackingToTracker.CanAddToMenu = false;
            mCopyMochaTrackingToTracker.CanAddToKeybindings = false;

            // Mocha Mask
            mCopyMochaMaskToBzMask.Invoked += MochaMaskCopyHandleInvoked;
            mCopyMochaMaskToBzMask.CanAddToToolbar = false;
            mCopyMochaMaskToBzMask.CanAddToMenu = false;
            mCopyMochaMaskToBzMask.CanAddToKeybindings = false;

            // The order here is the order the host receives the commands; the GUI command comes
            // first.
            return new CustomCommand[] { mOpenMotionTrackerGuiCommand, mCopyShapeToBzMask, mCopyMochaTrackingToTracker, mCopyMochaMaskToBzMask };
        }

        /// This is the special event handler for the menu popup
        /// that we are using to cause the display of the associated checkbox.
        private void HandleMenuPopup(Object sender, System.EventArgs args) {
            mOpenMotionTrackerGuiCommand.Checked = myVegas.FindDockView("MotionTrackGui");
        }

        /// This special event handler responds when the user invokes
        /// our plug-in.  It activates the dock view or loads a new one.
        private void HandleInvoked(Object sender, System.EventArgs args) {
            // The string must match the GUI command's DisplayName; otherwise activation fails and
            // a second view is loaded every time.
            if (myVegas.ActivateDockView("MotionTrackGui") == false) {
                mtv = new MotionTrackingView();
                myVegas.LoadDockView(mtv);
            }
        }

        private CustomCommand mOpenMotionTrackerGuiCommand = new CustomCommand(CommandCategory.Tools, "MotionTrackGuiCommand");

        // CopyShapeToBzMask
        private CustomCommand mCopyShapeToBzMask = new CustomCommand(CommandCategory.Plugins, "CopyShapeToBzMask");
        private void ShapeCopyHandleInvoked(Object sender, System.EventArgs args) {
            try { 
                string fxId = Utilities.smartMaskFxId;
                string paramName = "AnchorList";
                // The constructor does the copying itself; any failure is only logged, never shown
                // to the user.
                copyShapeToBzMask = new CopyShapeToBzMask(myVegas, fxId, paramName, true);
            }
            catch (Exception ex) {
                myVegas.LogEvent("CopyShapeToBzMask Init Failed: " + ex.Message);
            }
        }

        private CustomCommand mCopyMochaTrackingToTracker = new CustomCommand(CommandCategory.Plugins, "mocha_applyTrackingData");
        private void MochaCopyHandleInvoked(Object sender, System.EventArgs args) {
            try {
                // This command works standalone and also loads MotionTrack if the Ui was not loaded already
                if (myVegas.ActivateDockView("MotionTrackGui") == false) {
                    mtv = new MotionTrackingView();
                    myVegas.LoadDockView(mtv);
                    // The attach menu opens only when a new view was created; if the view already
                    // existed it is just activated.
                    mtv.openMenu();
                }
            }
            catch (Exception ex) {
                myVegas.LogEvent("MochaCopyHandleInvoked Init Failed: " + ex.Message);
            }

        }

        // MochaMaskToShape
        private CustomCommand mCopyMochaMaskToBzMask = new CustomCommand(CommandCategory.Plugins, "mocha_applyBezierMasks"); 
        private void MochaMaskCopyHandleInvoked(Object sender, System.EventArgs args) {
            try {
                string fxId = Utilities.mochaFxId;
                string paramName = "vegas_masks";
                // Same copy path as the shape command, but reading the mocha effect's
                // "vegas_masks" parameter instead of "AnchorList".
                copyShapeToBzMask = new CopyShapeToBzMask(myVegas, fxId, paramName, true);
            }
            catch (Exception ex) {
                myVegas.LogEvent("MochaMaskCopyHandleInvoked Init Failed: " + ex.Message);
            }
        }
    }
}
