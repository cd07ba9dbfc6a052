// Stand-in for the host's scripting API (ScriptPortal.Vegas.Vegas, continued): the open project,
// the transport, the video plug-in tree, the host events and the bridge calls the modules make
// through Vegas.COM (selected effect, motion-tracking mode, drag-and-drop data exchange). They
// keep state; the host's windows that would show it are not rebuilt.
using System;
using System.Collections.Generic;

namespace ScriptPortal.Vegas
{
    public partial class Vegas
    {
        TransportControl transport;

        public Project Project { get; } = new Project();

        public TransportControl Transport
        {
            get { return transport ?? (transport = new TransportControl(this)); }
        }

        /// <summary>The installed video plug-ins (see PlugIns.cs).</summary>
        public PlugInNode VideoFX { get; } = InstalledVideoFX();

        public event EventHandler TrackEventDataChanged;
        public event EventHandler TrackEventStateChanged;
        public event EventHandler ProjectOpened;
        public event EventHandler ProjectPropsChanged;
        public event EventHandler ProjectClosed;
        public event EventHandler PlaybackStarted;
        public event EventHandler PlaybackStopped;

        internal void RaisePlayback(bool started)
        {
            (started ? PlaybackStarted : PlaybackStopped)?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Index of the effect the host shows on the selected event; -1 for none.</summary>
        public long SelectedEventFxId { get; private set; } = -1;

        public void SetSelectedEventFxId(long fxId)
        {
            SelectedEventFxId = fxId;
        }

        /// <summary>Whether the host's motion-tracking editing mode is on.</summary>
        public bool MotionTrackingMode { get; private set; }

        public void SetMotionTrackingMode(bool on)
        {
            MotionTrackingMode = on;
        }

        /// <summary>What a drop target left for the dragging module (the menu entry chosen after a drop).</summary>
        public DataExchange DataExchange { get; } = new DataExchange();

        /// <summary>Hands out the drop data; null when the drop target left none.</summary>
        public void GetData(out IDataExchange data)
        {
            data = DataExchange.IsEmpty ? null : DataExchange;
        }
    }

    public interface IDataExchange
    {
        void GetDataAndRemove(string key, out int value);
    }

    public class DataExchange : IDataExchange
    {
        readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public bool IsEmpty
        {
            get { return values.Count == 0; }
        }

        /// <summary>Reads and removes the value; -1 when there is none.</summary>
        public void GetDataAndRemove(string key, out int value)
        {
            if (!values.TryGetValue(key, out value))
                value = -1;
            values.Remove(key);
        }
    }
}
