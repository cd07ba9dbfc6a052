/*
 * Holds one media item's title, full path and thumbnail as plain settable properties with no
 * checks, so each stays null until assigned.
 */
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace ScriptPortal.Vegas.GPCLibrary
{
    public class MediaData
    {
        string _Title;
        string _FullPath;
        BitmapImage _Thumbnail;

        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        public string FullPath
        {
            get { return _FullPath; }
            set { _FullPath = value; }
        }

        public BitmapImage Thumbnail
        {
            get { return _Thumbnail; }
            set { _Thumbnail = value; }
        }
    }
}
