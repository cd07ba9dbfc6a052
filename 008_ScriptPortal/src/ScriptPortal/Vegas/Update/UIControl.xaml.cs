/*
 * Shows one detected hardware codec vendor entry in a WPF user control: its index, device name and
 * vendor id as eight-digit hex. The constructor loads the markup, sets the localized label, then
 * turns skin colors into WPF brushes and publishes them as resources under fixed keys. The owner
 * calls Update for each entry to refill the text fields. OnRequestNavigate opens a requested URI
 * in an external process.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Navigation;
using Drawing = System.Drawing;
using Skins = ScriptPortal.MediaSoftware.Skins;
using ScriptPortal.Vegas;
using static ScriptPortal.Vegas.Update.HardwareDetectionUpdate;
using System.Diagnostics;


namespace ScriptPortal.Vegas.Update
{
	/// <summary>
	/// Interaction logic for UIControl.xaml
	/// </summary>
	public partial class UIControl : UserControl
	{
		public UIControl()
		{
			// Must run first, because SetupStrings writes to m_UniqueIdText, an element this call
			// creates.
			InitializeComponent();
			SetupStrings();
			SetupSkins();

		}
		private void SetupStrings()
		{
		    m_UniqueIdText.Text = Vegas.LRZ("HardwareDetectionGui.UniqueId");
		}

        private void OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(e.Uri.AbsoluteUri);
            // Marking the event handled stops it from being processed further along its route.
            e.Handled = true;
        }

        public void Update(int nIndex, CS_SFFIO_HARDWARE_CODEC_VENDOR_v2 item)
        {
            m_Number.Text = String.Format("{0}", nIndex);
            m_Factory.Text = item.deviceName;
            m_UniqueIdText.Text = Vegas.LRZ("HardwareDetectionGui.UniqueId");
            // The X8 format pads to eight uppercase hex digits, so 255 becomes "0x000000FF".
            string strUniqueID = "0x" + item.vendorUniqueId.ToString("X8");
            m_UniqueId.Text = String.Format("{0}", strUniqueID);
        }
        private Color GetWPFColor(System.Drawing.Color color)
		{
			// Copies each channel, alpha included, so skin transparency carries over to the WPF
			// color.
			return Color.FromArgb(color.A, color.R, color.G, color.B);
		}

		private void SetupSkins()
		{

			// Retrieve the color information from the skin, and not read it from the windows page
			ColorBG = new SolidColorBrush(GetWPFColor(Skins.Skins.Colors.ControlDarkDark));
			ColorD = new SolidColorBrush(GetWPFColor(Skins.Skins.Colors.ControlDark));
			ColorM = new SolidColorBrush(GetWPFColor(Skins.Skins.Colors.ControlLight));
			ColorL = new SolidColorBrush(GetWPFColor(Skins.Skins.Colors.ControlLightLight));
			ColorEdge = new SolidColorBrush(GetWPFColor(Skins.Skins.Colors.Background));
			ColorHover = new SolidColorBrush(GetWPFColor(Skins.Skins.Colors.ButtonHighlight));
			ColorFocus = new SolidColorBrush(GetWPFColor(Skins.Skins.Colors.HighlightText));
			ColorText = new SolidColorBrush(GetWPFColor(Skins.Skins.Colors.ButtonText));
			ColorTextGrey = new SolidColorBrush(GetWPFColor(Skins.Skins.Colors.GrayText));

			// Publish the skin brushes as resources
			this.Resources["ColorBG"] = ColorBG;
			this.Resources["ColorD"] = ColorD;
			this.Resources["ColorM"] = ColorM;
			this.Resources["ColorL"] = ColorL;
			this.Resources["ColorEdge"] = ColorEdge;
			this.Resources["HoverColor"] = ColorHover;
			this.Resources["FocusColor"] = ColorFocus;
			this.Resources["TextColor"] = ColorText;
			this.Resources["TextColorGrey"] = ColorTextGrey;

			// Scrollbar keys reuse the same brush objects: ColorL for the bar, and ColorD for both
			// the background and the foreground.
			this.Resources["ScrollbarColor"] = ColorL;
			this.Resources["ScrollbarHoverColor"] = ColorHover;
			this.Resources["ScrollbarBackgroundColor"] = ColorD;
			this.Resources["ScrollbarForegroundColor"] = ColorD;

			this.Resources["ScrollArrowColor"] = ColorText;
		}



		/// <summary>
		/// Set by SetupSkins. Assigning a new brush later does not change the resource entry, which
		/// keeps the brush published at setup.
		/// </summary>
		public System.Windows.Media.Brush ColorBG
		{
			get; set;
		}
		public System.Windows.Media.Brush ColorD
		{
			get; set;
		}
		public System.Windows.Media.Brush ColorM
		{
			get; set;
		}
		public System.Windows.Media.Brush ColorL
		{
			get; set;
		}
		public System.Windows.Media.Brush ColorEdge
		{
			get; set;
		}
		public System.Windows.Media.Brush ColorHover
		{
			get; set;
		}
		public System.Windows.Media.Brush ColorFocus
		{
			get; set;
		}
		public System.Windows.Media.Brush ColorText
		{
			get; set;
		}
		public System.Windows.Media.Brush ColorTextGrey
		{
			get; set;
		}
    }
}
