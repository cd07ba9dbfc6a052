// Stand-in for the host's scripting API (ScriptPortal.Vegas.Vegas, continued): the open project,
// the transport, the video plug-in tree, the host events and the bridge calls the modules make
// through Vegas.COM (selected effect, motion-tracking mode, drag-and-drop data exchange). They
// keep state; the host's windows that would show it are not rebuilt.
using System;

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

        /// <summary>Hands out the drop data; null, since no drop target of the host is rebuilt to leave any.</summary>
        public void GetData(out IDataExchange data)
        {
            data = null;
        }
    }

    public interface IDataExchange
    {
        void GetDataAndRemove(string key, out int value);
    }
}
