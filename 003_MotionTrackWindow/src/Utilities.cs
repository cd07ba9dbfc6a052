using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using ScriptPortal.Vegas;

namespace MotionTrackWindow
{
    /// <summary>
    /// Effect ids, the event lookup of the copy commands and the bezier anchor formats.
    /// Anchor text: an anchor is "x,y,inX,inY,outX,outY" (a point and its two tangents relative
    /// to it; "x,y" alone is a corner without tangents), anchors of a contour are joined by ';',
    /// contours of a group by '/', groups by '|'. Numbers use the invariant culture.
    /// </summary>
    public static class Utilities
    {
        public const string smartMaskFxId = "{Svfx:host:SmartMask}";
        public const string mochaFxId = "{Svfx:mocha:PlanarTracker}";
        /// <summary>Same id as MainWindow.bzMaskingFxId.</summary>
        public const string bzMaskingFxId = "{Svfx:com.ellanix:bzmasking}";

        /// <summary>One bezier anchor: the point and its tangents, relative to the point.</summary>
        public class AnchorData
        {
            public double X, Y, InX, InY, OutX, OutY;
        }

        /// <summary>The selected video event under the cursor, else the selected video event nearest to it; null when none is selected.</summary>
        public static VideoEvent GetSelectedEventNearestToCursor(Vegas vegas)
        {
            Timecode cursor = vegas.Transport.CursorPosition;
            VideoEvent nearest = null;
            long nearestDistance = long.MaxValue;
            foreach (Track track in vegas.Project.Tracks.Where(t => t.IsVideo()))
            {
                foreach (VideoEvent videoEvent in track.Events.OfType<VideoEvent>().Where(e => e.Selected))
                {
                    long distance = cursor < videoEvent.Start ? (videoEvent.Start - cursor).Nanos
                        : cursor > videoEvent.End ? (cursor - videoEvent.End).Nanos : 0;
                    if (distance < nearestDistance)
                    {
                        nearestDistance = distance;
                        nearest = videoEvent;
                    }
                }
            }
            return nearest;
        }

        /// <summary>Groups of contours of anchors from the anchor text; FormatException when it is not that text.</summary>
        public static List<List<List<AnchorData>>> DecodeAnchorData(string text)
        {
            return (text ?? "").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(group => group.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(contour => contour.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(DecodeAnchor).ToList())
                    .ToList())
                .ToList();
        }

        static AnchorData DecodeAnchor(string text)
        {
            double[] v = text.Split(',').Select(s => double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture)).ToArray();
            if (v.Length != 2 && v.Length != 6)
                throw new FormatException("An anchor has 2 or 6 numbers: " + text);
            return v.Length == 2 ? new AnchorData { X = v[0], Y = v[1] }
                : new AnchorData { X = v[0], Y = v[1], InX = v[2], InY = v[3], OutX = v[4], OutY = v[5] };
        }

        /// <summary>One contour in the anchor text, the form of the Masking plug-in's AnchorList_n.</summary>
        public static string EncodeAnchorData4BzmaskingPlugin(AnchorData[] anchors)
        {
            return string.Join(";", anchors.Select(a => string.Join(",",
                new[] { a.X, a.Y, a.InX, a.InY, a.OutX, a.OutY }.Select(v => v.ToString("0.#########", CultureInfo.InvariantCulture)))));
        }

        [DataContract]
        class MochaMask
        {
            [DataMember(Name = "vertices")] public double[][] Vertices = null;
            [DataMember(Name = "inTangents")] public double[][] InTangents = null;
            [DataMember(Name = "outTangents")] public double[][] OutTangents = null;
        }

        /// <summary>
        /// The masks of one keyframe of the mocha effect's "vegas_masks": a JSON array of masks, each
        /// {"vertices":[[x,y],..],"inTangents":[[dx,dy],..],"outTangents":[[dx,dy],..]} in pixels of
        /// the width x height frame with y down (tangents relative to their vertex, optional). Each
        /// mask becomes anchors normalised to 0..1 with y up.
        /// </summary>
        public static List<AnchorData[]> DecodeJson4BzmaskingPlugin(string json, int width, int height)
        {
            MochaMask[] masks;
            using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(json ?? "")))
                masks = (MochaMask[])new DataContractJsonSerializer(typeof(MochaMask[])).ReadObject(stream);
            return masks.Select(m => (m.Vertices ?? new double[0][]).Select((v, i) => new AnchorData
            {
                X = v[0] / width,
                Y = 1 - v[1] / height,
                InX = Tangent(m.InTangents, i, 0) / width,
                InY = -Tangent(m.InTangents, i, 1) / height,
                OutX = Tangent(m.OutTangents, i, 0) / width,
                OutY = -Tangent(m.OutTangents, i, 1) / height,
            }).ToArray()).ToList();
        }

        static double Tangent(double[][] tangents, int i, int axis)
        {
            return tangents != null && i < tangents.Length ? tangents[i][axis] : 0;
        }

        /// <summary>
        /// Refits anchors given in frame coordinates to the mask's own frame: the location is the
        /// centre of the anchors' bounding box, the size its width and height, and the returned
        /// anchors are relative to the location in units of the size (-0.5..0.5).
        /// </summary>
        public static AnchorData[] AutoFitBezierCurve(AnchorData[] anchors, out double sizeX, out double sizeY, out double locationX, out double locationY)
        {
            sizeX = sizeY = locationX = locationY = 0;
            if (anchors.Length == 0)
                return anchors;
            double minX = anchors.Min(a => a.X), maxX = anchors.Max(a => a.X), minY = anchors.Min(a => a.Y), maxY = anchors.Max(a => a.Y);
            sizeX = maxX - minX;
            sizeY = maxY - minY;
            locationX = (minX + maxX) / 2;
            locationY = (minY + maxY) / 2;
            double cx = locationX, cy = locationY, sx = sizeX > 0 ? sizeX : 1, sy = sizeY > 0 ? sizeY : 1;
            return anchors.Select(a => new AnchorData
            {
                X = (a.X - cx) / sx,
                Y = (a.Y - cy) / sy,
                InX = a.InX / sx,
                InY = a.InY / sy,
                OutX = a.OutX / sx,
                OutY = a.OutY / sy,
            }).ToArray();
        }
    }
}
