using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using ScriptPortal.Vegas;

namespace MotionTrackWindow
{
    /// <summary>
    /// Imports of mocha exports in the keyframe-data text layout: a header line "... Keyframe
    /// Data", tab-separated "Units Per Second" (frames per second of the rows; the project's rate
    /// when absent), "Source Width" and "Source Height", then sections. A section starts
    /// with a line such as "Effects	Corner Pin #1	Upper Left #2" (its last field names it), has a
    /// column line "	Frame	..." and rows "	frame	values" in pixels with y down; the file ends
    /// with "End of Keyframe Data". Corner-pin sections (Upper Left, Upper Right, Lower Left,
    /// Lower Right) hold "x	y" per frame. The shape export (.shape4ae) is read in this project's
    /// own way, not a published layout: a section whose first field is "Masks" with one contour
    /// per frame in the anchor text of Utilities, in pixels; its corner-pin sections are optional.
    /// A file that does not parse changes nothing.
    /// </summary>
    public static class MochaExchange
    {
        static readonly string[] cornerPins = { "Upper Left", "Upper Right", "Lower Right", "Lower Left" };

        sealed class Section
        {
            public string Kind, Name;
            public readonly List<string[]> Rows = new List<string[]>();
        }

        sealed class KeyframeData
        {
            public int Width, Height;
            public double UnitsPerSecond;
            public readonly List<Section> Sections = new List<Section>();

            /// <summary>The file's data, or null when it is not in the keyframe-data layout.</summary>
            public static KeyframeData Read(string path)
            {
                string[] lines;
                try
                {
                    lines = File.ReadAllLines(path);
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
                {
                    return null;
                }
                List<string> text = lines.Select(l => l.TrimEnd()).Where(l => l.Length > 0).ToList();
                if (text.Count == 0 || !text[0].EndsWith("Keyframe Data", StringComparison.Ordinal) || !text.Contains("End of Keyframe Data"))
                    return null;
                KeyframeData data = new KeyframeData();
                Section section = null;
                foreach (string line in text.Skip(1).TakeWhile(l => l != "End of Keyframe Data"))
                {
                    string[] fields = line.Split('\t').Select(s => s.Trim()).ToArray();
                    if (fields[0].Length > 0)
                    {
                        section = new Section { Kind = fields[0], Name = fields.Last(s => s.Length > 0) };
                        data.Sections.Add(section);
                    }
                    else if (section == null && fields.Length > 2 && fields[1] == "Units Per Second")
                        data.UnitsPerSecond = Number(fields[2]) ?? 0;
                    else if (section == null && fields.Length > 2 && fields[1] == "Source Width")
                        data.Width = Number(fields[2]) is double w ? (int)w : -1;
                    else if (section == null && fields.Length > 2 && fields[1] == "Source Height")
                        data.Height = Number(fields[2]) is double h ? (int)h : -1;
                    else if (section != null && fields.Length > 1 && fields[1] != "Frame")
                    {
                        if (!(Number(fields[1]) is double))
                            return null;
                        section.Rows.Add(fields.Skip(1).ToArray());
                    }
                }
                return data.Width > 0 && data.Height > 0 ? data : null;
            }

            /// <summary>The time of a row's frame number, at the file's units per second.</summary>
            public Timecode Time(long frame)
            {
                return UnitsPerSecond > 0 ? Timecode.FromMilliseconds(frame * 1000.0 / UnitsPerSecond) : Timecode.FromFrames(frame);
            }

            /// <summary>Per frame the x, y of a corner-pin section in normalised coordinates; null when a row is not two numbers.</summary>
            public List<KeyValuePair<long, OFXDouble2D>> Corner(string name)
            {
                Section s = Sections.FirstOrDefault(x => x.Kind == "Effects" && x.Name.StartsWith(name, StringComparison.Ordinal));
                if (s == null || s.Rows.Count == 0 || s.Rows.Any(r => r.Length < 3 || !(Number(r[1]) is double) || !(Number(r[2]) is double)))
                    return null;
                return s.Rows.Select(r => new KeyValuePair<long, OFXDouble2D>((long)Number(r[0]).Value,
                    new OFXDouble2D { X = Number(r[1]).Value / Width, Y = 1 - Number(r[2]).Value / Height })).ToList();
            }

            /// <summary>Per frame the first mask's anchors normalised with y up; null when there is none or a row does not decode.</summary>
            public List<KeyValuePair<long, Utilities.AnchorData[]>> Shape()
            {
                Section s = Sections.FirstOrDefault(x => x.Kind == "Masks");
                if (s == null || s.Rows.Count == 0 || s.Rows.Any(r => r.Length < 2))
                    return null;
                try
                {
                    return s.Rows.Select(r => new KeyValuePair<long, Utilities.AnchorData[]>((long)Number(r[0]).Value,
                        Utilities.DecodeAnchorData(r[1]).SelectMany(g => g).First().Select(a => new Utilities.AnchorData
                        {
                            X = a.X / Width, Y = 1 - a.Y / Height, InX = a.InX / Width, InY = -a.InY / Height, OutX = a.OutX / Width, OutY = -a.OutY / Height,
                        }).ToArray())).ToList();
                }
                catch (Exception ex) when (ex is FormatException || ex is InvalidOperationException)
                {
                    return null;
                }
            }
        }

        static double? Number(string s)
        {
            double v;
            return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : (double?)null;
        }

        /// <summary>The corner pins of a tracking-data export into the corners (TL, TR, BL, BR) and ClipSize.</summary>
        public static bool CopyFromMochaKeyframeFile(ref OFXDouble2DParameter[] fourCorners, ref OFXInteger2DParameter clipSize, string path)
        {
            KeyframeData data = KeyframeData.Read(path);
            if (data == null || fourCorners == null || fourCorners.Length < 4 || fourCorners.Any(c => c == null) || clipSize == null)
                return false;
            // Corner order of the caller: upper left, upper right, lower left, lower right.
            var tracks = new[] { cornerPins[0], cornerPins[1], cornerPins[3], cornerPins[2] }.Select(data.Corner).ToArray();
            if (tracks.Any(t => t == null))
                return false;
            for (int k = 0; k < 4; k++)
                foreach (var row in tracks[k])
                    fourCorners[k].SetValueAtTime(data.Time(row.Key), row.Value);
            clipSize.Value = new OFXInteger2D { X = data.Width, Y = data.Height };
            return true;
        }

        /// <summary>
        /// A shape export into a static bezier shape (the first frame's contour, refitted) and the
        /// corners (TL, TR, BR, BL) per frame: the file's corner pins, or else the box of each
        /// frame's contour. isPerspective tells whether any frame's corners are not a parallelogram.
        /// </summary>
        public static bool CopyFromMochaShapeFile(ref OFXDouble2DParameter[] fourCorners, ref OFXDouble2DParameter location, ref OFXDoubleParameter width,
            ref OFXDoubleParameter height, ref OFXDouble2DParameter anchorScale, ref OFXCustomParameter anchorList, string file, out OFXInteger2D clipSize, out bool isPerspective)
        {
            clipSize = new OFXInteger2D();
            isPerspective = false;
            KeyframeData data = KeyframeData.Read(file);
            var shape = data == null ? null : data.Shape();
            if (shape == null || fourCorners == null || fourCorners.Length < 4 || fourCorners.Any(c => c == null)
                || location == null || width == null || height == null || anchorScale == null || anchorList == null)
                return false;
            var pins = cornerPins.Select(data.Corner).ToArray();
            List<KeyValuePair<long, OFXDouble2D>>[] corners = pins.All(p => p != null) ? pins
                : Enumerable.Range(0, 4).Select(k => shape.Select(s => new KeyValuePair<long, OFXDouble2D>(s.Key, BoxCorner(s.Value, k))).ToList()).ToArray();
            if (corners.Any(c => c.Count != corners[0].Count))
                return false;

            double sizeX, sizeY, locX, locY;
            Utilities.AnchorData[] anchors = Utilities.AutoFitBezierCurve(shape[0].Value, out sizeX, out sizeY, out locX, out locY);
            anchorList.Value = Utilities.EncodeAnchorData4BzmaskingPlugin(anchors);
            width.Value = sizeX;
            height.Value = sizeY;
            anchorScale.Value = new OFXDouble2D { X = sizeX, Y = sizeY };
            location.Value = new OFXDouble2D { X = locX, Y = locY };
            for (int k = 0; k < 4; k++)
                foreach (var row in corners[k])
                    fourCorners[k].SetValueAtTime(data.Time(row.Key), row.Value);
            for (int i = 0; i < corners[0].Count; i++)
            {
                OFXDouble2D tl = corners[0][i].Value, tr = corners[1][i].Value, br = corners[2][i].Value, bl = corners[3][i].Value;
                double px = (tl.X + br.X - tr.X - bl.X) * data.Width, py = (tl.Y + br.Y - tr.Y - bl.Y) * data.Height;
                isPerspective |= Math.Sqrt(px * px + py * py) > 0.5;
            }
            clipSize = new OFXInteger2D { X = data.Width, Y = data.Height };
            return true;
        }

        static OFXDouble2D BoxCorner(Utilities.AnchorData[] anchors, int corner)
        {
            return new OFXDouble2D
            {
                X = corner == 0 || corner == 3 ? anchors.Min(a => a.X) : anchors.Max(a => a.X),
                Y = corner < 2 ? anchors.Max(a => a.Y) : anchors.Min(a => a.Y),
            };
        }

        /// <summary>A shape export into a keyframed bezier shape: per frame the refitted contour, its size, scale and location.</summary>
        public static bool AnimatedCopyFromMochaShapeFile(ref OFXDouble2DParameter location, ref OFXDoubleParameter width, ref OFXDoubleParameter height,
            ref OFXDouble2DParameter anchorScale, ref OFXCustomParameter anchorList, string file, out OFXInteger2D clipSize)
        {
            clipSize = new OFXInteger2D();
            KeyframeData data = KeyframeData.Read(file);
            var shape = data == null ? null : data.Shape();
            if (shape == null || location == null || width == null || height == null || anchorScale == null || anchorList == null)
                return false;
            foreach (var row in shape)
            {
                Timecode time = data.Time(row.Key);
                double sizeX, sizeY, locX, locY;
                Utilities.AnchorData[] anchors = Utilities.AutoFitBezierCurve(row.Value, out sizeX, out sizeY, out locX, out locY);
                anchorList.SetValueAtTime(time, Utilities.EncodeAnchorData4BzmaskingPlugin(anchors));
                width.SetValueAtTime(time, sizeX);
                height.SetValueAtTime(time, sizeY);
                anchorScale.SetValueAtTime(time, new OFXDouble2D { X = sizeX, Y = sizeY });
                location.SetValueAtTime(time, new OFXDouble2D { X = locX, Y = locY });
            }
            clipSize = new OFXInteger2D { X = data.Width, Y = data.Height };
            return true;
        }
    }
}
