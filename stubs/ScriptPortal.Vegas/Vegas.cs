// Stand-in for the host video editor's scripting API (ScriptPortal.Vegas.Vegas): only the members the
// modules call. It keeps real state (dock views, preferences, the log, posted frame commands); the
// host's windows, renderer and string table are not rebuilt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ScriptPortal.Vegas
{
    public partial class Vegas
    {
        readonly List<DockableControl> dockViews = new List<DockableControl>();
        readonly Dictionary<Enum, object> preferences = new Dictionary<Enum, object>();

        public Vegas()
        {
            COM = this;
        }

        /// <summary>The running host; set by the constructor.</summary>
        public static Vegas COM { get; private set; }

        /// <summary>No string table: the id is returned as it is.</summary>
        public static string LRZ(string id)
        {
            return id;
        }

        /// <summary>Always true: the trial check stays in force.</summary>
        public bool IsTrialMode
        {
            get { return true; }
        }

        public double UIScaleFactor = 1.0;

        public int UIScale(int value)
        {
            return (int)Math.Round(value * UIScaleFactor);
        }

        public readonly List<string> LoggedEvents = new List<string>();

        public void LogEvent(string message)
        {
            LoggedEvents.Add(message);
        }

        public readonly List<uint> PostedFrameCommands = new List<uint>();

        public void PostFrameCommand(uint commandId)
        {
            PostedFrameCommands.Add(commandId);
        }

        /// <summary>The host's own folder under the given user folder.</summary>
        public string GetApplicationDataPath(Environment.SpecialFolder folder)
        {
            return Path.Combine(Environment.GetFolderPath(folder), "ScriptPortal");
        }

        /// <summary>
        /// The hardware-decoder query is a device query: this stand-in has no devices to ask, so it
        /// answers that no decoder was found, and succeeds.
        /// </summary>
        public void GetSupportedHardwareDecodersEx(out int size, IntPtr decoders, out int numberCopied, int timeoutMs, bool useCache, out long hresult)
        {
            size = 0;
            numberCopied = 0;
            hresult = 0;
        }

        /// <summary>
        /// Set by a run without a user (a test): host dialogs are then answered by it and not shown.
        /// </summary>
        public Action<VegasUtilities.InformationDialogArgs> AnswerDialogs;

        public IWin32Window MainWindow { get; } = new NativeWindow();
        public IWin32Window TimelineWindow { get; } = new NativeWindow();

        public event EventHandler AppInitialized;
        public event EventHandler AppWindowChanged;

        public void RaiseAppInitialized()
        {
            AppInitialized?.Invoke(this, EventArgs.Empty);
        }

        // Dock views are looked up by the name given to the DockableControl constructor.
        public IEnumerable<DockableControl> DockViews
        {
            get { return dockViews; }
        }

        public bool IsLoadingDockViews;

        public bool IsLoadingDockview()
        {
            return IsLoadingDockViews;
        }

        public void LoadDockView(DockableControl view)
        {
            dockViews.Add(view);
            view.Closed += (s, e) => dockViews.Remove(view);
        }

        public bool FindDockView(string name)
        {
            return dockViews.Any(v => v.DockName == name);
        }

        public bool ActivateDockView(string name)
        {
            DockableControl view = dockViews.FirstOrDefault(v => v.DockName == name);
            if (view == null)
                return false;
            view.Show();
            view.BringToFront();
            return true;
        }

        public bool GetPreference(TPreferenceBOOLType pref)
        {
            return GetPreference(pref, false);
        }

        public void SetPreference(TPreferenceBOOLType pref, bool value)
        {
            preferences[pref] = value;
        }

        public string GetPreference(TPreferenceStringType pref)
        {
            return GetPreference(pref, "");
        }

        public uint GetPreference(TPreferenceUnsignedIntType pref)
        {
            return GetPreference(pref, 0u);
        }

        public void SetPreference(TPreferenceUnsignedIntType pref, uint value)
        {
            preferences[pref] = value;
        }

        T GetPreference<T>(Enum pref, T unset)
        {
            object value;
            return preferences.TryGetValue(pref, out value) ? (T)value : unset;
        }
    }
}
