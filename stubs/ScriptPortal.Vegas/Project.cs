// Stand-in for the host's scripting API: the project (tracks, media pool, video properties,
// preview settings), undo blocks, the transport and custom data. Undo blocks are kept as a list
// of names: Undo and Redo move a name between the done and undone lists and do not roll the
// project's state back.
using System;
using System.Collections.Generic;

namespace ScriptPortal.Vegas
{
    public class Project
    {
        int openUndoBlocks;

        public Project()
        {
            Tracks = new Tracks(this);
            MediaPool = new MediaPool(this);
        }

        public Tracks Tracks { get; }
        public MediaPool MediaPool { get; }
        public ProjectVideoProperties Video { get; } = new ProjectVideoProperties();
        public ProjectPreview Preview { get; } = new ProjectPreview();

        /// <summary>The project file; null or empty while the project was never saved.</summary>
        public string FilePath { get; set; }

        public bool IsUntitled
        {
            get { return string.IsNullOrEmpty(FilePath); }
        }

        /// <summary>Names of the closed outermost undo blocks, oldest first.</summary>
        public readonly List<string> UndoHistory = new List<string>();
        public readonly List<string> RedoHistory = new List<string>();

        internal void BeginUndo(string name)
        {
            if (openUndoBlocks++ == 0)
            {
                UndoHistory.Add(name);
                RedoHistory.Clear();
            }
        }

        internal void EndUndo()
        {
            openUndoBlocks--;
        }

        public void Undo()
        {
            if (UndoHistory.Count > 0)
            {
                RedoHistory.Add(UndoHistory[UndoHistory.Count - 1]);
                UndoHistory.RemoveAt(UndoHistory.Count - 1);
            }
        }

        public void Redo()
        {
            if (RedoHistory.Count > 0)
            {
                UndoHistory.Add(RedoHistory[RedoHistory.Count - 1]);
                RedoHistory.RemoveAt(RedoHistory.Count - 1);
            }
        }
    }

    public class ProjectVideoProperties
    {
        public int Width { get; set; } = 1920;
        public int Height { get; set; } = 1080;

        /// <summary>Frames per second; Timecode.FromFrames and FrameCount follow it.</summary>
        public double FrameRate
        {
            get { return Timecode.FrameRate; }
            set { Timecode.FrameRate = value; }
        }
    }

    public enum VideoPreviewSize
    {
        Auto,
        Full,
        Small100,
    }

    public enum VideoRenderQuality
    {
        Draft,
        Preview,
        Good,
        Best,
    }

    public class ProjectPreview
    {
        public VideoPreviewSize PreviewSize { get; set; } = VideoPreviewSize.Auto;
        public VideoRenderQuality RenderQuality { get; set; } = VideoRenderQuality.Preview;
    }

    public class UndoBlock : IDisposable
    {
        Project project;

        public UndoBlock(Project project, string name)
        {
            this.project = project;
            project.BeginUndo(name);
        }

        public void Dispose()
        {
            if (project != null)
                project.EndUndo();
            project = null;
        }
    }

    public class TransportControl
    {
        readonly Vegas vegas;

        internal TransportControl(Vegas vegas)
        {
            this.vegas = vegas;
        }

        public Timecode CursorPosition { get; set; } = new Timecode();

        public bool IsPlaying { get; private set; }

        public void Play()
        {
            IsPlaying = true;
            vegas.RaisePlayback(true);
        }

        public void Stop()
        {
            IsPlaying = false;
            vegas.RaisePlayback(false);
        }
    }

    public class CustomDataContainer
    {
        readonly Dictionary<Guid, object> data = new Dictionary<Guid, object>();

        public void SetObject(Guid id, object value)
        {
            data[id] = value;
        }

        public object GetObject(Guid id)
        {
            object value;
            return data.TryGetValue(id, out value) ? value : null;
        }
    }
}
