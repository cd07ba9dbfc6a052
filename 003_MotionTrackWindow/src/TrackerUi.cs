/*
 * Wraps a TrackerAlgorithm so that a list shows a localized label for it.
 */
namespace MotionTrackWindow
{
    internal struct TrackerUi
    {
        internal TrackerAlgorithm Algorithm { get; set; }
        internal TrackerUi(TrackerAlgorithm algorithm) : this()
        {
            Algorithm = algorithm;
        }
        public override string ToString()
        {
            // The labels name a trade-off rather than the algorithm: LK maps to "HighPrecision",
            // Hybrid to "Balanced" and SAD to "FastProcessing". Any other value shows "Not Valid".
            switch (Algorithm)
            {
                case TrackerAlgorithm.LK:
                    return MainWindow.LRZ("HighPrecision");
                case TrackerAlgorithm.Hybrid:
                    return MainWindow.LRZ("Balanced");
                case TrackerAlgorithm.SAD:
                    return MainWindow.LRZ("FastProcessing");
                default:
                    return "Not Valid";
            }
        }
    }
}
