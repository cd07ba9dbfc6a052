using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using Newtonsoft.Json;
using Microsoft.Web.WebView2.Core;
using Magix.Hub.Sdk.SdkInterface;
using ScriptPortal.Vegas.VegasUtilities;
using ScriptPortal.Vegas.Browser;
using Svfx = ScriptPortal.MediaSoftware.Skins;
using WinForms = System.Windows.Forms;

namespace ScriptPortal.Vegas.Text2Speech {
    public partial class Text2Speech : UserControl {
        /// <summary>
        /// Values 0-3 serve the auto-login path in RefreshBrowser, 101-103 the logout-first chain
        /// in NavigationCompleted; stored as int in _logInOutSequence.
        /// </summary>
        private enum eLogInOutSequenceType {
            Idle = 0,
            DoLoggingOut = 1,
            DoLogginOnHubURI = 2,
            DoWaitForAutoLoginURI = 3,
            IniLoginLgout = 101,
            DoLoggedOutBlank = 102,
            DoLoggingInHub = 103
        }

        [DllImport("wininet.dll")]
        private extern static bool InternetGetConnectedState(out int Description, int ReservedValue);
        private static Uri _ttsURI;
        private Vegas _vegas;
        private String _dstFilename = "";
        private String _srcText = "";
        private int _errorCode;
        private bool _fMediaPoolOnly = true;
        private bool _isInitialLoad;
        private int _logInOutSequence;
        private readonly Uri _hubLogoutURI = new Uri("https://www.vegashub.io/logout");

        private String _namefragment = "";
        private String _fmtExtension = "";
        /// <summary>
        /// Key for the source text in custom data; text stored under another key is not found by
        /// GetEventMetadataText.
        /// </summary>
        private Guid _dataID = new Guid("1D2E69FD-A951-4FF5-A425-233ACC279DBB");

        private bool _isLoadingAsDockedView;
        private HubLoginDialog _hubLoginDialog;
        private const UInt32 ID_TOOLS_VEGASHUB_LOGIN = 32675;
        private bool isDownloadInProgress;
        private int _retryCount;

        public Text2Speech(Vegas vegas, bool isLoadingDocview) {
            _vegas = vegas;
            _isLoadingAsDockedView = isLoadingDocview;

            InitializeComponent();

            DateTime now = DateTime.Now;
            // Year followed by two-digit month and day, eight digits; fixed at construction, so a
            // panel open past midnight keeps the earlier date in clip names.
            _namefragment = String.Format("{0}{1:0#}{2:0#}", now.Year, now.Month, now.Day);
        }

        private void Text2Speech_OnUnloaded(object sender, RoutedEventArgs e) {

        }

        private void Text2Speech_OnLoaded(object sender, RoutedEventArgs e) {
            // Set background color to match VEGAS theme
            Background = new SolidColorBrush(Color.FromArgb(Svfx.Skins.Colors.WindowBackground.A, Svfx.Skins.Colors.WindowBackground.R, Svfx.Skins.Colors.WindowBackground.G, Svfx.Skins.Colors.WindowBackground.B));
            WebBrowser.DefaultBackgroundColor = Svfx.Skins.Colors.WindowBackground;

            // Show welcome message before WebView2 becomes visible
            WelcomeMessage.TextWrapping = TextWrapping.Wrap;
            WelcomeMessage.Text = ". . .";
            WelcomeMessage.Visibility = Visibility.Visible;
            this.UpdateLayout();

            try {
                // StartupWebView2 is async void, so failures after its first await never reach
                // this catch; it has its own.
                StartupWebView2();

            } catch (Exception ex) {
                WelcomeMessage.Text = "Load error, exception:\r\n" + ex.Message;
            }
        }

        public void Close() {
            // Dispose browser
            if (WebBrowser != null) {
                WebBrowser.Dispose();
            }
        }

        /// <summary>
        /// Handlers are attached before EnsureCoreWebView2Async so the completion event cannot be
        /// missed.
        /// </summary>
        private async void StartupWebView2() {
            WebBrowser.CoreWebView2InitializationCompleted += CoreWebView2InitializationCompleted;
            WebBrowser.NavigationCompleted += WebBrowser_NavigationCompleted;
            WebBrowser.SourceChanged += WebBrowser_SourceChanged;
            
            try {
                // Browser profile lives under the application data path, separate from other
                // WebView2 hosts.
                String userdatapath = System.IO.Path.Combine(_vegas.GetApplicationDataPath(Environment.SpecialFolder.LocalApplicationData), @"WebView2");
                var env = await CoreWebView2Environment.CreateAsync(null, userdatapath);
                await WebBrowser.EnsureCoreWebView2Async(env);

            } catch (Exception ex) {
                // Show detailed error message
                String errMsg = "WebView2, error during init: " + ex.ToString();
                ShowStyledMessageBox(errMsg, "Exception");
                _vegas.LogEvent("TTS, " + errMsg);
            }
        }

        private void WebBrowser_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e) {
            if (e.IsSuccess) { // NavigationCompletedSuccess
                // The error code is posted before _errorCode is reset below, so this check comes
                // first.
                if (WebBrowser.Source.ToString().ToLower().Contains("hubdisconnected.html")) {
                    // Error page was successfully loaded
                    if (_errorCode != 0) {
                        // Error detail field exists, insert information in it
                        string errorText = string.Format(" (Error code: {0})", _errorCode);
                        WebBrowser.CoreWebView2.PostWebMessageAsString(errorText);
                    }
                }

                // Page was loaded successfully
                _errorCode = 0;

                // Logout-first chain: the logout page's completion marks DoLoggedOutBlank, the
                // next completion on a vegashub.io page starts the TTS navigation as
                // DoLoggingInHub, and that completion shows the browser and returns to Idle.
                if(_logInOutSequence == (int)eLogInOutSequenceType.IniLoginLgout) {
                    _logInOutSequence = (int)eLogInOutSequenceType.DoLoggedOutBlank;
                } else if(_logInOutSequence == (int)eLogInOutSequenceType.DoLoggedOutBlank) {
                    // Check if blank page is Hub login page
                    if(WebBrowser.Source.AbsoluteUri.StartsWith("https://www.vegashub.io/")) {
                        // Move to next sequence step and navigate to TTS URI
                        _logInOutSequence = (int)eLogInOutSequenceType.DoLoggingInHub;
                        WebBrowser.Source = _ttsURI;
                    }
                }else if(_logInOutSequence == (int)eLogInOutSequenceType.DoLoggingInHub) {
                    // Sequence finished, show page
                    _logInOutSequence = (int)eLogInOutSequenceType.Idle;
                    SetBrowserVisible(true);
                }

                // Check if correct TTS page has loaded
                if (WebBrowser.Source == _ttsURI) {
                    // Context has changed and correct page is loaded, show browser
                    SetBrowserVisible(true);
                }

                // Check for Hub login page
                if (WebBrowser.Source == ExposedHubInfo.AutoLoginUri) {
                    // Show while we wait for 'auth/login' page to load
                    SetBrowserVisible(true);
                }

            }else {
                // Navigation did not complete successfully

                // Verify if internet connection is still alive
                bool bIntConnected = IsConnectedToInternet();

                // With the connection still up, a cancelled, aborted or reset navigation (for
                // instance one replaced by a newer navigation) leaves the current page alone; any
                // other error, or no connection, switches to the offline page.
                if (!bIntConnected || ((e.WebErrorStatus != CoreWebView2WebErrorStatus.OperationCanceled) &&
                    (e.WebErrorStatus != CoreWebView2WebErrorStatus.ConnectionAborted) &&
                    (e.WebErrorStatus != CoreWebView2WebErrorStatus.ConnectionReset))) {

                    // Hide WebView2 and show alternate page
                    ShowDisconnectedPage();
                    // ShowDisconnectedPage clears _errorCode, so the code is set after that call;
                    // it survives until the offline page finishes loading and is then posted to it
                    // as " (Error code: N)".
                    _errorCode = (int)e.WebErrorStatus;
                    SetBrowserVisible(true);
                }
            }
        }

        /// <summary>
        /// Only acts when the dark UI preference is on; otherwise both controls keep their
        /// visibility.
        /// </summary>
        public void SetBrowserVisible(bool newState) {
            // Show and hide the WebView2 content / Show welcome message
            if (_vegas.GetPreference(TPreferenceBOOLType.DARK_UI_MODE)) {
                // No change when already in the requested state, so the cursor is not reset by
                // repeated calls.
                bool bCurState = (WebBrowser.Visibility == Visibility.Visible);

                if (bCurState != newState) {
                    // Is action required?
                    if (newState) {
                        // Do show browser, hide welcome message
                        Cursor = null;
                        ForceCursor = false;
                        WelcomeMessage.Visibility = Visibility.Hidden;
                        WebBrowser.Visibility = Visibility.Visible;

                    } else {
                        // Hide browser, show welcome message
                        WelcomeMessage.Visibility = Visibility.Visible;
                        WebBrowser.Visibility = Visibility.Hidden;
                        Cursor = Cursors.Wait;
                        ForceCursor = true;
                    }
                }
            }
        }

        /// <summary>
        /// The offline page is loaded from a VegasHub folder beside this assembly; it posts "retry"
        /// back when the hub is reachable again.
        /// </summary>
        private void ShowDisconnectedPage() {
            // Navigate to HubDisconnected.html
            string modulePath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            string directoryPath = System.IO.Path.GetDirectoryName(modulePath);
            string htmlFile = System.IO.Path.Combine(directoryPath, @"VegasHub\HubDisconnected.html");
            WebBrowser.Source = new Uri(htmlFile);
            _errorCode = 0;
        }

        /// <summary>
        /// Landing on the bare hub root stops that page, resets the sequence and returns to the TTS
        /// page; other hub paths pass through.
        /// </summary>
        private void WebBrowser_SourceChanged(object sender, CoreWebView2SourceChangedEventArgs e) {
            // WebView2 code had some issues, so source change is not followed but adjusted immediately

            if (WebBrowser.Source.AbsoluteUri == "https://www.vegashub.io/") {
                // Stop any further actions or display, avoid IE unavailable related errors
                SetBrowserVisible(false);
                _logInOutSequence = (int)eLogInOutSequenceType.Idle;
                WebBrowser.Stop();

                // Navigate back to TTS URI
                WebBrowser.Source = _ttsURI;

            } else if(WebBrowser.Source.AbsoluteUri.StartsWith("https://www.vegashub.io/authentication/login-callback")) {
                // Page is being reloaded because of 'window.reload()', hide WebView2 to avoid flickering
                SetBrowserVisible(false);
            }
        }

        private async void CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e) {
            // WebView2 is ready for content loading
            if (e.IsSuccess) {
                // Regular settings
                WebBrowser.CoreWebView2.Settings.IsStatusBarEnabled = false;
                WebBrowser.CoreWebView2.Settings.IsBuiltInErrorPageEnabled = false;
                WebBrowser.CoreWebView2.Settings.AreBrowserAcceleratorKeysEnabled = false;
                WebBrowser.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;

                // Setup download handler
                WebBrowser.CoreWebView2.DownloadStarting += CoreWebView2_DownloadStarting;

                // Block modified (Ctrl/Alt/Shift) clicks
                StringBuilder jScript = new StringBuilder("document.addEventListener('click', event => {\n");
                jScript.Append("    if (event.ctrlKey || event.altKey || event.shiftKey) {\n");
                jScript.Append("        event.stopPropagation();\n");
                jScript.Append("        event.preventDefault();\n");
                jScript.Append("    }\n");
                // Registered in the capture phase, so Ctrl/Alt/Shift clicks are stopped before
                // page handlers see them.
                jScript.Append("}, true);\n");
                // Awaited before any navigation so the click filter is registered for the very
                // first document loaded by RefreshBrowser.
                await WebBrowser.CoreWebView2.AddScriptToExecuteOnDocumentCreatedAsync(jScript.ToString());

                // Enable JavaScripts and script dialogs
                WebBrowser.CoreWebView2.Settings.IsScriptEnabled = true;
                WebBrowser.CoreWebView2.Settings.AreDefaultScriptDialogsEnabled = true;
                WebBrowser.CoreWebView2.Settings.IsWebMessageEnabled = true;

                // Setup handler for incoming messages from HTML content
                WebBrowser.CoreWebView2.WebMessageReceived += CoreWebView2_WebMessageReceived;

                // Determine if Hub is active and matching user is logged in
                _isInitialLoad = true;
                // _isInitialLoad is consumed by this first RefreshBrowser call.
                RefreshBrowser(isLoginAction: true);

            } else {
                // Show extensive WebView2 initialization failed message
                String errMsg = "WebView2, initialization did not complete successfully.\r\n" + e.InitializationException.Message;
                ShowStyledMessageBox(errMsg, "Error");
                _vegas.LogEvent("TTS, " + errMsg);
            }
        }

        private void CoreWebView2_WebMessageReceived(object sender, CoreWebView2WebMessageReceivedEventArgs e) {
            String webmsg = "";

            try { 
                // A message posted as JSON rather than as a string throws here and ends in the log
                // entry below.
                webmsg = e.TryGetWebMessageAsString();

                if(webmsg.ToLowerInvariant() == "retry") {
                    // This is for the VEGASHub disconnect webpage, for instance: web page was shown before the Hub server went down and is reachable again
                    RefreshBrowser();
                
                } else {
                    // Process message from HTML
                    String msgid = "";
                    // Expects a flat object with string values; any other shape throws and is
                    // logged.
                    var jsonObj = JsonConvert.DeserializeObject<Dictionary<String, String>>(webmsg);
                    if (jsonObj.TryGetValue("MessageID", out msgid)) {
                        // These messages only record the source text and whether the clip goes on
                        // the timeline; the clip itself is created when the following download
                        // completes, which reads these fields.
                        if (msgid.ToLowerInvariant() == "tts_addmedia") {
                            // Get source text from message
                            jsonObj.TryGetValue("SourceText", out _srcText);

                            // Only store media in the Media pool
                            _fMediaPoolOnly = true;
                        } else if (msgid.ToLowerInvariant() == "tts_insertontimeline") {
                            // Get source text from message	
                            jsonObj.TryGetValue("SourceText", out _srcText);

                            // Insert media on the timeline
                            _fMediaPoolOnly = false;
                        } else if (msgid.ToLowerInvariant() == "tts_loadselected") {
                            // The async lambda runs later on the UI thread as async void, so its
                            // exceptions do not reach the catch of this handler.
                            this.Dispatcher.BeginInvoke(new Action(async () => {
                                // Load source text with data or time container metadata
                                String srcTxt = GetEventMetadataText();
                                if (!String.IsNullOrEmpty(srcTxt)) {
                                    // Sanitize text by converting Tab's and Windows linefeed chars and then 
                                    // call JavaScript to set source text
                                    string jsStrLit = "";
                                    // Builds the body of a double-quoted JavaScript literal: line
                                    // breaks, tabs and backslashes become escapes and '"' becomes
                                    // \x22; e.g. say "hi" with a newline becomes say \x22hi\x22\n.
                                    foreach (char c in srcTxt) {
                                        switch (c) {
                                            case '\n': jsStrLit += "\\n"; break;
                                            case '\r': jsStrLit += "\\r"; break;
                                            case '\t': jsStrLit += "\\t"; break;
                                            case '\\': jsStrLit += "\\\\"; break;
                                            case '"': jsStrLit += "\\x22"; break;
                                            case '\f':
                                            case '\v':
                                            default:
                                                jsStrLit += c;
                                                break;
                                        }
                                    }
                                    await WebBrowser.ExecuteScriptAsync("TTSLoadText(\"" + jsStrLit + "\");");

                                } else {
                                    // Clear source text
                                    await WebBrowser.ExecuteScriptAsync("TTSLoadText(\"\");");
                                }
                            }));

                        } else if (msgid.ToLowerInvariant() == "hub_requestlogin") {
                            // Get login/logout cycle going
                            if(_logInOutSequence == (int)eLogInOutSequenceType.Idle) {
                                _logInOutSequence = (int)eLogInOutSequenceType.DoLoggingOut;

                                // Hide browser, show welcome message
                                SetBrowserVisible(false);
                                Vegas.COM.PostFrameCommand(ID_TOOLS_VEGASHUB_LOGIN);
                            }

                        } else if (msgid.ToLowerInvariant() == "hub_authlogin") {
                            // Reset log in login out sequence value
                            _logInOutSequence = (int)eLogInOutSequenceType.Idle;

                            // Get Env info
                            String curEnvInfo = "";
                            if (jsonObj.TryGetValue("SourceText", out curEnvInfo)) {
                                // Refresh browser after a short delay
                                this.Dispatcher.BeginInvoke(new Action(() => { 
                                    // The 500 ms delay blocks the UI thread before the refresh.
                                    System.Threading.Thread.Sleep(500);

                                    RefreshBrowser(false);
                                }));
                            }
                        }
                    }
                }

            } catch (Exception ex) {
                _vegas.LogEvent("TTS, WebMessageReceived failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Only one download at a time; any download started while one is running is cancelled.
        /// Handled = true suppresses the built-in download UI while the file is still written to
        /// ResultFilePath.
        /// </summary>
        private void CoreWebView2_DownloadStarting(object sender, CoreWebView2DownloadStartingEventArgs args) {
            if (isDownloadInProgress) {
                // Prevent another download from being started
                args.Cancel = true;

            } else {
                isDownloadInProgress = true;
                Cursor = Cursors.Wait;
                ForceCursor = true;

                // Attach event handler for 'StateChanged' event
                args.DownloadOperation.StateChanged += DownloadOperation_StateChanged;

                // Configure operation
                args.Handled = true;

                // Stash path name of targeted download file
                _dstFilename = args.ResultFilePath;
                // The extension includes the dot, e.g. "clip.wav" gives ".wav"; it is reused for
                // the copied clip name.
                _fmtExtension = System.IO.Path.GetExtension(_dstFilename);
            }
        }

        private void DownloadOperation_StateChanged(object sender, Object e) {
            try {
                // Get download instance
                CoreWebView2DownloadOperation downloadOperation = (CoreWebView2DownloadOperation)sender;
                if (downloadOperation == null) {
                    return;
                }

                // Completed and Interrupted both detach this handler and clear the busy flag; only
                // Completed creates the clip.
                switch (downloadOperation.State) {
                    case CoreWebView2DownloadState.Completed:
                        // Detach event handler as we are not interested anymore
                        downloadOperation.StateChanged -= DownloadOperation_StateChanged;

                        // Download operation is completed
                        isDownloadInProgress = false;

                        // Perform post clip action
                        Perform_PostClipCreateActions();
                        break;

                    case CoreWebView2DownloadState.Interrupted:
                        // Detach event handler as we are not interested anymore
                        downloadOperation.StateChanged -= DownloadOperation_StateChanged;

                        // Download operation is interrupted, most likely due to user cancellation
                        isDownloadInProgress = false;
                        break;

                    case CoreWebView2DownloadState.InProgress: 
                        // Download operation is still ongoing
                        break;

                    default:
                        // Unclear, set to not in progress
                        isDownloadInProgress = false;
                        break;
                }

            } catch (Exception ex) {
                _vegas.LogEvent("Download StateChanged event handling failed: " + ex.Message);
            }

            // Clear wait cursor if no download is in progress anymore
            if (!isDownloadInProgress) {
                // The wait cursor is dropped only once no download is running.
                Cursor = null;
                ForceCursor = false;
            }
        }

        /// <summary>
        /// A failing API call counts as connected, so loading is not blocked by the check itself.
        /// </summary>
        private bool IsConnectedToInternet() {
            // Connectivity function
            try {
                int Description;
                return InternetGetConnectedState(out Description, 0);
            } catch { }
            return true;
        }

        private bool IsLoggedIn() {
            MxHubUser usr = MxHubUser.Instance;
            return usr.IsLoggedIn();
        }

        public void RefreshBrowser(bool isLoginAction = false) {

            // Check if we have a page to show
            try {
                // Page to show is dependant on presence of internet and Hub installation + login status
                if (!IsConnectedToInternet()) {
                    // No internet connection available
                    ShowDisconnectedPage();
                    return;
                }
                
                // Get the URI
                if (_ttsURI == null) {
                    // Get URI from server
                    var uriaddr = global::VegasUtilities.HubUtilities.GetText2SpeechURL();
                    if (String.IsNullOrEmpty(uriaddr)) {
                        ShowDisconnectedPage();
                        return;
                    }
                    // _ttsURI is static, so once fetched it is shared by every panel instance; an
                    // empty answer leaves it null and the next call asks the server again.
                    _ttsURI = new Uri(uriaddr);
                }

                if (_vegas.FindDockView("VEGAS Hub")) {
                    // Load as dockable VEGAS Hub view
                    if (_isInitialLoad) {
                        // The first call while docked only clears the flag; when loading as a
                        // docked view, navigation waits for a later call when the tab is shown.
                        _isInitialLoad = false;

                        // Hub docked view is loading, return as page will be loaded when switching tabs to Text-to-Speech
                        if (_isLoadingAsDockedView)
                            return;
                    }

                    // Only navigate / reload if desired, during Hub dock loading navigation and or reload
                    // was delayed untill the Text-to-Speech tab is beeing shown
                    if (WebBrowser.Source != _ttsURI) {
                        // Set source to reload page
                        WebBrowser.Source = _ttsURI;
                    } else {
                        // Reload page
                        WebBrowser.Reload();
                    }
                    
                } else {
                    // Load as separate window (invoked by action command)
                    if (_isInitialLoad) {
                        _isInitialLoad = false;

                        // Determine reset sequence depending on Hub login status
                        if (IsLoggedIn()) {
                            // Logged in on first load: force the auto-login path, fetching the
                            // auto login URI first if none exists yet.
                            isLoginAction = true;
                            _logInOutSequence = (int)eLogInOutSequenceType.DoLoggingOut;

                            // Check if auto login Uri contains login token
                            if (ExposedHubInfo.AutoLoginUri == null) {
                                // Get auto login URI and open page in browser (so no login has to be performed)
                                if (String.IsNullOrEmpty(ExposedHubInfo.ProductKey)) {
                                    // Check if product key is stored in VEGAS preferences
                                    if (_vegas.GetPreference(TPreferenceStringType.PRODUCT_KEY) != "") {
                                        ExposedHubInfo.ProductKey = _vegas.GetPreference(TPreferenceStringType.PRODUCT_KEY);
                                    } else {
                                        // No key stored in VEGAS preferences, use Text-to-Speech key
                                        ExposedHubInfo.ProductKey = "YOUR-TTS-PRODUCT-KEY";
                                    }
                                }

                                // Use Hub Login dialog helper method to retrieve Hub ID Auto Login Uri
                                _hubLoginDialog = new HubLoginDialog(_vegas, true, false);
                                _hubLoginDialog.SynchrDoAutoLoginWork();
                            }

                        } else {
                            // Prevent needless (blank) login/logout cycle due to TextToSpeech login button press
                            isLoginAction = false;
                            // Not logged in on first load: skip the login cycle that a pending
                            // login request would otherwise start.
                            _logInOutSequence = (int)eLogInOutSequenceType.Idle;
                        }
                    }

                    // Without an auto login URI, this call is re-queued after a 350 ms sleep on
                    // the UI thread; ++_retryCount < 15 allows 14 retries (about 4.9 s of blocking
                    // sleeps) before the TTS page is loaded anyway.
                    if (isLoginAction) {
                        if(_logInOutSequence >= (int)eLogInOutSequenceType.Idle) {
                            // Check if auto login Uri is available
                            if (ExposedHubInfo.AutoLoginUri != null) {
                                // Skip user sequence cycle and load login Uri directly
                                _logInOutSequence = (int)eLogInOutSequenceType.DoLogginOnHubURI;

                                // Force retry counter reset to zero
                                _retryCount = 0;

                                WebBrowser.Source = ExposedHubInfo.AutoLoginUri;

                            } else {
                                // Auto login URI is not (yet) available
                                _logInOutSequence = (int)eLogInOutSequenceType.DoWaitForAutoLoginURI;

                                // Wait for short fixed time till auto login Uri is obtained
                                if (++_retryCount < 15) {
                                    // Retry 
                                    this.Dispatcher.BeginInvoke(new Action(() => {
                                        System.Threading.Thread.Sleep(350);

                                        // Call RefreshBrowser() again
                                        RefreshBrowser(isLoginAction: true);
                                    }));

                                } else {
                                    // Timeout, show TTS page anyway
                                    WebBrowser.Source = _ttsURI;
                                    _retryCount = 0;
                                }
                            }

                        } else {
                            WebBrowser.Source = _ttsURI;
                        }

                    } else if((_logInOutSequence == (int)eLogInOutSequenceType.Idle) && !IsLoggedIn()) {
                        // Not logged in and idle: open the hub logout page first;
                        // NavigationCompleted then carries the sequence through to the TTS page.
                        _logInOutSequence = (int)eLogInOutSequenceType.IniLoginLgout;
                        WebBrowser.Source = _hubLogoutURI;

                    } else {
                        _logInOutSequence = (int)eLogInOutSequenceType.Idle;

                        System.Windows.Threading.Dispatcher.Yield();
                        WebBrowser.Source = _ttsURI;
                    }
                }
                
            } catch (Exception ex) { 
                _vegas.LogEvent("TTS, RefreshBrowser failed: " + ex.Message);
            }
        }   
        /// <summary>
        /// Prefixes the key, e.g. LRZ("ErrImport1") looks up "Text2Speech.ErrImport1".
        /// </summary>
        public static string LRZ(string id) {
            return Vegas.LRZ("Text2Speech." + id);
        }

        /// <summary>
        /// Download handlers may call this off the UI thread; it re-queues itself there and
        /// returns.
        /// </summary>
        private void Perform_PostClipCreateActions() {
            // Check if we are on UI thread, switch to it if not
            if (!this.Dispatcher.CheckAccess()) {
                this.Dispatcher.BeginInvoke(new Action(Perform_PostClipCreateActions));
                return;
            }

            // The download is copied to a new name, imported, and deleted only after the undo
            // block; the file copy and the delete are outside the undo block and stay done on
            // undo. On an exception the downloaded file is left in place.
            try {
                // check if output file is indeed there
                if (File.Exists(_dstFilename)) {
                    // Create a unique media name
                    String strFullPath = GetNextClipFilename(_fmtExtension);

                    // Copy to the final destination
                    File.Copy(_dstFilename, strFullPath);

                    // Start of undo block
                    using (new UndoBlock(_vegas.Project, "Add Synthesized Audio Clip")) {
                        // Add file to media pool
                        Media media = _vegas.Project.MediaPool.Find(strFullPath);
                        // Media already present under the new path is reported instead of imported
                        // twice.
                        if (media != null) {
                            // This is not expected as it would mean that a file with this name has been created in between the checks for filename in 'GetNextClipFilename()' and copy and add actions.
                            ShowStyledMessageBox(LRZ("ErrImport1") + "\"" + strFullPath + "\"" + "\r\n" + LRZ("ErrImport2"), "Error");
                        } else {
                            // Add media to media pool
                            media = _vegas.Project.MediaPool.AddMedia(strFullPath);

                            // Add source text to media custom data
                            CustomDataContainer cdata = media.CustomData;
                            // Stored under _dataID so "load selected" can restore the text from
                            // this media later.
                            cdata.SetObject(_dataID, _srcText);

                            // Only add to timeline if it was requested
                            if (!_fMediaPoolOnly) {
                                // Create an audio track (or use existing track)
                                String SynthClipTrackName = LRZ("AudioTrackLabel");
                                // The last audio track carrying the localized label is reused; a
                                // renamed track or a different UI language leads to a new track
                                // appended at the end.
                                List<Track> trks = new List<Track>(_vegas.Project.Tracks);
                                AudioTrack track = trks.FindLast(delegate (Track x) {
                                    return (x.IsAudio() && (x.Name == SynthClipTrackName));
                                }) as AudioTrack;

                                if (track == null) {
                                    track = new AudioTrack(_vegas.Project, -1, SynthClipTrackName);
                                    if (track == null) {
                                        throw new Exception("An error occured creating the audio track.");
                                    }

                                    // Insert new track
                                    _vegas.Project.Tracks.Add(track);
                                }

                                // Insert audio event on the timeline at the cursor position where the media resource length sets the timeline event length
                                Timecode insertTime = _vegas.Transport.CursorPosition;
                                // The event is named after the downloaded file, not the copy;
                                // afterwards the cursor moves to the clip's end so the next
                                // inserted clip follows instead of overlapping.
                                AudioEvent audioEvent = new AudioEvent(_vegas.Project, insertTime, media.Length, Path.GetFileNameWithoutExtension(_dstFilename));
                                if (audioEvent == null) {
                                    throw new Exception("create of new audio event failed.");
                                }
                                track.Events.Add(audioEvent);

                                // Add take
                                MediaStream item = media.GetAudioStreamByIndex(0);
                                // Uses the first audio stream of the media.
                                Take take = audioEvent.AddTake(item);
                                if (take == null) {
                                    throw new Exception("create of new audio take failed.");
                                }

                                // move cursor position
                                _vegas.Transport.CursorPosition = insertTime + media.Length;
                            }
                        }
                    } // End of undo block

                    // Delete 'original' output file
                    File.Delete(_dstFilename);

                } else {
                    // Requested output file not found
                    ShowStyledMessageBox(LRZ("ErrMissingResult"), "Error");
                }
            } catch (Exception excep) {
                ShowStyledMessageBox(excep.ToString(), "Error - exception");
            }
        }

        /// <summary>
        /// Off the UI thread the dialog is queued and this returns at once; on the UI thread it
        /// blocks until closed.
        /// </summary>
        private void ShowStyledMessageBox(String message, String title) {
            // Check if we are on UI thread, switch to it if not
            if (!this.Dispatcher.CheckAccess()) {
                this.Dispatcher.BeginInvoke(new Action<String, String>(ShowStyledMessageBox), message, title);
            } else {
                ScriptPortal.Vegas.VegasUtilities.InformationDialog infoDlg = new ScriptPortal.Vegas.VegasUtilities.InformationDialog(_vegas, false, false, false, false, false, "", "", false);
                infoDlg.m_dlgArgs.Title = title;
                infoDlg.m_dlgArgs.Description = message;
                infoDlg.SetupDialogStrings();
                infoDlg.ShowDialog();
            }
        }

        private String GetNextClipFilename(String strExt) {
            return GenNewClipFullPath("AudioClip", strExt, -1);
        }

        /// <summary>
        /// Files go beside the project, or into Documents for an untitled project.
        /// </summary>
        private string GenNewClipFullPath(string baseFilename, string strExt, int indexValue) {
            String basePath = "";
            if (_vegas.Project.IsUntitled) {
                basePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            } else {
                basePath = Path.GetDirectoryName(_vegas.Project.FilePath);
            }

            String candidateFilename = "";
            if (indexValue < 0) {
                // Pattern base + date fragment + "-" + index + extension, first free index from 1;
                // e.g. with -1 and -2 on disk, the result ends in "-3.wav". If all indexes up to
                // 99998 exist, the last, existing name is returned and File.Copy throws.
                for (int i = 1; i < 99999; i++) {
                    candidateFilename = Path.Combine(basePath, String.Format("{0}{1}-{2}{3}", baseFilename, _namefragment, i, strExt));
                    if (!File.Exists(candidateFilename)) {
                        // Found a potentual unique name, break loop
                        break;
                    }
                }

            } else {
                // With an index: base + index + extension, e.g. AudioClip7.wav, with no date and
                // no existence check.
                candidateFilename = Path.Combine(basePath, String.Format("{0}{1}{2}", baseFilename, indexValue, strExt));
            }

            return candidateFilename;
        }

        /// <summary>
        /// Reads text from the first selected event only: an audio event's media custom data, then
        /// its event custom data; otherwise the Text parameter of a selected Titles &amp; Text
        /// generator event. Any exception yields what was found so far, usually empty.
        /// </summary>
        private String GetEventMetadataText() {
            // Check for selected clips, no multi event selection supported yet
            String retVal = "";
            try {
                bool fHaveText = false;

                // Check first if an audio clip is selected
                AudioEvent selectedAudioEvent = (from trk in _vegas.Project.Tracks
                                                where trk.IsAudio()
                                                from evt in trk.Events
                                                where evt.Selected
                                                select evt).Cast<AudioEvent>().FirstOrDefault();

                if (selectedAudioEvent != null) {
                    // Check media level custom data first
                    CustomDataContainer custCont = null;
                    Object custObj = null;

                    if ((selectedAudioEvent.ActiveTake != null) && (selectedAudioEvent.ActiveTake.Media != null)) {
                        custCont = selectedAudioEvent.ActiveTake.Media.CustomData;
                        custObj = custCont.GetObject(_dataID);
                    }

                    if (custObj == null) {
                        // Check track event level if there was no media level information
                        custCont = selectedAudioEvent.CustomData;
                        custObj = custCont.GetObject(_dataID);
                    }

                    // A stored non-string object gives null; the caller treats null and empty
                    // alike.
                    if (custObj != null) {
                        // String object is expected
                        retVal = custObj as String;
                        if (!string.IsNullOrEmpty(retVal)) {
                            fHaveText = true;
                        }
                    }
                }

                if (!fHaveText) {
                    // No text info was found on the expected media object, check for Video FX clip
                    IEnumerable<TrackEvent> evtX = from trk in _vegas.Project.Tracks
                                                   where trk.IsVideo()
                                                   from evt in trk.Events
                                                   where evt.Selected && evt.ActiveTake.MediaStream.Parent.IsGenerated() && evt.ActiveTake.MediaStream.Parent.Generator.PlugIn.UniqueID.Contains("{Svfx:com.vegascreativesoftware:titlesandtext}")
                                                   select evt;

                    if (evtX.Count() > 0) {
                        VideoEvent videoEvent = (VideoEvent)evtX.First<TrackEvent>();

                        if (videoEvent != null) {
                            var effVideo = videoEvent.ActiveTake.MediaStream.Parent.Generator;

                            if (effVideo != null) {
                                var ofxEff = effVideo.OFXEffect;
                                if (ofxEff != null) {
                                    var textOfxParm = ofxEff.FindParameterByName("Text") as OFXStringParameter;

                                    if (textOfxParm != null) {
                                        // retrieved value is Rtf
                                        using var txtLbl = new System.Windows.Forms.RichTextBox();
                                        // The parameter holds RTF; the RichTextBox only converts
                                        // it to plain text.
                                        txtLbl.Rtf = textOfxParm.Value;
                                        retVal = txtLbl.Text;
                                    }
                                }
                            }
                        }
                    }
                }
            } catch {
                // Error'ed out, ignore and return non-successful
            }

            return retVal;
        }
    }
}
