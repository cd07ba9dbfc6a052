/*
 * Holds shared WPF brushes for the window's theme, built from the host skin's System.Drawing
 * colors. SetupSkins converts each skin color with GetWPFColor and assigns a new SolidColorBrush
 * to every static property. Until it runs, each property is null, so it must be called before any
 * brush is read.
 */
using System.Windows.Media;
using System.Drawing;
using ScriptPortal.MediaSoftware.Skins;

namespace MotionTrackWindow {
    public static class AppColors {
        public static SolidColorBrush ColorLight { get; set; }
        public static SolidColorBrush ColorDark { get; set; }
        public static SolidColorBrush ColorMedium { get; set; }
        public static SolidColorBrush ColorText { get; set; }
        public static SolidColorBrush ColorHover { get; set; }
        public static SolidColorBrush ColorFocus { get; set; }
        public static SolidColorBrush ColorTextGrey { get; set; }
        public static SolidColorBrush ColorEdge { get; set; }
        public static SolidColorBrush ColorBackground { get; set; }

        // Icons
        public static SolidColorBrush ColorIconOutline { get; set; }
        public static SolidColorBrush ColorIconBase { get; set; }
        public static SolidColorBrush ColorIconGray { get; set; }

        /// <summary>
        /// Copies alpha, red, green and blue byte for byte, so a translucent skin color keeps its
        /// transparency; for example ARGB (200, 45, 45, 45) gives a WPF Color with the same four
        /// bytes.
        /// </summary>
        private static System.Windows.Media.Color GetWPFColor(System.Drawing.Color c) {
            return System.Windows.Media.Color.FromArgb(c.A, c.R, c.G, c.B);
        }

        // Builds the brushes from the current Vegas skin colors
        public static void SetupSkins() {
            // Each call replaces the brushes with new objects, so anything that kept an earlier
            // brush keeps the old color. The property names do not match the skin names one to
            // one: ColorBackground takes ControlDarkDark, while ColorEdge takes the skin's
            // Background color.
            ColorBackground = new SolidColorBrush(GetWPFColor(Skins.Colors.ControlDarkDark));
            ColorDark = new SolidColorBrush(GetWPFColor(Skins.Colors.ControlDark));
            ColorMedium = new SolidColorBrush(GetWPFColor(Skins.Colors.ControlLight));
            ColorLight = new SolidColorBrush(GetWPFColor(Skins.Colors.ControlLightLight));
            ColorEdge = new SolidColorBrush(GetWPFColor(Skins.Colors.Background));
            ColorHover = new SolidColorBrush(GetWPFColor(Skins.Colors.ButtonHighlight));
            ColorFocus = new SolidColorBrush(GetWPFColor(Skins.Colors.HighlightText));
            ColorText = new SolidColorBrush(GetWPFColor(Skins.Colors.ButtonText));
            ColorTextGrey = new SolidColorBrush(GetWPFColor(Skins.Colors.GrayText));
            ColorIconOutline = new SolidColorBrush(GetWPFColor(Skins.Colors.IconOutline));
            ColorIconBase = new SolidColorBrush(GetWPFColor(Skins.Colors.IconBase));
            ColorIconGray = new SolidColorBrush(GetWPFColor(Skins.Colors.IconGray));
        }
    }
}
