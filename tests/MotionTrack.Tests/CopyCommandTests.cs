/*
 * Tests the MotionTrackWindow commands that turn a source effect's shapes into masks of the
 * bzmasking effect, and the Utilities helpers behind them. Host builds a project with one video
 * event and, optionally, a source effect. Invoke initializes a fresh MotionTrackingHolder and
 * raises the named command, and P fetches an OFX parameter by name and casts it. Assertions read
 * the added masking effect's parameters, the undo history and the logged messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MotionTrackWindow;
using ScriptPortal.Vegas;
using Xunit;

// The host stand-in is one static Vegas.COM, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MotionTrack.Tests
{
    public class CopyCommandTests
    {
        const string bzMaskingFxId = "{Svfx:com.ellanix:bzmasking}";

        // A host with the module loaded and one 10 s video event at the cursor, carrying the source effect.
        internal static (Vegas, VideoEvent, Effect) Host(string sourceFxId, bool selected = true)
        {
            Vegas vegas = new Vegas();
            VideoTrack track = new VideoTrack(vegas.Project, -1, "Video");
            vegas.Project.Tracks.Add(track);
            VideoEvent clip = new VideoEvent(vegas.Project, new Timecode(), Timecode.FromFrames(300), "clip") { Selected = selected };
            track.Events.Add(clip);
            // With a null ID no effect is added and source is null, which the failure and
            // nearest-event tests rely on.
            Effect source = sourceFxId == null ? null : clip.Effects.AddEffect(vegas.VideoFX.FindChildByUniqueID(sourceFxId));
            return (vegas, clip, source);
        }

        static void Invoke(Vegas vegas, string command)
        {
            MotionTrackingHolder holder = new MotionTrackingHolder();
            holder.InitializeModule(vegas);
            // Single throws unless exactly one command has this name.
            holder.GetCustomCommands().Cast<CustomCommand>().Single(c => c.Name == command).RaiseInvoked();
        }

        static T P<T>(Effect fx, string name) where T : OFXParameter
        {
            // The cast throws if the parameter has another type.
            return (T)fx.OFXEffect.FindParameterByName(name);
        }

        [Fact]
        public void CopyShapeToBzMask_StaticShape_FillsAtMostFiveMasksOfANewMaskingEffect()
        {
            var (vegas, clip, source) = Host(Utilities.smartMaskFxId);
            // Six contours in two groups: a 0.2 x 0.1 rectangle, then five triangles.
            string triangles = string.Join("/", Enumerable.Range(0, 5).Select(i => $"0.{i + 1},0.1;0.{i + 2},0.1;0.{i + 1},0.2"));
            // The '|' separates the rectangle's group from the triangles, which are joined by '/'.
            // Triangle i runs 0.(i+1),0.1 → 0.(i+2),0.1 → 0.(i+1),0.2.
            P<OFXCustomParameter>(source, "AnchorList").Value = "0.1,0.9;0.3,0.9;0.3,0.8;0.1,0.8|" + triangles;

            Invoke(vegas, "CopyShapeToBzMask");

            Effect mask = clip.Effects.Single(e => e.PlugIn.UniqueID == bzMaskingFxId);
            Assert.Equal(1, vegas.SelectedEventFxId);
            // Mask slots 0 to 4 are all enabled for the six contours.
            Assert.Equal(new[] { true, true, true, true, true }, Enumerable.Range(0, 5).Select(n => P<OFXBooleanParameter>(mask, "Enable_" + n).Value));
            // The rectangle spans x 0.1..0.3 and y 0.8..0.9, giving width 0.2, height 0.1 and
            // centre y 0.85. Its anchors become box-relative −0.5..0.5 with zero tangents, and y
            // 0.9 maps to +0.5.
            Assert.Equal("-0.5,0.5,0,0,0,0;0.5,0.5,0,0,0,0;0.5,-0.5,0,0,0,0;-0.5,-0.5,0,0,0,0", P<OFXCustomParameter>(mask, "AnchorList_0").Value);
            Assert.Equal(0.2, P<OFXDoubleParameter>(mask, "Width_0").Value, 9);
            Assert.Equal(0.1, P<OFXDoubleParameter>(mask, "Height_0").Value, 9);
            Assert.Equal(0.85, P<OFXDouble2DParameter>(mask, "Location_0").Value.Y, 9);
            Assert.Equal(3, P<OFXChoiceParameter>(mask, "Type_4").Value.Index);
            Assert.False(P<OFXBooleanParameter>(mask, "CurveAnimation_0").Value);
            // The whole command is one undo step named AddMask.
            Assert.Equal(new[] { "AddMask" }, vegas.Project.UndoHistory);
            Assert.Empty(vegas.LoggedEvents);
        }

        [Fact]
        public void MochaApplyBezierMasks_KeyframedMasks_BecomeMaskKeyframesInNormalisedSpace()
        {
            var (vegas, clip, source) = Host(Utilities.mochaFxId);
            OFXStringParameter masks = P<OFXStringParameter>(source, "vegas_masks");
            // A pixel rectangle 192..576 × 108..324 at frame 0, moved 192 px right at frame 12.
            masks.SetValueAtTime(Timecode.FromFrames(0), "[{\"vertices\":[[192,108],[576,108],[576,324],[192,324]]}]");
            masks.SetValueAtTime(Timecode.FromFrames(12), "[{\"vertices\":[[384,108],[768,108],[768,324],[384,324]]}]");

            Invoke(vegas, "mocha_applyBezierMasks");

            Effect mask = clip.Effects.Single(e => e.PlugIn.UniqueID == bzMaskingFxId);
            // The values agree with a 1920 × 1080 frame: centre (384, 216) becomes (0.2, 1 − 0.2 =
            // 0.8), and at frame 12 x is 576 / 1920 = 0.3. There is one location keyframe per mask
            // keyframe.
            List<OFXDouble2DKeyframe> location = P<OFXDouble2DParameter>(mask, "Location_0").Keyframes;
            Assert.Equal(new long[] { 0, 12 }, location.Select(k => k.Time.FrameCount));
            Assert.Equal(0.2, location[0].Value.X, 9);
            Assert.Equal(0.8, location[0].Value.Y, 9);
            Assert.Equal(0.3, location[1].Value.X, 9);
            Assert.Equal(2, P<OFXCustomParameter>(mask, "AnchorList_0").Keyframes.Count);
            // Keyframed shapes switch CurveAnimation on; with one mask in the JSON, Enable_1 stays
            // off.
            Assert.True(P<OFXBooleanParameter>(mask, "CurveAnimation_0").Value);
            Assert.False(P<OFXBooleanParameter>(mask, "Enable_1").Value);
        }

        [Theory]
        [InlineData(false, "{Svfx:host:SmartMask}", "No valid timeline event.")]
        [InlineData(true, null, "No valid FX on event.")]
        public void CopyShapeToBzMask_WithoutSelectedEventOrSourceEffect_AddsNoEffect(bool selected, string sourceFxId, string log)
        {
            // Without a selected event, or with no source effect, the command adds nothing and
            // logs a single message saying which.
            var (vegas, clip, _) = Host(sourceFxId, selected);

            Invoke(vegas, "CopyShapeToBzMask");

            Assert.DoesNotContain(clip.Effects, e => e.PlugIn.UniqueID == bzMaskingFxId);
            Assert.Equal(new[] { log }, vegas.LoggedEvents);
        }

        [Fact]
        public void NearestSelectedEvent_IsTheSelectedVideoEventUnderOrNearestTheCursor()
        {
            var (vegas, clip, _) = Host(null, false);
            Track audio = new AudioTrack(vegas.Project, -1, "Audio");
            vegas.Project.Tracks.Add(audio);
            // The selected audio event covers the cursor but is not a video event.
            audio.Events.Add(new AudioEvent(vegas.Project, new Timecode(), Timecode.FromFrames(900), "voice") { Selected = true });
            VideoEvent far = new VideoEvent(vegas.Project, Timecode.FromFrames(600), Timecode.FromFrames(30), "far") { Selected = true };
            clip.Track.Events.Add(far);
            // With the cursor at frame 100 on the unselected clip, the selected far event at frame
            // 600 is returned. Once the clip under the cursor is selected it wins, and with none
            // selected the result is null.
            vegas.Transport.CursorPosition = Timecode.FromFrames(100);
            Assert.Same(far, Utilities.GetSelectedEventNearestToCursor(vegas));
            clip.Selected = true;
            Assert.Same(clip, Utilities.GetSelectedEventNearestToCursor(vegas));
            clip.Selected = far.Selected = false;
            Assert.Null(Utilities.GetSelectedEventNearestToCursor(vegas));
        }

        [Fact]
        public void AnchorText_DecodesIntoGroupsAndEncodesBack()
        {
            // '|' splits groups, '/' contours and ';' anchors. An anchor has two or six numbers,
            // and a two-number anchor is encoded with zero tangents.
            List<List<List<Utilities.AnchorData>>> groups = Utilities.DecodeAnchorData("0.1,0.2,0,0.5,0,-0.5;0.3,0.4/0.5,0.6|0.7,0.8");

            Assert.Equal(new[] { 2, 1 }, groups.Select(g => g.Count));
            Assert.Equal("0.1,0.2,0,0.5,0,-0.5;0.3,0.4,0,0,0,0", Utilities.EncodeAnchorData4BzmaskingPlugin(groups[0][0].ToArray()));
            // Three numbers fits neither form and throws FormatException.
            Assert.Throws<FormatException>(() => Utilities.DecodeAnchorData("0.1,0.2,0.3"));
        }

        [Fact]
        public void AutoFit_GivesBoxSizeAndCentreAndAnchorsRelativeToThem()
        {
            // Anchors (0.2, 0.4) with in-tangent x 0.1, (0.6, 0.4) and (0.4, 0.5) span a box 0.4
            // wide and 0.1 high, centred at (0.4, 0.45).
            Utilities.AnchorData[] anchors = Utilities.DecodeAnchorData("0.2,0.4,0.1,0,0,0;0.6,0.4;0.4,0.5")[0][0].ToArray();

            Utilities.AnchorData[] fitted = Utilities.AutoFitBezierCurve(anchors, out double w, out double h, out double x, out double y);

            Assert.Equal(new[] { 0.4, 0.1, 0.4, 0.45 }, new[] { w, h, x, y }.Select(v => Math.Round(v, 9)));
            // Fitted anchors are box-relative: (0.2 − 0.4) / 0.4 = −0.5 and (0.4 − 0.45) / 0.1 =
            // −0.5. The tangent is scaled by the width: 0.1 / 0.4 = 0.25.
            Assert.Equal(new[] { -0.5, -0.5, 0.25 }, new[] { fitted[0].X, fitted[0].Y, fitted[0].InX }.Select(v => Math.Round(v, 9)));
            Assert.Equal(new[] { 0.0, 0.5 }, new[] { fitted[2].X, fitted[2].Y }.Select(v => Math.Round(v, 9)));
        }

        [Fact]
        public void MochaJson_PixelsBecomeNormalisedWithYFlipped()
        {
            // Points are divided by 1920 and 1080 with y flipped, so (480, 270) becomes (0.25, 1 −
            // 0.25 = 0.75). Tangents are scaled and negated in y without the offset, so (48, 27)
            // becomes (0.025, −0.025).
            List<Utilities.AnchorData[]> masks = Utilities.DecodeJson4BzmaskingPlugin(
                "[{\"vertices\":[[480,270],[960,0]],\"inTangents\":[[48,27],[0,0]]},{\"vertices\":[[0,540]]}]", 1920, 1080);

            Assert.Equal(new[] { 2, 1 }, masks.Select(m => m.Length));
            Assert.Equal(new[] { 0.25, 0.75, 0.025, -0.025, 0.5, 1.0 },
                new[] { masks[0][0].X, masks[0][0].Y, masks[0][0].InX, masks[0][0].InY, masks[0][1].X, masks[0][1].Y }.Select(v => Math.Round(v, 9)));
            Assert.Equal(0.5, masks[1][0].Y, 9);
        }
    }
}
