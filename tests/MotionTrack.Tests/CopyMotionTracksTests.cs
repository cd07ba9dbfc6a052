/*
 * Tests CopyMotionTracks and MochaExchange, which carry a tracked quadrilateral's corner keyframes
 * onto other effects' parameters and read corner and mask keyframes from After Effects keyframe
 * text files. Tracker uses CopyCommandTests.Host to add a Motion Tracker whose four corners are
 * keyed at frames 0 and 10. The tests copy those corners into a location or into bzmasking masks
 * under each motion model, or back again. Each result is compared with values worked out by hand,
 * and File writes keyframe text to a temp file for the MochaExchange readers.
 */
using System;
using System.IO;
using System.Linq;
using MotionTrackWindow;
using ScriptPortal.Vegas;
using Xunit;

namespace MotionTrack.Tests
{
    public class CopyMotionTracksTests
    {
        const string trackerId = "{Svfx:de.belrinor:MotionTracker}";
        /// <summary>
        /// Square clip size handed to CopyToBzMasking in the model and exact-copy tests.
        /// </summary>
        static readonly OFXInteger2D square = new OFXInteger2D { X = 1000, Y = 1000 };

        static OFXDouble2D Pt(double x, double y) { return new OFXDouble2D { X = x, Y = y }; }

        // A Motion Tracker on a new clip; its corners TL, TR, BR, BL hold the square 0.4..0.6 at frame 0
        // and move(corner) at frame 10.
        static (Vegas, VideoEvent, OFXDouble2DParameter[]) Tracker(Func<OFXDouble2D, OFXDouble2D> move)
        {
            var (vegas, clip, tracker) = CopyCommandTests.Host(trackerId);
            OFXDouble2DParameter[] corners = new[] { "CornerTL", "CornerTR", "CornerBR", "CornerBL" }
                .Select(n => (OFXDouble2DParameter)tracker.OFXEffect.FindParameterByName(n)).ToArray();
            foreach (OFXDouble2DParameter corner in corners)
            {
                // Keying frame 0 with the current value fixes the starting square before frame 10
                // is keyed, giving each corner two keyframes.
                corner.SetValueAtTime(Timecode.FromFrames(0), corner.Value);
                corner.SetValueAtTime(Timecode.FromFrames(10), move(corner.Value));
            }
            return (vegas, clip, corners);
        }

        static Effect Add(Vegas vegas, VideoEvent clip, string id)
        {
            return clip.Effects.AddEffect(vegas.VideoFX.FindChildByUniqueID(id));
        }

        static T P<T>(Effect fx, string name) where T : OFXParameter
        {
            return (T)fx.OFXEffect.FindParameterByName(name);
        }

        static void Near(OFXDouble2D expected, OFXDouble2D actual)
        {
            Assert.Equal(expected.X, actual.X, 6);
            Assert.Equal(expected.Y, actual.Y, 6);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TranslatedQuad_GivesTranslationKeyframesAtTheMappedTimes(bool mocha)
        {
            var (vegas, clip, corners) = Tracker(p => Pt(p.X + 0.1, p.Y - 0.05));
            if (mocha)
            {   // The same track in mocha's convention: pixels, y down.
                // Each keyframe becomes x × 1920 and (1 − y) × 1080 in pixels, so both variants
                // describe the same motion.
                Effect fx = Add(vegas, clip, Utilities.mochaFxId);
                OFXDouble2DParameter[] surface = new[] { "TopLeft", "TopRight", "BottomRight", "BottomLeft" }.Select(n => P<OFXDouble2DParameter>(fx, "surface" + n)).ToArray();
                for (int k = 0; k < 4; k++)
                    foreach (OFXDouble2DKeyframe key in corners[k].Keyframes)
                        surface[k].SetValueAtTime(key.Time, Pt(key.Value.X * 1920, (1 - key.Value.Y) * 1080));
                corners = surface;
            }
            // The picture-in-picture Location (0.2, 0.3) is what the copied motion is anchored to
            // at the target time.
            OFXDouble2DParameter location = P<OFXDouble2DParameter>(Add(vegas, clip, "{Svfx:com.ellanix:pictureinpicture}"), "Location");
            location.Value = Pt(0.2, 0.3);

            // Tracker time frame 4 on the source maps onto frame 20 of the target: frames 0 and 10 become 16 and 26.
            Assert.True(new CopyMotionTracks(1920, 1080, mocha ? 1 : 0, mocha ? 1 : 0).CopyToGenericLocation(corners, Timecode.FromFrames(4), ref location, Timecode.FromFrames(20), true, false));

            // At source frame 4 the corners have moved 0.4 of (0.1, −0.05), that is (0.04, −0.02),
            // while Location is (0.2, 0.3). So frame 0 gives (0.16, 0.32) at frame 16, and frame
            // 10 gives (0.26, 0.27) at frame 26.
            Assert.Equal(new long[] { 16, 26 }, location.Keyframes.Select(k => k.Time.FrameCount));
            Near(Pt(0.16, 0.32), location.Keyframes[0].Value);
            Near(Pt(0.26, 0.27), location.Keyframes[1].Value);
        }

        // The square moved with a perspective distortion: each model keeps its own invariant and no stronger one.
        // Columns: shape kept, side lengths kept, aspect ratio kept, opposite sides parallel, corners reproduced.
        [Theory]
        [InlineData(GtModelAlgorithm.Translation, "11110")]
        [InlineData(GtModelAlgorithm.RigidMotion, "01110")]
        [InlineData(GtModelAlgorithm.Similarity, "00110")]
        [InlineData(GtModelAlgorithm.Affine, "00010")]
        [InlineData(GtModelAlgorithm.Homography, "00001")]
        public void EachModel_KeepsItsInvariantUnderAPerspectiveMotion(GtModelAlgorithm model, string invariants)
        {
            // The motion is a rotation by 0.3 rad, a scale of 1.3 in x and 0.9 in y, a shift, and
            // a division by w = 0.4x + 0.2y + 1. The division makes it projective rather than
            // affine.
            double c = Math.Cos(0.3), s = Math.Sin(0.3);
            Func<OFXDouble2D, OFXDouble2D> transform = p => { double w = 0.4 * p.X + 0.2 * p.Y + 1; return Pt((1.3 * (c * p.X - s * p.Y) + 0.1) / w, (0.9 * (s * p.X + c * p.Y) - 0.05) / w); };
            var (vegas, clip, corners) = Tracker(transform);
            Effect mask = Add(vegas, clip, "{Svfx:com.ellanix:bzmasking}");
            // The mask's own quadrilateral is a parallelogram: sides 0→1 and 3→2 are both (0.2,
            // 0.05), and sides 0→3 and 1→2 are both (−0.05, −0.25). Parallelism can therefore
            // survive any affine map.
            OFXDouble2D[] mine = { Pt(0.1, 0.3), Pt(0.3, 0.35), Pt(0.25, 0.1), Pt(0.05, 0.05) };
            // mine[k] goes to slot slots[k], and the moved points are read back in the same order,
            // so moved[k] pairs with mine[k].
            string[] slots = { "0", "1", "3", "2" };
            for (int k = 0; k < 4; k++)
                P<OFXDouble2DParameter>(mask, "TrkTransformPoints_0" + slots[k]).Value = mine[k];

            Assert.True(CopyMotionTracks.CopyToBzMasking(corners, model, new Timecode(), square, trackerId, mask, 0, new Timecode(), false, true));

            OFXDouble2D[] moved = slots.Select(k => P<OFXDouble2DParameter>(mask, "TrkTransformPoints_0" + k).GetValueAtTime(Timecode.FromFrames(10))).ToArray();
            Func<OFXDouble2D, OFXDouble2D, OFXDouble2D> d = (a, b) => Pt(b.X - a.X, b.Y - a.Y);
            Func<OFXDouble2D[], int, double> side = (q, k) => Math.Sqrt(Math.Pow(d(q[k], q[(k + 1) % 4]).X, 2) + Math.Pow(d(q[k], q[(k + 1) % 4]).Y, 2));
            Func<OFXDouble2D, OFXDouble2D, double> cross = (a, b) => a.X * b.Y - a.Y * b.X;
            Func<double, double, bool> same = (a, b) => Math.Abs(a - b) < 1e-6;
            // The columns, in order, are: every offset from point 0 unchanged (pure translation);
            // all four side lengths unchanged; side ratios unchanged; both pairs of opposite sides
            // parallel (cross product 0); and each point equal to transform applied to it. All are
            // taken at frame 10 and compared within 1e-6.
            bool[] kept =
            {
                Enumerable.Range(1, 3).All(k => same(d(moved[0], moved[k]).X, d(mine[0], mine[k]).X) && same(d(moved[0], moved[k]).Y, d(mine[0], mine[k]).Y)),
                Enumerable.Range(0, 4).All(k => same(side(moved, k), side(mine, k))),
                Enumerable.Range(1, 3).All(k => same(side(moved, k) / side(moved, 0), side(mine, k) / side(mine, 0))),
                same(cross(d(moved[0], moved[1]), d(moved[3], moved[2])), 0) && same(cross(d(moved[0], moved[3]), d(moved[1], moved[2])), 0),
                Enumerable.Range(0, 4).All(k => same(transform(mine[k]).X, moved[k].X) && same(transform(mine[k]).Y, moved[k].Y)),
            };
            Assert.Equal(invariants, string.Concat(kept.Select(b => b ? "1" : "0")));
            Assert.True(P<OFXBooleanParameter>(mask, "Enable_0").Value);
        }

        // On a 1920 x 1080 clip: a shear of 0.2 in pixels moves the mask placed on the default square; a mask at
        // 30 degrees is stretched twice in x. Angle, width, height and shear of the mask after the motion.
        [Theory]
        [InlineData(0.2, 1, 0, 0, 0.2, 0.2, 0.1125)]
        [InlineData(0, 2, 30, 16.1, 0.451, 0.277, -0.2248)]
        public void AffineMotion_MovesTheMaskPoseAsItsShape(double pixelShear, double stretch, double maskAngle, double angle, double width, double height, double shear)
        {
            // The shear term turns 0.2 in pixels into normalised units: 0.2 × 1080 / 1920 = 0.1125
            // of x per unit of y. That is the TrkShear the first row expects, with width and
            // height 0.2.
            var (vegas, clip, corners) = Tracker(p => Pt(0.5 + stretch * (p.X - 0.5) + pixelShear * 1080 / 1920 * (p.Y - 0.5), p.Y));
            Effect mask = Add(vegas, clip, "{Svfx:com.ellanix:bzmasking}");
            P<OFXDoubleParameter>(mask, "Angle_0").Value = maskAngle;

            // The clip size here is 1920 × 1080, unlike the square used in the other tests.
            Assert.True(CopyMotionTracks.CopyToBzMasking(corners, GtModelAlgorithm.Affine, new Timecode(), new OFXInteger2D { X = 1920, Y = 1080 }, trackerId, mask, 0, new Timecode(), false, true));

            // Values at frame 10 are rounded to 1, 3, 3 and 4 decimals to match each row.
            Assert.Equal(new[] { angle, width, height, shear }, new[] { "Angle_0", "Width_0", "Height_0", "TrkShear_0" }
                .Select((n, i) => Math.Round(P<OFXDoubleParameter>(mask, n).GetValueAtTime(Timecode.FromFrames(10)), new[] { 1, 3, 3, 4 }[i])));
        }

        [Fact]
        public void ExactCopyToMask_KeepsKeyframes_AndCopyingBackGivesTheCorners()
        {
            var (vegas, clip, corners) = Tracker(p => Pt(0.9 * p.X + 0.05 * p.Y, p.Y + 0.02 * p.X));
            // An extra bottom-right keyframe at frame 20 gives that corner three keyframe times:
            // 0, 10 and 20.
            corners[2].SetValueAtTime(Timecode.FromFrames(20), Pt(0.7, 0.3));
            Effect mask = Add(vegas, clip, "{Svfx:com.ellanix:bzmasking}");
            for (int k = 0; k < 4; k++) // points of the mask's own, which an exact copy does not follow
                P<OFXDouble2DParameter>(mask, "TrkTransformPoints_2" + k).Value = Pt(0.1 * k, 0.2 + 0.05 * k * k);

            // Passing true where the model test passes false gives the exact copy, here into mask
            // index 2. The mask's bottom-right point, slot 23, takes the corner's keyframes.
            Assert.True(CopyMotionTracks.CopyToBzMasking(corners, GtModelAlgorithm.Homography, new Timecode(), square, trackerId, mask, 2, new Timecode(), true, true));
            Effect tracker = Add(vegas, clip, trackerId);
            OFXDouble2DParameter[] back = new[] { "CornerTL", "CornerTR", "CornerBR", "CornerBL" }.Select(n => P<OFXDouble2DParameter>(tracker, n)).ToArray();
            OFXInteger2DParameter clipSize = P<OFXInteger2DParameter>(tracker, "ClipSize");
            // Copying back writes all four tracker corners at the three keyframe times, each
            // matching what the original corner gives at that time.
            Assert.True(CopyMotionTracks.CopyFromBzMasking(ref back, ref clipSize, mask, 2));

            OFXDouble2DParameter bottomRight = P<OFXDouble2DParameter>(mask, "TrkTransformPoints_23");
            Assert.Equal(3, bottomRight.Keyframes.Count);
            Assert.All(corners[2].Keyframes, f => Near(f.Value, bottomRight.GetValueAtTime(f.Time)));
            for (int k = 0; k < 4; k++)
            {
                Assert.Equal(3, back[k].Keyframes.Count);
                foreach (Timecode time in corners[2].Keyframes.Select(f => f.Time))
                    Near(corners[k].GetValueAtTime(time), back[k].GetValueAtTime(time));
            }
        }

        static string File(string text)
        {
            // Each call writes a new file in the temp folder; '|' in the test text becomes a tab,
            // the field separator of this format.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            System.IO.File.WriteAllText(path, text.Replace("|", "\t"));
            return path;
        }

        /// <summary>
        /// The readers scale by these 25 units per second and the 1000 × 500 source size.
        /// </summary>
        const string header = "Adobe After Effects 8.0 Keyframe Data\n\n|Units Per Second|25\n|Source Width|1000\n|Source Height|500\n\n";

        static string Pin(string corner, string rows)
        {
            // One Corner Pin section for a single corner: its header rows, then frame, x and y
            // pixel rows.
            return $"Effects|Corner Pin #1|{corner} #2\n|Frame|X pixels|Y pixels\n{rows}\n\n";
        }

        [Fact]
        public void MochaKeyframeFile_GivesCornerKeyframesAndClipSize()
        {
            var (vegas, clip, corners) = Tracker(p => p);
            Effect tracker = Add(vegas, clip, trackerId);
            // The reader takes corners in TL, TR, BL, BR order, unlike Tracker's TL, TR, BR, BL.
            // The first Tracker only supplies the host and clip.
            OFXDouble2DParameter[] tlTrBlBr = new[] { "CornerTL", "CornerTR", "CornerBL", "CornerBR" }.Select(n => P<OFXDouble2DParameter>(tracker, n)).ToArray();
            OFXInteger2DParameter clipSize = P<OFXInteger2DParameter>(tracker, "ClipSize");
            string path = File(header + Pin("Upper Left", "|0|100|50\n|1|110|50") + Pin("Upper Right", "|0|900|50\n|1|910|50")
                + Pin("Lower Left", "|0|100|450\n|1|110|450") + Pin("Lower Right", "|0|900|450\n|1|910|450") + "End of Keyframe Data\n");

            Assert.True(MochaExchange.CopyFromMochaKeyframeFile(ref tlTrBlBr, ref clipSize, path));

            // 25 units per second on the 30 fps project: frame 1 is at 40 ms.
            Assert.Equal(new[] { 0.0, 40.0 }, tlTrBlBr[2].Keyframes.Select(k => k.Time.ToMilliseconds()));
            // Pixels are divided by 1000 and 500 with y flipped. Upper-left (100, 50) gives (0.1,
            // 1 − 0.1 = 0.9), and lower-right (910, 450) at frame 1 gives (0.91, 0.1).
            Near(Pt(0.1, 0.9), tlTrBlBr[0].Keyframes[0].Value);
            Near(Pt(0.91, 0.1), tlTrBlBr[3].Keyframes[1].Value);
            Assert.Equal(500, clipSize.Value.Y);
        }

        [Fact]
        public void MochaShapeFile_GivesShapeCornersAndKeyframedShape()
        {
            var (vegas, clip, _) = Tracker(p => p);
            Effect mask = Add(vegas, clip, "{Svfx:com.ellanix:bzmasking}");
            // Slots 00, 01, 03 and 02 serve as top-left, top-right, bottom-right and bottom-left,
            // as in the model test.
            OFXDouble2DParameter[] corners = new[] { "00", "01", "03", "02" }.Select(k => P<OFXDouble2DParameter>(mask, "TrkTransformPoints_" + k)).ToArray();
            OFXDouble2DParameter location = P<OFXDouble2DParameter>(mask, "Location_0"), scale = P<OFXDouble2DParameter>(mask, "AnchorScale_0");
            OFXDoubleParameter width = P<OFXDoubleParameter>(mask, "Width_0"), height = P<OFXDoubleParameter>(mask, "Height_0");
            OFXCustomParameter anchors = P<OFXCustomParameter>(mask, "AnchorList_0");
            // One mask path: the triangle (100,100), (300,100), (300,200) at frame 0, moved 100 px
            // right at frame 5.
            string path = File(header + "Masks|Mask #1|Mask Path\n|Frame|Vertices\n|0|100,100;300,100;300,200\n|5|200,100;400,100;400,200\n\nEnd of Keyframe Data\n");

            Assert.True(MochaExchange.CopyFromMochaShapeFile(ref corners, ref location, ref width, ref height, ref scale, ref anchors, path, out OFXInteger2D size, out bool perspective));

            // The static read takes frame 0. The box 100..300 × 100..200 px gives height 100 / 500
            // = 0.2 and centre (200 / 1000, 1 − 150 / 500) = (0.2, 0.7), and vertices become
            // box-relative with y up. The corners follow the box to frame 5, so top-right is (400
            // / 1000, 1 − 100 / 500) = (0.4, 0.8).
            Assert.Equal("-0.5,0.5,0,0,0,0;0.5,0.5,0,0,0,0;0.5,-0.5,0,0,0,0", anchors.Value);
            Near(Pt(0.2, 0.7), location.Value);
            Assert.Equal(0.2, height.Value, 9);
            Near(Pt(0.4, 0.8), corners[1].Keyframes[1].Value);
            Assert.Equal(new[] { 1000, 500 }, new[] { size.X, size.Y });
            Assert.False(perspective);

            Effect animated = Add(vegas, clip, "{Svfx:com.ellanix:bzmasking}");
            location = P<OFXDouble2DParameter>(animated, "Location_0");
            anchors = P<OFXCustomParameter>(animated, "AnchorList_0");
            // The animated read keys location at each mask frame. Frame 5 at 25 units per second
            // is 200 ms, where the centre is (300 / 1000, 0.7).
            Assert.True(MochaExchange.AnimatedCopyFromMochaShapeFile(ref location, ref width, ref height, ref scale, ref anchors, path, out _));
            Assert.Equal(new[] { 0.0, 200.0 }, location.Keyframes.Select(k => k.Time.ToMilliseconds()));
            Near(Pt(0.3, 0.7), location.Keyframes[1].Value);
            Assert.Equal(2, anchors.Keyframes.Count);
        }

        /// <summary>
        /// Each text breaks the format in its own way: a wrong first line; no Source Height; a
        /// frame number that is not a number; or a three-number vertex with no End of Keyframe Data
        /// line. All three readers must return false on every text.
        /// </summary>
        [Theory]
        [InlineData("Not keyframe data\nEnd of Keyframe Data\n")]
        [InlineData("Adobe After Effects 8.0 Keyframe Data\n|Source Width|1000\nEffects|Corner Pin #1|Upper Left #2\n|0|1|2\nEnd of Keyframe Data\n")]
        [InlineData("Adobe After Effects 8.0 Keyframe Data\n|Source Width|1000\n|Source Height|500\nEffects|Corner Pin #1|Upper Left #2\n|zero|1|2\nEnd of Keyframe Data\n")]
        [InlineData("Adobe After Effects 8.0 Keyframe Data\n|Source Width|1000\n|Source Height|500\nMasks|Mask #1|Mask Path\n|0|1,2,3\n")]
        public void MalformedMochaFile_ReturnsFalseAndChangesNothing(string text)
        {
            var (vegas, clip, corners) = Tracker(p => p);
            Effect mask = Add(vegas, clip, "{Svfx:com.ellanix:bzmasking}");
            OFXDouble2DParameter location = P<OFXDouble2DParameter>(mask, "Location_0"), scale = P<OFXDouble2DParameter>(mask, "AnchorScale_0");
            OFXDoubleParameter width = P<OFXDoubleParameter>(mask, "Width_0"), height = P<OFXDoubleParameter>(mask, "Height_0");
            OFXCustomParameter anchors = P<OFXCustomParameter>(mask, "AnchorList_0");
            OFXInteger2DParameter clipSize = P<OFXInteger2DParameter>(Add(vegas, clip, trackerId), "ClipSize");
            string path = File(text);

            Assert.False(MochaExchange.CopyFromMochaKeyframeFile(ref corners, ref clipSize, path));
            Assert.False(MochaExchange.CopyFromMochaShapeFile(ref corners, ref location, ref width, ref height, ref scale, ref anchors, path, out _, out _));
            Assert.False(MochaExchange.AnimatedCopyFromMochaShapeFile(ref location, ref width, ref height, ref scale, ref anchors, path, out _));

            // The corners keep their two keyframes, and the mask and clip-size parameters stay at
            // their defaults.
            Assert.All(corners, c => Assert.Equal(2, c.Keyframes.Count));
            Assert.All(new OFXParameter[] { location, width, anchors, clipSize }, p => Assert.True(p.IsDefault));
        }
    }
}
