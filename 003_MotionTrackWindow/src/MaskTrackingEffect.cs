/*
 * Pairs an Effect with the indices used to label it in a list. The plug-in's unique ID is read
 * once in the constructor, and ToString uses it to choose the label format.
 */
using System.Globalization;
using ScriptPortal.Vegas;

namespace MotionTrackWindow {
    internal class MaskTrackingEffect {
        int identifier;
        internal int identifier2nd;
        internal string fxType;

        internal Effect Effect { get; set; }

        internal MaskTrackingEffect(int id, Effect fx, int subId = -1) {
            identifier = id;
            identifier2nd = subId;
            Effect = fx;

            // fx and its PlugIn must be non-null, or the constructor throws.
            fxType = fx.PlugIn.UniqueID;
        }

        public override string ToString() {
            if (fxType.Equals(MainWindow.bzMaskingFxId)) {
                // Indices are stored zero-based and shown one-based. For example, id 2 with subId
                // 0 shows as the BzMask label followed by "3.1". With the default subId of -1, the
                // second number shows as 0.
                return string.Format(CultureInfo.CurrentCulture, "{0} {1}.{2}", MainWindow.LRZ("BzMask"), identifier + 1, identifier2nd + 1);
            }
            else if (fxType.Equals(Utilities.mochaFxId)) {
                return string.Format(CultureInfo.CurrentCulture, "{0} {1}", "Mocha", identifier + 1);
            }

            return string.Format(CultureInfo.CurrentCulture, "{0} {1}", MainWindow.LRZ("Mask"), identifier + 1);
        }
    }
}
