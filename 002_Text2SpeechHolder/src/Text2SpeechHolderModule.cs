/*
 * Adds a Text-to-Speech dock view to the host editor through two Project-category custom commands:
 * one opens or activates the view, and the other refreshes it with the user's current hub login
 * state. InitializeModule stores the Vegas instance, listens for AppInitialized and creates an
 * asset manager once. When that manager raises a change, the browser is hidden if the "VEGAS Hub"
 * dock view is open; otherwise the hub authentication provider is set and the view is refreshed.
 * The text2SpeechView field is shared state: HandleInvoked creates it, and the update command and
 * the change handler use it afterwards.
 */
using Magix.Hub.Sdk.SdkInterface;
using ScriptPortal.Vegas;
using ScriptPortal.Vegas.Browser;
using ScriptPortal.Vegas.VegasUtilities;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;

namespace Text2SpeechHolder
{
public class Text2SpeechHolderModule : ICustomCommandModule
{
    internal Vegas myVegas;
    internal String hubDBName = "VegasDMAM";
    /// <summary>
    /// Roaming application-data folder; this and hubDBName are read only when the asset manager is
    /// constructed.
    /// </summary>
    internal String hubDBPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"VEGAS\HubDB");
    internal Text2SpeechHolderView text2SpeechView;
    /// <summary>
    /// Starts false and is set only when the host raises AppInitialized.
    /// </summary>
    internal Boolean isVegasAppInitialized = false;
    private MxAssetManager assetManager = null;

    private CustomCommand myViewCommand = new CustomCommand(CommandCategory.Project, "Text2SpeechPaneCommand");
    private CustomCommand myUpdateCommand = new CustomCommand(CommandCategory.Project, "Text2SpeechPaneUpdate");

    public void InitializeModule(Vegas vegas)
    {
        myVegas = vegas;
        myVegas.AppInitialized += new System.EventHandler(Handle_VegasAppInitialized);
        SetupAssetManagerIfNeeded();
    }

    private void Handle_VegasAppInitialized(object sender, System.EventArgs e)
    {
        isVegasAppInitialized = true;
    }

    ~Text2SpeechHolderModule()
    {
        if (text2SpeechView != null)
        {
            text2SpeechView.Dispose();
            text2SpeechView = null;
        }
    }

    public System.Collections.ICollection GetCustomCommands()
    {
        myViewCommand.DisplayName = Vegas.LRZ("Text2Speech.Text2SpeechTitle");
        myViewCommand.Invoked += new System.EventHandler(HandleInvoked);
        myViewCommand.MenuPopup += new System.EventHandler(HandleMenuPopup);
        // With all three flags off, the command is kept out of menus, toolbars and keybindings.
        myViewCommand.CanAddToMenu = false;
        myViewCommand.CanAddToToolbar = false;
        myViewCommand.CanAddToKeybindings = false;

        // Unlike the view command, this display name is the raw key and is not passed through LRZ.
        myUpdateCommand.DisplayName = "Text2Speech.UpdateCmd";
        myUpdateCommand.Invoked += new System.EventHandler(HandleUpdateInvoked);
        myUpdateCommand.MenuPopup += new System.EventHandler(HandleUpdateMenuPopup);
        myUpdateCommand.CanAddToMenu = false;
        myUpdateCommand.CanAddToToolbar = false;
        myUpdateCommand.CanAddToKeybindings = false;

        return new CustomCommand[] { myViewCommand, myUpdateCommand };
    }

    private void ShowLowProductTierMessage()
    {
        InformationDialog infoDlg = new InformationDialog(this.myVegas, false/*isPreference*/, false/*showHideCheckbox*/, false/*hideMessage*/, false/*showOpenBrowser*/, false/*isPropertyDlg*/, "", "", false);
        infoDlg.m_dlgArgs.Title = Vegas.LRZ("Text2Speech.Message.Note.Title");
        infoDlg.m_dlgArgs.Description = Vegas.LRZ("Text2Speech.Message.Requires365License.Description");
        infoDlg.SetupDialogStrings();
        infoDlg.ShowDialog();
    }

    private void SetupAssetManagerIfNeeded()
    {
        // The guard creates the manager and subscribes its handler only once, even if this method
        // is called again.
        if (assetManager is null)
        {
            assetManager = new MxAssetManager(hubDBName, hubDBPath, false);
            assetManager.ChangeEvent += () =>
            {
                // Any exception from the dock-view lookup, auth setup or refresh is discarded so
                // it never reaches the asset manager.
                try
                {
                    bool isShowingHub = myVegas.FindDockView("VEGAS Hub");
                    if (isShowingHub)
                    {
                        text2SpeechView.SetBrowserVisibility(false);
                        return;
                    }

                    // The provider is set before IsLoggedIn so the login query uses it.
                    var mxOIDCAuthProvider = HubAuthProvider.GetMxAuthProvider();
                    MxHubUser.Instance.SetAuthenticationProvider(mxOIDCAuthProvider);
                    bool isLoggedIn = IsLoggedIn();

                    if (text2SpeechView != null && !text2SpeechView.IsDisposed)
                    {
                        text2SpeechView.RefreshContent(isLoggedIn);
                    }
                }
                catch (Exception)
                {
                }
            };
        }
    }

    private bool IsLoggedIn()
    {
        MxHubUser mxHubUser = MxHubUser.Instance;
        return mxHubUser.IsLoggedIn();
    }

    #region View
    private void HandleInvoked(Object sender, EventArgs args)
    {
        // A false result means no Text-to-Speech view is open yet, so only then is a new one built
        // or the trial message shown.
        if (myVegas.ActivateDockView("Text-to-Speech") == false)
        {
            if (myVegas.IsTrialMode == true)
            {
                // Text-to-Speech is not available in the trial version
                ShowLowProductTierMessage();
                return;
            }
            try
            {
                // This replaces any earlier view reference, and the update command and change
                // handler use the new one.
                this.text2SpeechView = new Text2SpeechHolderView(myVegas.IsLoadingDockview());
                myVegas.LoadDockView(text2SpeechView);
                this.text2SpeechView.Show();
            }
            catch
            {
                // Creation or load failures are only logged to an attached debugger; the user sees
                // nothing.
                System.Diagnostics.Debugger.Log(0, "", "Caught exception");
            }
        }
    }

    private void HandleMenuPopup(Object sender, EventArgs args)
    {
        // The check mark reflects whether the Text-to-Speech dock view currently exists.
        myViewCommand.Checked = myVegas.FindDockView("Text-to-Speech");
    }

    private void HandleUpdateInvoked(Object sender, EventArgs args)
    {
        // Does nothing until HandleInvoked has created a view.
        if (this.text2SpeechView != null)
        {
            try
            {
                var isLoggedIn = IsLoggedIn();
                // When the user is not logged in, the view waits 500 ms on its dispatcher before
                // refreshing the browser.
                this.text2SpeechView.RefreshContent(isLoggedIn);
            }
            catch
            {
                System.Diagnostics.Debugger.Log(0, "", "Caught exception");
            }
        }
    }

    /// <summary>
    /// Subscribed in GetCustomCommands but leaves the update command's state untouched.
    /// </summary>
    private void HandleUpdateMenuPopup(Object sender, EventArgs args)
    {
    }
    #endregion
}
}
