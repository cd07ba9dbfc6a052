/*
 * Builds localized text by adding the prefix "MotionTrackGui." to each id and passing it to the
 * host's LRZ lookup.
 */
using System.Globalization;

namespace MotionTrackWindow
{
    public partial class MainWindow
    {
        internal static string LRZ(string id) { return ScriptPortal.Vegas.Vegas.LRZ("MotionTrackGui." + string.Format(CultureInfo.CurrentCulture, "{0}", id)); }
    }
}
