using System;
using System.Collections.Generic;
using System.Linq;
using ScriptPortal.Vegas;

namespace MotionTrackWindow
{
    /// <summary>
    /// Transfers tracked motion to other effects. A track is four corner parameters (TL, TR, BR,
    /// BL) with keyframes in effect-local time, normalised 0..1 with y up (mocha: pixels, y down).
    /// For every keyframe time the chosen model (translation, rigid, similarity, affine,
    /// homography) is fitted from the quad at the tracker time to the quad at that time, in
    /// pixels so that angles and scales keep the clip's aspect. A keyframe at tracker time t is
    /// written at eventTime + (t - trackerTime) on the target. An exact copy follows the tracked
    /// quad itself; otherwise the target's own value at eventTime is moved by the fitted motion.
    /// Angles are in degrees, counter-clockwise; shear is the horizontal shear factor after
    /// rotation and scale.
    /// </summary>
    public class CopyMotionTracks
    {
        readonly Frame frame;

        /// <summary>
        /// Clip size in pixels, and the source convention: pixelUnits when the corners are in pixels,
        /// yDown when y grows downwards. (1, 1) is the mocha convention.
        /// </summary>
        public CopyMotionTracks(int clipWidth, int clipHeight, int pixelUnits, int yDown)
        {
            frame = new Frame(clipWidth, clipHeight, pixelUnits != 0, yDown != 0);
        }

        #region Geometry

        struct V
        {
            public double X, Y;
            public V(double x, double y) { X = x; Y = y; }
            public static V operator +(V a, V b) { return new V(a.X + b.X, a.Y + b.Y); }
            public static V operator -(V a, V b) { return new V(a.X - b.X, a.Y - b.Y); }
            public static V operator *(V a, double s) { return new V(a.X * s, a.Y * s); }
        }

        /// <summary>Source convention and clip size; targets are always normalised with y up.</summary>
        sealed class Frame
        {
            readonly double w, h;
            readonly bool pixels, yDown;

            public Frame(double width, double height, bool pixels, bool yDown)
            {
                w = width > 0 ? width : 1;
                h = height > 0 ? height : 1;
                this.pixels = pixels;
                this.yDown = yDown;
            }

            public static Frame Of(double width, double height, string sourceFx)
            {
                bool mocha = sourceFx == Utilities.mochaFxId;
                return new Frame(width, height, mocha, mocha);
            }

            public double W { get { return w; } }
            public double H { get { return h; } }

            public V In(OFXDouble2D p)
            {
                double y = pixels ? p.Y : p.Y * h;
                return new V(pixels ? p.X : p.X * w, yDown ? h - y : y);
            }

            public V FromTarget(OFXDouble2D p) { return new V(p.X * w, p.Y * h); }
            public OFXDouble2D Out(V v) { return new OFXDouble2D { X = v.X / w, Y = v.Y / h }; }
        }

        /// <summary>Position and shape of a mask or image: location in pixels, angle, size (normalised), shear.</summary>
        struct Pose
        {
            public V Location;
            public double Angle, Width, Height, Shear;
        }

        /// <summary>One keyframe time of the track: the quad then and the fitted motion from the quad at tracker time.</summary>
        sealed class Step
        {
            public Timecode Time;
            public V[] Quad;
            public double[] H;
        }

        static V Mean(V[] p)
        {
            return new V(p.Average(v => v.X), p.Average(v => v.Y));
        }

        static V Apply(double[] h, V p)
        {
            double w = h[6] * p.X + h[7] * p.Y + h[8];
            return new V((h[0] * p.X + h[1] * p.Y + h[2]) / w, (h[3] * p.X + h[4] * p.Y + h[5]) / w);
        }

        /// <summary>The linear part of the motion at p: {a, b, c, d} of [[a, b], [c, d]].</summary>
        static double[] Jacobian(double[] h, V p)
        {
            double w = h[6] * p.X + h[7] * p.Y + h[8];
            V q = Apply(h, p);
            return new[] { (h[0] - q.X * h[6]) / w, (h[1] - q.X * h[7]) / w, (h[3] - q.Y * h[6]) / w, (h[4] - q.Y * h[7]) / w };
        }

        /// <summary>[[a, b], [c, d]] = rotation(angle) * scale(sx, sy) * shear: angle in degrees, then sx, sy, shear.</summary>
        static double[] Decompose(double a, double b, double c, double d)
        {
            double sx = Math.Sqrt(a * a + c * c);
            if (sx < 1e-12)
                return new double[] { 0, 0, 0, 0 };
            return new[] { Math.Atan2(c, a) * 180 / Math.PI, sx, (a * d - b * c) / sx, (a * b + c * d) / (sx * sx) };
        }

        static double[] Affine(double a, double b, double c, double d, V from, V to)
        {
            return new[] { a, b, to.X - (a * from.X + b * from.Y), c, d, to.Y - (c * from.X + d * from.Y), 0, 0, 1 };
        }

        /// <summary>Least-squares fit of the model mapping the points a onto b, as a 3x3 matrix.</summary>
        static double[] Fit(GtModelAlgorithm model, V[] a, V[] b)
        {
            V ca = Mean(a), cb = Mean(b);
            if (model == GtModelAlgorithm.Homography)
            {
                double[] h = Homography(a, b);
                if (h != null)
                    return h;
                model = GtModelAlgorithm.Affine;
            }
            if (model == GtModelAlgorithm.Affine)
            {
                double sxx = 0, sxy = 0, syy = 0, qxx = 0, qxy = 0, qyx = 0, qyy = 0;
                for (int i = 0; i < a.Length; i++)
                {
                    V p = a[i] - ca, q = b[i] - cb;
                    sxx += p.X * p.X; sxy += p.X * p.Y; syy += p.Y * p.Y;
                    qxx += q.X * p.X; qxy += q.X * p.Y; qyx += q.Y * p.X; qyy += q.Y * p.Y;
                }
                double det = sxx * syy - sxy * sxy;
                if (Math.Abs(det) > 1e-9 * (sxx * syy + 1e-300))
                    return Affine((qxx * syy - qxy * sxy) / det, (qxy * sxx - qxx * sxy) / det,
                        (qyx * syy - qyy * sxy) / det, (qyy * sxx - qyx * sxy) / det, ca, cb);
                model = GtModelAlgorithm.Similarity;
            }
            if (model == GtModelAlgorithm.Translation)
                return Affine(1, 0, 0, 1, ca, cb);
            double dot = 0, cross = 0, norm = 0;
            for (int i = 0; i < a.Length; i++)
            {
                V p = a[i] - ca, q = b[i] - cb;
                dot += p.X * q.X + p.Y * q.Y;
                cross += p.X * q.Y - p.Y * q.X;
                norm += p.X * p.X + p.Y * p.Y;
            }
            double angle = Math.Atan2(cross, dot);
            double s = model == GtModelAlgorithm.Similarity && norm > 0 ? Math.Sqrt(dot * dot + cross * cross) / norm : 1;
            return Affine(s * Math.Cos(angle), -s * Math.Sin(angle), s * Math.Sin(angle), s * Math.Cos(angle), ca, cb);
        }

        /// <summary>The homography through the four point pairs; null when they are degenerate.</summary>
        static double[] Homography(V[] a, V[] b)
        {
            double[,] m = new double[8, 9];
            for (int i = 0; i < 4; i++)
            {
                double x = a[i].X, y = a[i].Y, u = b[i].X, v = b[i].Y;
                double[] rowU = { x, y, 1, 0, 0, 0, -x * u, -y * u, u }, rowV = { 0, 0, 0, x, y, 1, -x * v, -y * v, v };
                for (int j = 0; j < 9; j++)
                {
                    m[2 * i, j] = rowU[j];
                    m[2 * i + 1, j] = rowV[j];
                }
            }
            for (int col = 0; col < 8; col++)
            {
                int pivot = col;
                for (int r = col + 1; r < 8; r++)
                    if (Math.Abs(m[r, col]) > Math.Abs(m[pivot, col]))
                        pivot = r;
                if (Math.Abs(m[pivot, col]) < 1e-9)
                    return null;
                for (int j = 0; j < 9; j++)
                {
                    double t = m[col, j]; m[col, j] = m[pivot, j]; m[pivot, j] = t;
                }
                for (int r = 0; r < 8; r++)
                {
                    if (r == col)
                        continue;
                    double f = m[r, col] / m[col, col];
                    for (int j = col; j < 9; j++)
                        m[r, j] -= f * m[col, j];
                }
            }
            double[] h = new double[9];
            for (int i = 0; i < 8; i++)
                h[i] = m[i, 8] / m[i, i];
            h[8] = 1;
            return h;
        }

        /// <summary>Pose of a quad (TL, TR, BR, BL in pixels): its centre, the angle and length of its x axis, its height and shear.</summary>
        static Pose PoseOf(V[] q, Frame f)
        {
            V u = (q[1] + q[2] - q[0] - q[3]) * 0.5, v = (q[0] + q[1] - q[3] - q[2]) * 0.5;
            double[] d = Decompose(u.X, v.X, u.Y, v.Y);
            return new Pose { Location = Mean(q), Angle = d[0], Width = d[1] / f.W, Height = d[2] / f.H, Shear = d[3] };
        }

        /// <summary>
        /// The pose moved by the motion h: its shape P = rotation(angle) * scale(width, height in
        /// pixels) * shear, carried by the motion's linear part at the location, decomposed again.
        /// The angle stays within half a turn of the pose's own.
        /// </summary>
        static Pose Move(Pose p, double[] h, Frame f)
        {
            double[] j = Jacobian(h, p.Location);
            double a = p.Angle * Math.PI / 180, c = Math.Cos(a), s = Math.Sin(a), w = p.Width * f.W, hh = p.Height * f.H;
            double p00 = c * w, p01 = c * w * p.Shear - s * hh, p10 = s * w, p11 = s * w * p.Shear + c * hh;
            double[] d = Decompose(j[0] * p00 + j[1] * p10, j[0] * p01 + j[1] * p11, j[2] * p00 + j[3] * p10, j[2] * p01 + j[3] * p11);
            return new Pose { Location = Apply(h, p.Location), Angle = p.Angle + Math.IEEERemainder(d[0] - p.Angle, 360), Width = d[1] / f.W, Height = d[2] / f.H, Shear = d[3] };
        }

        #endregion

        #region Track reading and writing

        static bool Complete(OFXDouble2DParameter[] corners)
        {
            return corners != null && corners.Length >= 4 && corners.Take(4).All(c => c != null);
        }

        static V[] QuadAt(OFXDouble2DParameter[] corners, Timecode time, Frame f)
        {
            return corners.Take(4).Select(c => f.In(c.GetValueAtTime(time))).ToArray();
        }

        /// <summary>The fitted motion at every keyframe time of the corners; null for missing corners or a track without keyframes.</summary>
        static List<Step> Steps(OFXDouble2DParameter[] corners, GtModelAlgorithm model, Timecode trackerTime, Frame f)
        {
            if (!Complete(corners))
                return null;
            List<Timecode> times = corners.Take(4).SelectMany(c => c.Keyframes.Select(k => k.Time)).Distinct().OrderBy(t => t.Nanos).ToList();
            if (times.Count == 0)
                return null;
            V[] q0 = QuadAt(corners, trackerTime, f);
            return times.Select(t =>
            {
                V[] q = QuadAt(corners, t, f);
                return new Step { Time = t, Quad = q, H = Fit(model, q0, q) };
            }).ToList();
        }

        /// <summary>The target time of a track time, or null before the target's start.</summary>
        static Timecode MapTime(Timecode time, Timecode trackerTime, Timecode eventTime)
        {
            Timecode mapped = eventTime + (time - trackerTime);
            return mapped.Nanos < 0 ? null : mapped;
        }

        static T Find<T>(Effect fx, string name) where T : OFXParameter
        {
            return fx == null || fx.OFXEffect == null ? null : fx.OFXEffect.FindParameterByName(name) as T;
        }

        static void WritePose(Pose pose, Timecode time, Frame f, OFXDouble2DParameter location, OFXDoubleParameter angle,
            OFXDoubleParameter width, OFXDoubleParameter height, OFXDoubleParameter shear)
        {
            location.SetValueAtTime(time, f.Out(pose.Location));
            angle.SetValueAtTime(time, pose.Angle);
            width.SetValueAtTime(time, pose.Width);
            height.SetValueAtTime(time, pose.Height);
            shear.SetValueAtTime(time, pose.Shear);
        }

        /// <summary>False for tracking points never set: no keyframes and still at their default (0, 0).</summary>
        static bool IsSet(OFXDouble2DParameter p)
        {
            return p.IsAnimated || p.Value.X != 0 || p.Value.Y != 0;
        }

        static Pose PoseAt(Timecode time, Frame f, OFXDouble2DParameter location, OFXDoubleParameter angle,
            OFXDoubleParameter width, OFXDoubleParameter height, OFXDoubleParameter shear)
        {
            return new Pose
            {
                Location = f.FromTarget(location.GetValueAtTime(time)),
                Angle = angle.GetValueAtTime(time),
                Width = width.GetValueAtTime(time),
                Height = height.GetValueAtTime(time),
                Shear = shear.GetValueAtTime(time),
            };
        }

        /// <summary>Masking ModeTrk choice of a model, as the pane maps it.</summary>
        static int MaskingMode(GtModelAlgorithm model)
        {
            switch (model)
            {
                case GtModelAlgorithm.Translation: return 0;
                case GtModelAlgorithm.RigidMotion: return 1;
                case GtModelAlgorithm.Affine: return 2;
                case GtModelAlgorithm.Homography: return 3;
                default: return 4;
            }
        }

        #endregion

        /// <summary>
        /// Motion into bezier mask maskNo of a Masking effect: the tracking points
        /// TrkTransformPoints_n0..3 and the mask's Location, Angle, Width, Height and TrkShear. A mask
        /// still at its default pose is placed on the tracked quad. applyAllSettings also enables
        /// the mask and sets its tracking mode to the model.
        /// </summary>
        public static bool CopyToBzMasking(OFXDouble2DParameter[] fourCorners, GtModelAlgorithm algorithm, Timecode trackerTime, OFXInteger2D clipSize,
            string sourceFx, Effect bzMaskFx, int maskNo, Timecode eventTime, bool useExactCopies, bool applyAllSettings)
        {
            Frame f = Frame.Of(clipSize.X, clipSize.Y, sourceFx);
            List<Step> steps = Steps(fourCorners, algorithm, trackerTime, f);
            string n = maskNo.ToString();
            OFXDouble2DParameter[] points = new[] { "0", "1", "3", "2" }.Select(k => Find<OFXDouble2DParameter>(bzMaskFx, "TrkTransformPoints_" + n + k)).ToArray();
            OFXDouble2DParameter location = Find<OFXDouble2DParameter>(bzMaskFx, "Location_" + n);
            OFXDoubleParameter angle = Find<OFXDoubleParameter>(bzMaskFx, "Angle_" + n), width = Find<OFXDoubleParameter>(bzMaskFx, "Width_" + n),
                height = Find<OFXDoubleParameter>(bzMaskFx, "Height_" + n), shear = Find<OFXDoubleParameter>(bzMaskFx, "TrkShear_" + n);
            if (steps == null || !Complete(points) || location == null || angle == null || width == null || height == null || shear == null)
                return false;

            V[] q0 = QuadAt(fourCorners, trackerTime, f);
            V[] basePoints = !useExactCopies && points.Any(IsSet) ? points.Select(p => f.FromTarget(p.GetValueAtTime(eventTime))).ToArray() : q0;
            // A mask still at its default pose: centred, upright, 0.25 x 0.25, not animated.
            bool placeOnQuad = !location.IsAnimated && !angle.IsAnimated && !width.IsAnimated && !height.IsAnimated
                && location.Value.X == 0.5 && location.Value.Y == 0.5 && angle.Value == 0 && width.Value == 0.25 && height.Value == 0.25;
            Pose basePose = placeOnQuad ? PoseOf(q0, f) : PoseAt(eventTime, f, location, angle, width, height, shear);
            int written = 0;
            foreach (Step step in steps)
            {
                Timecode time = MapTime(step.Time, trackerTime, eventTime);
                if (time == null)
                    continue;
                for (int k = 0; k < 4; k++)
                    points[k].SetValueAtTime(time, f.Out(Apply(step.H, basePoints[k])));
                WritePose(Move(basePose, step.H, f), time, f, location, angle, width, height, shear);
                written++;
            }
            if (applyAllSettings)
            {
                OFXBooleanParameter enable = Find<OFXBooleanParameter>(bzMaskFx, "Enable_" + n);
                OFXChoiceParameter mode = Find<OFXChoiceParameter>(bzMaskFx, "ModeTrk_" + n);
                if (enable != null)
                    enable.Value = true;
                if (mode != null)
                    mode.Value = Array.Find(mode.Choices, x => x.Index == MaskingMode(algorithm));
            }
            return written > 0;
        }

        /// <summary>
        /// Corners (TL, TR, BR, BL) of a new tracker from bezier mask maskIdx: its tracking points with
        /// their keyframes, or, for a mask that was never tracked, the corners of its box, placed in
        /// the frame of the tracker's ClipSize.
        /// </summary>
        public static bool CopyFromBzMasking(ref OFXDouble2DParameter[] fourCorners, ref OFXInteger2DParameter clipSize, Effect bzMaskFx, int maskIdx)
        {
            string n = maskIdx.ToString();
            OFXDouble2DParameter[] points = new[] { "0", "1", "3", "2" }.Select(k => Find<OFXDouble2DParameter>(bzMaskFx, "TrkTransformPoints_" + n + k)).ToArray();
            OFXDouble2DParameter location = Find<OFXDouble2DParameter>(bzMaskFx, "Location_" + n);
            OFXDoubleParameter angle = Find<OFXDoubleParameter>(bzMaskFx, "Angle_" + n), width = Find<OFXDoubleParameter>(bzMaskFx, "Width_" + n),
                height = Find<OFXDoubleParameter>(bzMaskFx, "Height_" + n);
            if (!Complete(fourCorners) || !Complete(points) || location == null || angle == null || width == null || height == null)
                return false;

            if (points.Any(p => p.IsAnimated))
            {
                foreach (Timecode time in points.SelectMany(p => p.Keyframes.Select(k => k.Time)).Distinct().ToList())
                    for (int k = 0; k < 4; k++)
                        fourCorners[k].SetValueAtTime(time, points[k].GetValueAtTime(time));
            }
            else if (points.Any(IsSet))
            {
                for (int k = 0; k < 4; k++)
                    fourCorners[k].Value = points[k].Value;
            }
            else
            {
                Frame f = new Frame(clipSize == null ? 1 : clipSize.Value.X, clipSize == null ? 1 : clipSize.Value.Y, false, false);
                V c = f.FromTarget(location.Value);
                double a = angle.Value * Math.PI / 180, hw = width.Value * f.W / 2, hh = height.Value * f.H / 2;
                V ux = new V(Math.Cos(a), Math.Sin(a)) * hw, uy = new V(-Math.Sin(a), Math.Cos(a)) * hh;
                V[] box = { c - ux + uy, c + ux + uy, c + ux - uy, c - ux - uy };
                for (int k = 0; k < 4; k++)
                    fourCorners[k].Value = f.Out(box[k]);
            }
            return true;
        }

        /// <summary>The time-warp effect's BufferPoints keyframes between from and to (effect-local) into the tracker's MotionVectors.</summary>
        public static void CopyFromSloMotion(ref OFXCustomParameter bufferPoints, ref OFXCustomParameter motionVectors, Timecode from, Timecode to)
        {
            if (bufferPoints == null || motionVectors == null)
                return;
            Timecode first = from < to ? from : to, last = from < to ? to : from;
            foreach (OFXCustomKeyframe keyframe in bufferPoints.Keyframes.Where(k => k.Time >= first && k.Time <= last).ToList())
                motionVectors.SetValueAtTime(keyframe.Time, keyframe.Value);
        }

        /// <summary>
        /// Motion of the clip, to be compensated, into a Stabilize effect on the same clip: at every
        /// track time the Translation (normalised), Rotation and Zoom that undo the motion of the
        /// quad's centre since the tracker time; ExternalMotion switches the effect to this data.
        /// </summary>
        public static bool CopyToStabilize(OFXDouble2DParameter[] fourCorners, GtModelAlgorithm algorithm, Timecode trackerTime, string sourceFx, Effect stabilizeFx, OFXInteger2D clipSize)
        {
            Frame f = Frame.Of(clipSize.X, clipSize.Y, sourceFx);
            List<Step> steps = Steps(fourCorners, algorithm, trackerTime, f);
            OFXDouble2DParameter translation = Find<OFXDouble2DParameter>(stabilizeFx, "Translation");
            OFXDoubleParameter rotation = Find<OFXDoubleParameter>(stabilizeFx, "Rotation"), zoom = Find<OFXDoubleParameter>(stabilizeFx, "Zoom");
            OFXBooleanParameter external = Find<OFXBooleanParameter>(stabilizeFx, "ExternalMotion");
            if (steps == null || translation == null || rotation == null || zoom == null || external == null)
                return false;
            V c0 = Mean(QuadAt(fourCorners, trackerTime, f));
            foreach (Step step in steps)
            {
                Pose moved = Move(new Pose { Location = c0, Width = 1, Height = 1 }, step.H, f);
                translation.SetValueAtTime(step.Time, f.Out(c0 - moved.Location));
                rotation.SetValueAtTime(step.Time, -moved.Angle);
                zoom.SetValueAtTime(step.Time, 2 / (moved.Width + moved.Height));
            }
            external.Value = true;
            return true;
        }

        /// <summary>
        /// Motion into a picture-in-picture effect. Affine and homography pin its distortion
        /// corners to the quad (Mode Distortion); the other models move its Location, Rotation and
        /// Scale (Mode Free Form). The effect's DistortionHgSize is the clip size.
        /// </summary>
        public static bool CopyToPip(OFXDouble2DParameter[] fourCorners, GtModelAlgorithm algorithm, Timecode trackerTime, string sourceFx, Effect pipFx, Timecode eventTime, bool useExactCopies)
        {
            OFXDouble2DParameter size = Find<OFXDouble2DParameter>(pipFx, "DistortionHgSize");
            OFXChoiceParameter mode = Find<OFXChoiceParameter>(pipFx, "Mode");
            OFXDouble2DParameter[] corners = new[] { "TopLeft", "TopRight", "BottomRight", "BottomLeft" }.Select(k => Find<OFXDouble2DParameter>(pipFx, "Distortion" + k)).ToArray();
            OFXDouble2DParameter location = Find<OFXDouble2DParameter>(pipFx, "Location");
            OFXDoubleParameter rotation = Find<OFXDoubleParameter>(pipFx, "Rotation"), scale = Find<OFXDoubleParameter>(pipFx, "Scale");
            if (size == null || mode == null || !Complete(corners) || location == null || rotation == null || scale == null)
                return false;
            Frame f = Frame.Of(size.Value.X, size.Value.Y, sourceFx);
            List<Step> steps = Steps(fourCorners, algorithm, trackerTime, f);
            if (steps == null)
                return false;

            V[] q0 = QuadAt(fourCorners, trackerTime, f);
            bool distort = algorithm >= GtModelAlgorithm.Affine;
            V[] basePoints = useExactCopies ? q0 : corners.Select(p => f.FromTarget(p.GetValueAtTime(eventTime))).ToArray();
            Pose basePose = new Pose { Location = useExactCopies ? Mean(q0) : f.FromTarget(location.GetValueAtTime(eventTime)), Angle = rotation.GetValueAtTime(eventTime), Width = scale.GetValueAtTime(eventTime), Height = scale.GetValueAtTime(eventTime) };
            int written = 0;
            foreach (Step step in steps)
            {
                Timecode time = MapTime(step.Time, trackerTime, eventTime);
                if (time == null)
                    continue;
                if (distort)
                {
                    for (int k = 0; k < 4; k++)
                        corners[k].SetValueAtTime(time, f.Out(Apply(step.H, basePoints[k])));
                }
                else
                {
                    Pose moved = Move(basePose, step.H, f);
                    location.SetValueAtTime(time, f.Out(moved.Location));
                    rotation.SetValueAtTime(time, moved.Angle);
                    scale.SetValueAtTime(time, (moved.Width + moved.Height) / 2);
                }
                written++;
            }
            mode.Value = Array.Find(mode.Choices, x => x.Index == (distort ? 1 : 0));
            return written > 0;
        }

        /// <summary>
        /// Rigid motion of the quad since the tracker time into a flicker reducer: MotionOffset
        /// (normalised) and MotionAngle. The frame is the ClipSize of the corners' own effect (a
        /// tracker) when it has one, else the corners' units; mocha's corners (surfaceTopLeft...)
        /// are pixels with y down and cannot be normalised without a clip size.
        /// </summary>
        public static bool Copy4MotionCompensation(OFXDouble2DParameter[] fourCorners, Timecode trackerTime, Effect flickerFx, Timecode eventTime)
        {
            bool mocha = fourCorners?[0]?.Name == "surfaceTopLeft";
            OFXInteger2DParameter clipSize = fourCorners?[0]?.Effect.FindParameterByName("ClipSize") as OFXInteger2DParameter;
            if (mocha && clipSize == null)
                return false;
            Frame f = clipSize == null ? new Frame(1, 1, false, false) : new Frame(clipSize.Value.X, clipSize.Value.Y, mocha, mocha);
            List<Step> steps = Steps(fourCorners, GtModelAlgorithm.RigidMotion, trackerTime, f);
            OFXDouble2DParameter offset = Find<OFXDouble2DParameter>(flickerFx, "MotionOffset");
            OFXDoubleParameter angle = Find<OFXDoubleParameter>(flickerFx, "MotionAngle");
            if (steps == null || offset == null || angle == null)
                return false;
            V c0 = Mean(QuadAt(fourCorners, trackerTime, f));
            int written = 0;
            foreach (Step step in steps)
            {
                Timecode time = MapTime(step.Time, trackerTime, eventTime);
                if (time == null)
                    continue;
                Pose moved = Move(new Pose { Location = c0, Width = 1, Height = 1 }, step.H, f);
                offset.SetValueAtTime(time, f.Out(moved.Location - c0));
                angle.SetValueAtTime(time, moved.Angle);
                written++;
            }
            return written > 0;
        }

        /// <summary>
        /// Each keyframe's quad as translation, angle, width, height and shear keyframes (affine
        /// model). An exact copy takes the quad's own pose; otherwise the parameters' values at t1
        /// are moved by the motion since t0.
        /// </summary>
        public void CopyKeyframesParametric(OFXDouble2DParameter[] fourCorners, Timecode t0, Timecode t1, ref OFXDouble2DParameter translation,
            ref OFXDoubleParameter angle, ref OFXDoubleParameter width, ref OFXDoubleParameter height, ref OFXDoubleParameter shear, bool useExactCopies)
        {
            List<Step> steps = Steps(fourCorners, GtModelAlgorithm.Affine, t0, frame);
            if (steps == null || translation == null || angle == null || width == null || height == null || shear == null)
                return;
            Pose basePose = PoseAt(t1, frame, translation, angle, width, height, shear);
            foreach (Step step in steps)
            {
                Timecode time = MapTime(step.Time, t0, t1);
                if (time != null)
                    WritePose(useExactCopies ? PoseOf(step.Quad, frame) : Move(basePose, step.H, frame), time, frame, translation, angle, width, height, shear);
            }
        }

        /// <summary>The quad's rotation into a Double parameter: its own angle (exact copy) or the parameter's value at eventTime plus the rotation since the tracker time.</summary>
        public bool CopyToGenericRotation(OFXDouble2DParameter[] fourCorners, Timecode trackerTime, ref OFXDoubleParameter rotation, Timecode eventTime, bool useExactCopies)
        {
            List<Step> steps = Steps(fourCorners, GtModelAlgorithm.RigidMotion, trackerTime, frame);
            if (steps == null || rotation == null)
                return false;
            double start = rotation.GetValueAtTime(eventTime);
            V c0 = Mean(QuadAt(fourCorners, trackerTime, frame));
            int written = 0;
            foreach (Step step in steps)
            {
                Timecode time = MapTime(step.Time, trackerTime, eventTime);
                if (time == null)
                    continue;
                rotation.SetValueAtTime(time, useExactCopies ? PoseOf(step.Quad, frame).Angle : start + Move(new Pose { Location = c0, Width = 1, Height = 1 }, step.H, frame).Angle);
                written++;
            }
            return written > 0;
        }

        /// <summary>
        /// The quad's centre (or its top-left corner) into a Double2D parameter: the point itself
        /// (exact copy) or the parameter's value at eventTime moved as far as the point moved since
        /// the tracker time.
        /// </summary>
        public bool CopyToGenericLocation(OFXDouble2DParameter[] fourCorners, Timecode trackerTime, ref OFXDouble2DParameter location, Timecode eventTime, bool useCenter, bool useExactCopies)
        {
            List<Step> steps = Steps(fourCorners, GtModelAlgorithm.Translation, trackerTime, frame);
            if (steps == null || location == null)
                return false;
            Func<V[], V> point = q => useCenter ? Mean(q) : q[0];
            V p0 = point(QuadAt(fourCorners, trackerTime, frame)), start = frame.FromTarget(location.GetValueAtTime(eventTime));
            int written = 0;
            foreach (Step step in steps)
            {
                Timecode time = MapTime(step.Time, trackerTime, eventTime);
                if (time == null)
                    continue;
                location.SetValueAtTime(time, frame.Out(useExactCopies ? point(step.Quad) : start + (point(step.Quad) - p0)));
                written++;
            }
            return written > 0;
        }
    }
}
