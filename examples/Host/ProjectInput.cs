// Sets up the project a command works on from an input file, and prints the effects afterwards.
// The input is plain text, one setting a line:
//   effect <plug-in unique id>      the effect on the event (none when the line is missing)
//   parameter <name>                its parameter to fill (a String or Custom parameter)
//   value <text>                    the parameter's static value, or
//   keyframe <frame> <text>         a keyframe at an effect-local frame (one line each)
//   selected false                  leaves the event unselected
// The project gets one video track with one 10 s event at the cursor (frame 0), selected.
using System;
using System.IO;
using System.Linq;
using ScriptPortal.Vegas;

namespace Host
{
    static class ProjectInput
    {
        public static void Load(Vegas vegas, string path)
        {
            if (path == null)
                return;
            Project project = vegas.Project;
            VideoTrack track = new VideoTrack(project, -1, "Video");
            project.Tracks.Add(track);
            VideoEvent videoEvent = new VideoEvent(project, new Timecode(), Timecode.FromFrames(300), "clip");
            track.Events.Add(videoEvent);
            videoEvent.AddTake(project.MediaPool.AddMedia("clip.mp4").GetVideoStreamByIndex(0));
            videoEvent.Selected = true;

            OFXParameter parameter = null;
            foreach (string line in File.ReadAllLines(path).Where(l => l.Trim().Length > 0))
            {
                string[] words = line.Trim().Split(new[] { ' ' }, 2);
                string rest = words.Length > 1 ? words[1] : "";
                switch (words[0])
                {
                    case "effect":
                        videoEvent.Effects.AddEffect(vegas.VideoFX.FindChildByUniqueID(rest));
                        break;
                    case "parameter":
                        parameter = videoEvent.Effects.Last().OFXEffect.FindParameterByName(rest);
                        break;
                    case "value":
                        SetText(parameter, null, rest);
                        break;
                    case "keyframe":
                        string[] frameAndText = rest.Split(new[] { ' ' }, 2);
                        SetText(parameter, Timecode.FromFrames(long.Parse(frameAndText[0])), frameAndText[1]);
                        break;
                    case "selected":
                        videoEvent.Selected = bool.Parse(rest);
                        break;
                }
            }
        }

        static void SetText(OFXParameter parameter, Timecode time, string text)
        {
            OFXCustomParameter custom = parameter as OFXCustomParameter;
            OFXStringParameter plain = parameter as OFXStringParameter;
            if (custom != null && time == null)
                custom.Value = text;
            else if (custom != null)
                custom.SetValueAtTime(time, text);
            else if (time == null)
                plain.Value = text;
            else
                plain.SetValueAtTime(time, text);
        }

        /// <summary>Every effect on the video events with the parameters that left their defaults.</summary>
        public static void Print(Vegas vegas)
        {
            foreach (VideoEvent videoEvent in vegas.Project.Tracks.SelectMany(t => t.Events).OfType<VideoEvent>())
            {
                Console.WriteLine("Event \"{0}\" {1}..{2}, selected: {3}", videoEvent.Name, videoEvent.Start, videoEvent.End, videoEvent.Selected);
                foreach (Effect effect in videoEvent.Effects)
                {
                    Console.WriteLine("  Effect {0}: {1} {2}", effect.Index, effect.OFXEffect.Label, effect.PlugIn.UniqueID);
                    foreach (OFXParameter parameter in effect.OFXEffect.Parameters.Where(p => !p.IsDefault))
                        Console.WriteLine("    " + parameter.ToString().Replace("\n", "\n    "));
                }
            }
            Console.WriteLine("Selected effect: " + vegas.SelectedEventFxId);
            Console.WriteLine("Undo blocks: " + string.Join(", ", vegas.Project.UndoHistory));
        }
    }
}
