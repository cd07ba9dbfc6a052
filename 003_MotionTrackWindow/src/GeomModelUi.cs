/*
 * Wraps a GtModelAlgorithm so that a list can show it through ToString with a localized label.
 */
namespace MotionTrackWindow
{
    internal struct GeomModelUi
    {
        internal GtModelAlgorithm Algorithm { get; set; }
        internal GeomModelUi(GtModelAlgorithm algorithm) : this()
        {
            Algorithm = algorithm;
        }
        public override string ToString()
        {
            // Translation is shown with the "Location" key and RigidMotion with "Rigid". Any value
            // outside the five handled cases shows the fixed, unlocalized text "Not Valid".
            switch (Algorithm)
            {
                case GtModelAlgorithm.Translation:
                    return MainWindow.LRZ("Location");
                case GtModelAlgorithm.RigidMotion:
                    return MainWindow.LRZ("Rigid");
                case GtModelAlgorithm.Similarity:
                    return MainWindow.LRZ("Similarity");
                case GtModelAlgorithm.Affine:
                    return MainWindow.LRZ("Affine");
                case GtModelAlgorithm.Homography:
                    return MainWindow.LRZ("Homography");
                default:
                    return "Not Valid";
            }
        }
    }
}
