// Stand-in for the host's installed video plug-ins: the VideoFX tree with the OFX plug-ins the
// modules use and the parameters they read and write (name, type, default). The plug-ins' image
// processing (tracking, masking, stabilizing) is a renderer-side engine and is not rebuilt. A
// tracking request (Motion Tracker Status = 3 or 4, Masking StartIntTrk_n = 3) is answered with
// return code 7, "no image data": there is no renderer to hand frames over, so no frame was
// analysed and no keyframe was written.
using System;

namespace ScriptPortal.Vegas
{
    public partial class Vegas
    {
        /// <summary>Return code the plug-ins write back when a tracking request analysed nothing.</summary>
        public const int TrackingNotRun = 7;

        static PlugInNode InstalledVideoFX()
        {
            PlugInNode root = new PlugInNode("Video FX", "");
            const OFXParameterType B = OFXParameterType.Boolean, I = OFXParameterType.Integer, D = OFXParameterType.Double,
                D2 = OFXParameterType.Double2D, I2 = OFXParameterType.Integer2D, C = OFXParameterType.Choice, S = OFXParameterType.String,
                Cu = OFXParameterType.Custom;
            OFXInteger2D hd = new OFXInteger2D { X = 1920, Y = 1080 };

            PlugInNode tracker = root.AddChild(new PlugInNode("HOST Motion Tracker", "{Svfx:de.belrinor:MotionTracker}"))
                .Define("CornerTL", D2, Pt(0.4, 0.6)).Define("CornerTR", D2, Pt(0.6, 0.6))
                .Define("CornerBR", D2, Pt(0.6, 0.4)).Define("CornerBL", D2, Pt(0.4, 0.4))
                .Define("ClipSize", I2, hd).Define("Identifier", I, -1).Define("Direction", I, 1).Define("DetectionRange", I2)
                .Define("Status", I, 0).Define("MotionModel", I, 4).Define("Tracker", I, 1)
                .Define("MaskInvert", B, false).Define("ShowMotionVectors", B, false).Define("MotionVectors", Cu, "");
            // In this stub, every change to a tracker parameter goes through
            // AnswerTrackingRequest, and only a Status of 3 or 4 is rewritten. Any other value,
            // and any other parameter, stays as it was set.
            tracker.ParameterChangedHandler = (fx, p) => AnswerTrackingRequest(p, "Status");

            PlugInNode masking = root.AddChild(new PlugInNode("HOST Masking", "{Svfx:com.ellanix:bzmasking}"));
            for (int n = 0; n < 5; n++)
            {
                masking.Define("Enable_" + n, B, false).Define("CurveAnimation_" + n, B, false).Define("EditMode_" + n, B, true)
                    .Define("Type_" + n, C, 0, "Rectangle", "Ellipse", "Polygon", "Shape")
                    .Define("EditTool_" + n, C, 0, "Select", "Add", "Remove")
                    .Define("ModeTrk_" + n, C, 0, "Translation", "Rigid", "Affine", "Perspective", "Homography")
                    .Define("AnchorList_" + n, Cu, "").Define("Width_" + n, D, 0.25).Define("Height_" + n, D, 0.25)
                    .Define("Angle_" + n, D, 0.0).Define("TrkShear_" + n, D, 0.0)
                    .Define("Location_" + n, D2, Pt(0.5, 0.5)).Define("AnchorScale_" + n, D2, Pt(0.25, 0.25))
                    .Define("DirectionTrk_" + n, C, 0, "Forward", "Backward", "Both", "OneForward", "OneBackward")
                    .Define("KFIntervalTrk_" + n, I, 1).Define("PrecisionTrk_" + n, C, 1, "Fast", "Precise").Define("StartIntTrk_" + n, I, 0);
                for (int k = 0; k < 4; k++)
                    masking.Define("TrkTransformPoints_" + n + k, D2, Pt(0, 0));
            }
            // For Masking, only an integer parameter whose name starts with StartIntTrk_ and whose
            // value is 3 is rewritten. A value of 4 stays, because the 4 case applies only when
            // the trigger is "Status".
            masking.ParameterChangedHandler = (fx, p) => AnswerTrackingRequest(p, "StartIntTrk_");

            root.AddChild(new PlugInNode("HOST Smart Mask", "{Svfx:host:SmartMask}")).Define("AnchorList", Cu, "");
            root.AddChild(new PlugInNode("Mocha Planar Tracker", "{Svfx:mocha:PlanarTracker}"))
                .Define("surfaceTopLeft", D2, Pt(0, 0)).Define("surfaceTopRight", D2, Pt(hd.X, 0))
                .Define("surfaceBottomRight", D2, Pt(hd.X, hd.Y)).Define("surfaceBottomLeft", D2, Pt(0, hd.Y))
                .Define("vegas_masks", S, "");
            root.AddChild(new PlugInNode("HOST Picture in Picture", "{Svfx:com.ellanix:pictureinpicture}"))
                .Define("Mode", C, 0, "Free Form", "Distortion").Define("Location", D2, Pt(0.5, 0.5))
                .Define("Scale", D, 1.0).Define("Rotation", D, 0.0)
                .Define("DistortionTopLeft", D2, Pt(0, 1)).Define("DistortionTopRight", D2, Pt(1, 1))
                .Define("DistortionBottomRight", D2, Pt(1, 0)).Define("DistortionBottomLeft", D2, Pt(0, 0))
                .Define("DistortionHgSize", D2, Pt(hd.X, hd.Y));
            root.AddChild(new PlugInNode("HOST Flicker Reducer", "{Svfx:de.belrinor:FlickerReducer}"))
                .Define("UseMotion", B, false).Define("MotionOffset", D2, Pt(0, 0)).Define("MotionAngle", D, 0.0);
            root.AddChild(new PlugInNode("HOST Stabilize", "{Svfx:de.belrinor:Stabilize}"))
                .Define("ExternalMotion", B, false).Define("Translation", D2, Pt(0, 0)).Define("Rotation", D, 0.0).Define("Zoom", D, 1.0);
            root.AddChild(new PlugInNode("HOST Time Warp", "{Svfx:de.belrinor:TimeWarp}")).Define("BufferPoints", Cu, "");
            root.AddChild(new PlugInNode("HOST Lens Correction", "{Svfx:de.belrinor:LensCorrection}"));
            root.AddChild(new PlugInNode("HOST Mesh Warp", "{Svfx:de.belrinor:MeshWarp}"));
            return root;
        }

        static OFXDouble2D Pt(double x, double y)
        {
            return new OFXDouble2D { X = x, Y = y };
        }

        static void AnswerTrackingRequest(OFXParameter parameter, string trigger)
        {
            OFXIntegerParameter request = parameter as OFXIntegerParameter;
            // The value is replaced inside the change handler itself. A caller that sets 3 and
            // reads the parameter straight back already sees 7, with no analysis in between.
            if (request != null && request.Name.StartsWith(trigger, StringComparison.Ordinal) && (request.Value == 3 || (request.Value == 4 && trigger == "Status")))
                request.Value = TrackingNotRun;
        }
    }
}
