// Stand-in for the host's preference ids: the ones the modules read and write.
namespace ScriptPortal.Vegas
{
    public enum TPreferenceBOOLType
    {
        DARK_UI_MODE,
        TimelineBlocker_ShowPowerUserModeDialog,
        OptimizeGpuSearchForRefreshCache,
        OptimizeGpuSearchForRefreshConfirmation,
        TrackingCanModifyKeyframeTime,
    }

    public enum TPreferenceStringType
    {
        PRODUCT_KEY,
    }

    public enum TPreferenceUnsignedIntType
    {
        OptimizeGpuSearchTimeout,
    }
}
