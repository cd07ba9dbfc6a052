namespace MotionTrackWindow.Properties
{
    internal static class Resources
    {
        /// <summary>
        /// The drag cursor as a .cur file: a blank (fully transparent) 32x32 placeholder, made
        /// here: file header, one directory entry (hotspot 0,0), a 1-bit bitmap header, two
        /// palette entries, the XOR mask (all 0) and the AND mask (all 1).
        /// </summary>
        internal static byte[] drag_4x
        {
            get
            {
                byte[] cur = new byte[22 + 40 + 8 + 128 + 128];
                cur[2] = 2;                 // type: cursor
                cur[4] = 1;                 // one image
                cur[6] = 32;                // width
                cur[7] = 32;                // height
                cur[14] = 0x30; cur[15] = 1; // image size 304 bytes
                cur[18] = 22;               // image offset
                cur[22] = 40;               // BITMAPINFOHEADER size
                cur[26] = 32;               // width
                cur[30] = 64;               // height of XOR plus AND mask
                cur[34] = 1;                // planes
                cur[36] = 1;                // bits per pixel
                for (int i = 22 + 40 + 8 + 128; i < cur.Length; i++)
                    cur[i] = 0xFF;          // AND mask: transparent everywhere
                return cur;
            }
        }
    }
}
