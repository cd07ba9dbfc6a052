namespace MotionTrackWindow
{
    /// <summary>Feature tracker of the Motion Tracker plug-in; the value is its "Tracker" parameter.</summary>
    public enum TrackerAlgorithm
    {
        SAD = 0,
        Hybrid = 1,
        LK = 2,
    }

    /// <summary>Geometric model of the tracked motion; the value is the tracker's "MotionModel" parameter.</summary>
    public enum GtModelAlgorithm
    {
        Translation = 0,
        RigidMotion = 1,
        Similarity = 2,
        Affine = 3,
        Homography = 4,
    }

    /// <summary>
    /// Result a tracking plug-in writes back into "Status" or "StartIntTrk_n". 3 and 4 are the
    /// request values and 10 and above select a mask, so the codes leave them out.
    /// </summary>
    public enum ReturnCode
    {
        RC_Ok = 0,
        RC_OkButModelSwitch = 1,
        RC_UserCancel = 2,
        RC_UnableToFindModel = 5,
        RC_LowTrackCount = 6,
        RC_NoImageData = 7,
        RC_UnknownError = 8,
        RC_WrongImageFormat = 9,
    }

    /// <summary>State of a stretch of frames on the progress bar.</summary>
    public enum FrameStatus
    {
        NotAnalyzed,
        NoMotionVectors,
        LowPrecision,
        HasMotionVectors,
        ManuallyAdjusted,
    }

    /// <summary>Menu tags: 0 to 2 name the effect to add, 3 + k names bezier mask k of a Masking effect.</summary>
    public enum AddFX
    {
        AddPiP = 0,
        AddStabilize = 1,
        AddBzMask = 2,
        UseMochaShape = 8,
        UseMochaTxt = 9,
    }
}
