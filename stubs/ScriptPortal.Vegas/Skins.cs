// Stand-in for the host's skin library (ScriptPortal.MediaSoftware.Skins): the colours of the
// host's dark skin that the modules read.
using System.Drawing;

namespace ScriptPortal.MediaSoftware.Skins
{
    public static class Skins
    {
        public static class Colors
        {
            /// <summary>
            /// These colours are fixed in this stub. They stay the same whatever DARK_UI_MODE is
            /// set to.
            /// </summary>
            public static Color WindowBackground { get; } = Color.FromArgb(0x2D, 0x2D, 0x30);
            public static Color ControlDarkDark { get; } = Color.FromArgb(0x2D, 0x2D, 0x30);
            public static Color ControlDark { get; } = Color.FromArgb(0x25, 0x25, 0x26);
            public static Color ControlLight { get; } = Color.FromArgb(0x3E, 0x3E, 0x42);
            public static Color ControlLightLight { get; } = Color.FromArgb(0x5A, 0x5A, 0x5E);
            public static Color Background { get; } = Color.FromArgb(0x1E, 0x1E, 0x1E);
            public static Color ButtonHighlight { get; } = Color.FromArgb(0x50, 0x50, 0x56);
            public static Color HighlightText { get; } = Color.FromArgb(0x00, 0x7A, 0xCC);
            public static Color ButtonText { get; } = Color.FromArgb(0xE0, 0xE0, 0xE0);
            public static Color GrayText { get; } = Color.FromArgb(0x80, 0x80, 0x80);
            public static Color IconOutline { get; } = Color.FromArgb(0x1E, 0x1E, 0x1E);
            public static Color IconBase { get; } = Color.FromArgb(0xE0, 0xE0, 0xE0);
            public static Color IconGray { get; } = Color.FromArgb(0x80, 0x80, 0x80);
        }
    }
}
