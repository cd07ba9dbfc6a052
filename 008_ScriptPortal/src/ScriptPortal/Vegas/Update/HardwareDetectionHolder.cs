/*
 * Registers one Tools command that opens the hardware-detection dock view. When the command is
 * invoked, it may first ask for confirmation, then either brings an existing view forward or
 * creates and loads a new one. When the menu opens, the command's check mark follows whether that
 * view exists. InitializeModule must run first, since every handler uses the host object it
 * stores.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Collections;
using System.Windows.Forms;
using ScriptPortal.Vegas;
using ScriptPortal.Vegas.VegasUtilities;

namespace ScriptPortal.Vegas.Update
{
	public class HardwareDetectionHolder : ICustomCommandModule
    {
        #region .CTR + UI controls
        // ----------------------------------------------------------

        internal Vegas myVegas;
        /// <summary>
        /// Set only when the command creates a view; the finalizer disposes it if it is present.
        /// </summary>
        internal HardwareDetectionView hardwareDetectionView;

        /// <summary>
        /// Stores the host object that every handler below uses, so this must run before the
        /// command is invoked or its menu opens.
        /// </summary>
        public void InitializeModule(Vegas vegas)
        {
            myVegas = vegas;
        }

        ~HardwareDetectionHolder()
        {
            // Ensure all windows are UI controls forced to close here
            if( hardwareDetectionView != null )
                hardwareDetectionView.Dispose();
        }
        #endregion

        #region Custom Commands
        // ----------------------------------------------------------

        private CustomCommand mOpenHardwareDetectionGuiCommand = new CustomCommand(CommandCategory.Tools, "HardwareDetectionGuiCommand");

        public System.Collections.ICollection GetCustomCommands()
        {
            // Wires the click and menu-popup handlers to the one command and keeps it out of
            // menus; the returned array holds just that command.
            mOpenHardwareDetectionGuiCommand.DisplayName = "HardwareDetectionGui";
            mOpenHardwareDetectionGuiCommand.Invoked += new EventHandler(HandleInvoked);
            mOpenHardwareDetectionGuiCommand.MenuPopup += new EventHandler(HandleMenuPopup);
            mOpenHardwareDetectionGuiCommand.CanAddToMenu = false;

            return new CustomCommand[] { mOpenHardwareDetectionGuiCommand };
        }

		public bool BringUpConfirmationDialog(Vegas vegas)
		{
			try
			{
				bool bShouldReallyDoit = false;
				// The dialog appears only when the refresh-cache preference is on and the
				// confirmation preference is off; any other combination falls through to return
				// true with no prompt.
				bool bOptimizeGpuRefreshCache = myVegas.GetPreference(TPreferenceBOOLType.OptimizeGpuSearchForRefreshCache);
				bool bOptimizeGpuRefreshConfirmation = !(vegas.GetPreference(TPreferenceBOOLType.OptimizeGpuSearchForRefreshConfirmation));
				bShouldReallyDoit = (bOptimizeGpuRefreshCache && bOptimizeGpuRefreshConfirmation);
				if (bShouldReallyDoit)
				{
					InformationDialog hardwareDetectionConfirmationDlg = new InformationDialog(vegas, false, true,
						true, false, true, "", "", false);
					hardwareDetectionConfirmationDlg.m_dlgArgs.Title = Vegas.LRZ("HardwareDetection.ConfirmationTitle");
					hardwareDetectionConfirmationDlg.m_dlgArgs.Description = Vegas.LRZ("HardwareDetection.ConfirmationMsg");
		
					hardwareDetectionConfirmationDlg.SetupDialogStrings();

					hardwareDetectionConfirmationDlg.ShowDialog();

					if( !hardwareDetectionConfirmationDlg.m_dlgArgs.WasCancelled )
					{
						// The don't-ask-again choice is saved only on confirm, so once it is
						// stored as true, later calls skip the dialog.
						vegas.SetPreference(TPreferenceBOOLType.OptimizeGpuSearchForRefreshConfirmation, hardwareDetectionConfirmationDlg.m_dlgArgs.DontAskAgain);								
					}
					return !hardwareDetectionConfirmationDlg.m_dlgArgs.WasCancelled;
				}
				return true;	// Default return if GPU not selected for refresh cache and no need for confirmation.
			}
			catch (Exception ex)
			{
				vegas.LogEvent("HardwareDetectionConfirmationDlg Failed: " + ex.Message);
			} 
			// Reached only after an exception, which has been logged, so the caller stops and does
			// not open the view.
			return false; // Fail.
		}

        // ----------------------------------------------------------
        private void HandleInvoked(Object sender, EventArgs args)
        {
			//Display message popup first
			if (!BringUpConfirmationDialog(myVegas))
			{
				return;
			}
            // An existing view is brought forward; only when that activation fails is a new view
            // built and loaded.
            if (!myVegas.ActivateDockView("HardwareDetectionGui"))
            {
                // fails to open if multiple intances, so unique names required
                try
                {
                    hardwareDetectionView = new HardwareDetectionView();
                    myVegas.LoadDockView(hardwareDetectionView);
                }
                catch (Exception e)
                {
                    myVegas.LogEvent("HardwareDetectionView Init Failed: " + e.ToString());
                }
            }
        }

        // ----------------------------------------------------------
        private void HandleMenuPopup(Object sender, EventArgs args)
        {
            // Ticks the menu entry while a dock view with this name exists.
            mOpenHardwareDetectionGuiCommand.Checked = myVegas.FindDockView("HardwareDetectionGui");
        }

        // ----------------------------------------------------------
        #endregion

    }		// Holder class

}		// Namespace
