// Stand-in for the host's scripting API: tracks, track events and takes. A track lists its
// events, an event its active take; indexes are the positions in those lists.
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace ScriptPortal.Vegas
{
    public class Tracks : IEnumerable<Track>
    {
        readonly List<Track> tracks = new List<Track>();
        readonly Project project;

        internal Tracks(Project project)
        {
            this.project = project;
        }

        public int Count
        {
            get { return tracks.Count; }
        }

        public Track this[int index]
        {
            get { return tracks[index]; }
        }

        /// <summary>Inserts at the index the track was made with, or at the end for -1.</summary>
        public void Add(Track track)
        {
            track.Project = project;
            // A requested index from 0 to Count inserts the track and shifts later tracks, which
            // changes their Index. Any other value, such as -1, appends it.
            if (track.RequestedIndex >= 0 && track.RequestedIndex <= tracks.Count)
                tracks.Insert(track.RequestedIndex, track);
            else
                tracks.Add(track);
        }

        public bool Remove(Track track)
        {
            return tracks.Remove(track);
        }

        internal int IndexOf(Track track)
        {
            return tracks.IndexOf(track);
        }

        public IEnumerator<Track> GetEnumerator()
        {
            return tracks.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public abstract class Track
    {
        internal readonly int RequestedIndex;

        protected Track(Project project, int index, string name)
        {
            Project = project;
            RequestedIndex = index;
            Name = name;
            Events = new TrackEvents(this);
        }

        public Project Project { get; internal set; }
        public string Name { get; set; }
        public bool Mute { get; set; }
        public TrackEvents Events { get; }

        public int Index
        {
            // The index is looked up on each read, so it follows later inserts and removals.
            // Remove does not clear Project, so a removed track gives -1 through IndexOf rather
            // than through the null check.
            get { return Project == null ? -1 : Project.Tracks.IndexOf(this); }
        }

        public abstract bool IsVideo();

        public bool IsAudio()
        {
            return !IsVideo();
        }
    }

    public class VideoTrack : Track
    {
        public VideoTrack(Project project, int index, string name) : base(project, index, name)
        {
        }

        public override bool IsVideo()
        {
            return true;
        }
    }

    public class AudioTrack : Track
    {
        public AudioTrack(Project project, int index, string name) : base(project, index, name)
        {
        }

        public override bool IsVideo()
        {
            return false;
        }
    }

    public class TrackEvents : IEnumerable<TrackEvent>
    {
        readonly List<TrackEvent> events = new List<TrackEvent>();
        readonly Track track;

        internal TrackEvents(Track track)
        {
            this.track = track;
        }

        public int Count
        {
            get { return events.Count; }
        }

        public TrackEvent this[int index]
        {
            get { return events[index]; }
        }

        public void Add(TrackEvent trackEvent)
        {
            trackEvent.Track = track;
            events.Add(trackEvent);
        }

        public bool Remove(TrackEvent trackEvent)
        {
            return events.Remove(trackEvent);
        }

        internal int IndexOf(TrackEvent trackEvent)
        {
            return events.IndexOf(trackEvent);
        }

        public IEnumerator<TrackEvent> GetEnumerator()
        {
            return events.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public abstract class TrackEvent
    {
        protected TrackEvent(Project project, Timecode start, Timecode length, string name)
        {
            Project = project;
            Start = start;
            Length = length;
            Name = name;
        }

        public Project Project { get; }
        public string Name { get; set; }
        public Timecode Start { get; set; }
        public Timecode Length { get; set; }
        public bool Selected { get; set; }
        public Track Track { get; internal set; }
        public CustomDataContainer CustomData { get; } = new CustomDataContainer();
        public Take ActiveTake { get; set; }

        public Timecode End
        {
            get { return Start + Length; }
        }

        public int Index
        {
            // The index is looked up on each read. After TrackEvents.Remove, Track stays set, but
            // IndexOf returns -1.
            get { return Track == null ? -1 : Track.Events.IndexOf(this); }
        }

        /// <summary>Adds a take of the stream and makes it the active take.</summary>
        public Take AddTake(MediaStream stream)
        {
            // Only one take is held. Each call replaces ActiveTake, and the earlier take is no
            // longer referenced from the event.
            ActiveTake = new Take(stream);
            return ActiveTake;
        }
    }

    public class VideoEvent : TrackEvent
    {
        public VideoEvent(Project project, Timecode start, Timecode length, string name) : base(project, start, length, name)
        {
            Effects = new Effects(this);
        }

        public Effects Effects { get; }
    }

    public class AudioEvent : TrackEvent
    {
        public AudioEvent(Project project, Timecode start, Timecode length, string name) : base(project, start, length, name)
        {
        }
    }

    public class Take
    {
        internal Take(MediaStream stream)
        {
            MediaStream = stream;
            // The name is the file name without its folder. Path.GetFileName returns an empty
            // string for a path that ends in a separator, and it requires the stream to have a
            // parent Media.
            Name = Path.GetFileName(stream.Parent.FilePath);
        }

        public string Name { get; set; }
        public MediaStream MediaStream { get; }

        public Media Media
        {
            get { return MediaStream.Parent; }
        }
    }
}
