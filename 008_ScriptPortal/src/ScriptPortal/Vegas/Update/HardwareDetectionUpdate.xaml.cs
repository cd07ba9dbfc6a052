/*
 * Hosts the hardware-decoder query screen. It reads the timeout and refresh-cache preferences into
 * input controls and commits them back, asks the host for supported hardware decoders through an
 * unmanaged buffer, and draws one row per device returned. The constructor applies skin brushes
 * and strings, loads preferences, then starts the first query. StartTasks commits the inputs,
 * switches the top row to its loading state and queues the query on the dispatcher; when the query
 * ends, the top row returns to its inputs and rows are added. m_bLoading prevents overlapping
 * queries, and failures become localized message boxes chosen by the returned HRESULT.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using ScriptPortal.MediaSoftware.Skins;
using ScriptPortal.Vegas;
using ScriptPortal.Vegas.VegasUtilities;

namespace ScriptPortal.Vegas.Update
{
		public partial class HardwareDetectionUpdate : System.Windows.Controls.UserControl
		{
			/// <summary>
			/// Bounds in milliseconds that ValidateTimeout clamps the typed timeout to;
			/// DEFAULT_TIMEOUT replaces text that does not parse as an unsigned number.
			/// </summary>
			private const uint MIN_TIMEOUT	= 100;
			private const uint MAX_TIMEOUT	= 10000;
            private const uint DEFAULT_TIMEOUT	= 2000;

            /// <summary>
            /// HRESULT codes that TranslateErrorToMsg maps to localized messages; unchecked is
            /// needed because each has the high bit set and so lies above int.MaxValue.
            /// </summary>
            private const int SFFIO_E_INSPECT_HARDWARE_FREEZE                      = unchecked((int)0x80040001);
            private const int SFFIO_E_INSPECT_HARDWARE_CRASHED                     = unchecked((int)0x80040002);
            private const int SFFIO_E_INSPECT_HARDWARE_EXE_NOT_FOUND               = unchecked((int)0x80040003);
            private const int SFFIO_E_INSPECT_HARDWARE_EXE_LAUNCH_FAILED           = unchecked((int)0x80040004);
            private const int SFFIO_E_INSPECT_HARDWARE_CONFIG_PATH_NOT_FOUND       = unchecked((int)0x80040006);
            private const int SFFIO_E_INSPECT_HARDWARE_OUTPUT_NOT_FOUND            = unchecked((int)0x80040007);
            private const int SFFIO_E_INSPECT_HARDWARE_OUTPUT_XML_PARSE_ERROR      = unchecked((int)0x80040008);
            private const int SFFIO_E_INSPECT_HARDWARE_PROCESS_LAUNCH_FAILED       = unchecked((int)0x80040009);
            private const int SFFIO_E_INSPECT_HARDWARE_LOG_WRITE_ERROR             = unchecked((int)0x8004000A);
            private const int SFFIO_E_VEGAS_HW_SUPPORT_CANNOT_QUERY_OS_VERSION     = unchecked((int)0x80040014);
            private const int SFFIO_E_VEGAS_HW_SUPPORT_CANNOT_QUERY_CL_PLATFORMS   = unchecked((int)0x80040015);
            private const int SFFIO_E_VEGAS_HW_SUPPORT_DECODE_QUERY                = unchecked((int)0x80040016);
            private const int SFFIO_E_VEGAS_HW_SUPPORT_CREATE_DXGI_FACTORY         = unchecked((int)0x80040017);
            private const int SFFIO_E_VEGAS_HW_SUPPORT_ENUM_DXGI_ADAPTERS          = unchecked((int)0x80040018);

            /// <summary>
            /// COUNT is not a vendor: its value, 5, sizes the buffer that receives decoder entries.
            /// </summary>
            public enum CS_SFFIO_HARDWARE_CODEC_VENDOR
            {
                SFFIO_HARDWARE_CODEC_VENDOR_NONE        = 0,
                SFFIO_HARDWARE_CODEC_VENDOR_AUTO        = 1,
                SFFIO_HARDWARE_CODEC_VENDOR_INTEL       = 2,
                SFFIO_HARDWARE_CODEC_VENDOR_AMD         = 3,
                SFFIO_HARDWARE_CODEC_VENDOR_NVIDIA      = 4,
                SFFIO_HARDWARE_CODEC_VENDOR_COUNT       = 5
            };

            const int CS_SFFIO_MAX_DEVICE_NAME_LENGTH  = 128;

            /// <summary>
            /// Sequential Unicode layout, with the name inlined as a fixed 128-character field,
            /// gives each entry a fixed size; Marshal.SizeOf reports that size and
            /// GetHardwareInfoTask uses it as the stride through the native buffer.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
			public struct CS_SFFIO_HARDWARE_CODEC_VENDOR_v2
			{
                public CS_SFFIO_HARDWARE_CODEC_VENDOR   vendorType;
                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CS_SFFIO_MAX_DEVICE_NAME_LENGTH)]
                public string                           deviceName;
                public UInt32                           vendorUniqueId;
            };

            private Task<List<CS_SFFIO_HARDWARE_CODEC_VENDOR_v2>> task_HWDUpdate;

            private Vegas myVegas;
            private int m_IN_SizeOfSupportedHWDecoders = (int)CS_SFFIO_HARDWARE_CODEC_VENDOR.SFFIO_HARDWARE_CODEC_VENDOR_COUNT; // Buffer sized enough to hold all Supported HW Decoders.
			private List<CS_SFFIO_HARDWARE_CODEC_VENDOR_v2> HWVendorList;
			/// <summary>
			/// Number of valid entries in HWVendorList; it is reset to 0 at the start of each
			/// query, so a failed query leaves no rows to draw.
			/// </summary>
			private	int m_HWVendorsCount;
			/// <summary>
			/// Session copies of the timeout and refresh-cache settings; GetPrefs and SavePrefs
			/// fill them and the query reads them.
			/// </summary>
			private	UInt32 m_CopyTimeoutInMSCopy = 1000;
            private bool m_bCopyRefreshCache = true;
            /// <summary>
            /// True from StartTasks until results are drawn; StartTasks returns early while it is
            /// set, so repeated clicks do not start overlapping queries.
            /// </summary>
            private bool m_bLoading;
			
			public HardwareDetectionUpdate(Vegas vegas)
			{
				myVegas = vegas;

				InitializeComponent();

				SetupSkins();
				SetupStrings();
				GetPrefs(); // Must run before StartTasks 
				// GetPrefs fills the timeout box and checkbox from stored preferences before
				// StartTasks calls SavePrefs, which reads those controls back; in the reverse
				// order, the controls' initial values would be written over the stored
				// preferences.
				StartTasks();
			}

            private void SetupStrings()
            {
                m_BtnUpdate.ToolTip = Vegas.LRZ("HardwareDetectionGui.UpdateToolTip");
            }

			private async void GetHardwareInfo()
			{
				// Queued on the dispatcher at Background priority, so the query, the row building
				// and the m_bLoading reset all run on the UI thread that the control updates need.
				await Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(async () => {
					 await GetHardwareInfoTask();
					 UpdateUserInterfaceWithHWResults(true);
					 m_bLoading = false;

					 }));

			}

			private async Task GetHardwareInfoTask()
			{
				m_HWVendorsCount = 0;
                // Starts at 5; the native call writes back through this variable, and
                // copiedVendors is sized from the value it returns.
                int IN_SizeOfSupportedHWDecoders = m_IN_SizeOfSupportedHWDecoders;
				int numberCopied = 0;

				CS_SFFIO_HARDWARE_CODEC_VENDOR_v2[] vendors = new CS_SFFIO_HARDWARE_CODEC_VENDOR_v2[IN_SizeOfSupportedHWDecoders];
				int vendorSize = Marshal.SizeOf(typeof(CS_SFFIO_HARDWARE_CODEC_VENDOR_v2));
				// Unmanaged block with room for 5 entries; the finally block frees it on both
				// success and failure.
				IntPtr vendorBuffer = Marshal.AllocHGlobal(vendorSize * IN_SizeOfSupportedHWDecoders);
				IntPtr ptr = vendorBuffer;

				try
				{
                    long HResult = 0;
					// The refresh flag is passed as the inverse of the checkbox setting, and the
					// timeout is passed as an int.
					myVegas.GetSupportedHardwareDecodersEx(out IN_SizeOfSupportedHWDecoders, vendorBuffer, out numberCopied, (int)m_CopyTimeoutInMSCopy, !m_bCopyRefreshCache, out HResult);
                    if( HResult != 0 )
                    {
                        Exception supportedHardwareException = new Exception();
                        // A nonzero result is carried into a new exception by setting its private
                        // _HResult field through reflection, so the catch below can read it back
                        // as ex.HResult and pick a message.
                        supportedHardwareException.GetType()
	                                .GetField("_HResult", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
		                            .SetValue(supportedHardwareException, (int)HResult);

                        throw supportedHardwareException;
                    }

					ptr = vendorBuffer;

					// Entries lie back to back, vendorSize bytes apart; only numberCopied are read,
					// and that count must not exceed the five slots that vendors and the buffer
					// hold.
					for (int i = 0; i < numberCopied; i++)
					{
						vendors[i] = (CS_SFFIO_HARDWARE_CODEC_VENDOR_v2)Marshal.PtrToStructure(ptr, typeof(CS_SFFIO_HARDWARE_CODEC_VENDOR_v2));
						ptr += vendorSize;
					}

					// Slots past numberCopied keep default values and are never drawn, because the
					// UI loop stops at m_HWVendorsCount.
					CS_SFFIO_HARDWARE_CODEC_VENDOR_v2[] copiedVendors = new CS_SFFIO_HARDWARE_CODEC_VENDOR_v2[IN_SizeOfSupportedHWDecoders];
					for (int i = 0; i < numberCopied; i++)
					{
                        copiedVendors[i].deviceName = string.Copy(vendors[i].deviceName);
                        copiedVendors[i].vendorType = vendors[i].vendorType;
						copiedVendors[i].vendorUniqueId = vendors[i].vendorUniqueId;
					}
                    m_HWVendorsCount = numberCopied;
					// change the copied array to a List
					HWVendorList = copiedVendors.ToList(); // Will only be garbage if m_HWVendorsCount before was not set when an exception is thrown

				}
				catch (Exception ex) // Any issue with API was tripped, process should still have released memory allocated
				{	
					// On failure the button is re-enabled and the HRESULT is mapped to a message;
					// returning leaves m_HWVendorsCount at 0, so the caller then draws no rows.
					m_BtnUpdate.IsEnabled = true;
                    String errMsg = TranslateErrorToMsg(ex.HResult);
					ShowErrorMessage(errMsg, Vegas.LRZ("HardwareDetectionGui.ErrorMsgTitle"));
					return;
				}
				finally
				{
					Marshal.FreeHGlobal(vendorBuffer);
				}
			}

			private void UpdateUserInterfaceWithHWResults(bool bFinishedGatheringResults)
			{
				// Always activated regardless of HW Devices were found to be activated by the OS.
				m_BtnUpdate.IsEnabled = true;

				m_TextTitle.Text = "";
				UpdateUppermostUIRowControlsState(bFinishedGatheringResults);
				// One row is appended per found device, numbered from 1; for example, two devices
				// give rows 1 and 2.
				for (int i = 0; i < m_HWVendorsCount; i++)
				{
					UIControl uiControl = new UIControl();
					m_Layout.Children.Add(uiControl);
					uiControl.Update(i+1, HWVendorList[i]);
				}
			}

            private void StartTasks()
            {
				if ( m_bLoading )
				{
					return;
				}
				m_bLoading = true;
                m_TextTitle.Text = Vegas.LRZ("HardwareDetectionGui.Loading");
                // m_bLoading was just set, so this passes false, which shows the loading title and
                // hides the timeout and checkbox controls.
                UpdateUppermostUIRowControlsState(!m_bLoading);
                // Commits the typed timeout and checkbox state into the session fields before the
                // query reads them.
                SavePrefs();

                m_BtnUpdate.IsEnabled = false;

                // Rows from the previous run are removed before new ones are appended.
                m_Layout.Children.Clear();

                if (task_HWDUpdate == null || task_HWDUpdate.IsCompleted)
                {
					// A fresh list replaces the old one before the query refills it.
					HWVendorList = new List<CS_SFFIO_HARDWARE_CODEC_VENDOR_v2>();
					GetHardwareInfo();
                }
            }

			private void UpdateUppermostUIRowControlsState(bool bFinishedGatheringResults)
			{
				// true shows the timeout and refresh-cache inputs and hides the title; false does
				// the reverse.
				switch( bFinishedGatheringResults )
				{
					case true:
						m_TextTitle.Visibility = Visibility.Hidden;
						m_InputParmLabel.Visibility = Visibility.Visible;
						m_TimeoutLabel.Visibility = Visibility.Visible;
						m_TimeoutVal.Visibility = Visibility.Visible;
						m_RefreshCacheCheckbox.Visibility = Visibility.Visible;
						break;
					default:
						m_TextTitle.Visibility = Visibility.Visible;
						m_InputParmLabel.Visibility = Visibility.Hidden;
						m_TimeoutLabel.Visibility = Visibility.Hidden;
						m_TimeoutVal.Visibility = Visibility.Hidden;
						m_RefreshCacheCheckbox.Visibility = Visibility.Hidden;
						break;
				}
			}

			private string TranslateErrorToMsg(int HResult)
			{
				String Msg = "";
				// Codes not listed here fall to the generic message; default sits mid-switch but
				// only matches values that no case matches.
				switch (HResult )
				{
					case SFFIO_E_INSPECT_HARDWARE_FREEZE:
						Msg	= Vegas.LRZ("HardwareDetectionGui.ProcessFreezeMsg");
						break;
					case SFFIO_E_INSPECT_HARDWARE_CRASHED:
						Msg = Vegas.LRZ("HardwareDetectionGui.ProcessCrashMsg");
						break;
					case SFFIO_E_INSPECT_HARDWARE_EXE_NOT_FOUND:
						Msg = Vegas.LRZ("HardwareDetectionGui.EXENotFoundMsg");
						break;
					case SFFIO_E_INSPECT_HARDWARE_EXE_LAUNCH_FAILED:
						Msg = Vegas.LRZ("HardwareDetectionGui.EXELaunchFailedMsg");
						break;
					default:
                        Msg = Vegas.LRZ("HardwareDetectionGui.GenericErrorMsg");
						break;
					case SFFIO_E_INSPECT_HARDWARE_CONFIG_PATH_NOT_FOUND:
						Msg = Vegas.LRZ("HardwareDetectionGui.ConfigFolderNotFoundMsg");
						break;
					case SFFIO_E_INSPECT_HARDWARE_OUTPUT_NOT_FOUND:
						Msg = Vegas.LRZ("HardwareDetectionGui.OutputNotFoundMsg");
						break;
					case SFFIO_E_INSPECT_HARDWARE_OUTPUT_XML_PARSE_ERROR:
						Msg = Vegas.LRZ("HardwareDetectionGui.OutputXMLParseErrorMsg");
						break;
					case SFFIO_E_INSPECT_HARDWARE_PROCESS_LAUNCH_FAILED:
						Msg = Vegas.LRZ("HardwareDetectionGui.ProcessLaunchFailedMsg");
						break;
					case SFFIO_E_INSPECT_HARDWARE_LOG_WRITE_ERROR:
						Msg = Vegas.LRZ("HardwareDetectionGui.LogWriteErrorMsg");
						break;

					// DECODE TESTS ERROR MESSAGES
					case SFFIO_E_VEGAS_HW_SUPPORT_CANNOT_QUERY_OS_VERSION:
						Msg = Vegas.LRZ("HardwareDetectionGui.OSVersionQueryFailureMsg");
						break;
					case SFFIO_E_VEGAS_HW_SUPPORT_CANNOT_QUERY_CL_PLATFORMS:
						Msg = Vegas.LRZ("HardwareDetectionGui.CLPatformQueryFailureMsg");
						break;
					case SFFIO_E_VEGAS_HW_SUPPORT_DECODE_QUERY:
						Msg = Vegas.LRZ("HardwareDetectionGui.DecodeQueryExceptionErrorMsg");
						break;
					case SFFIO_E_VEGAS_HW_SUPPORT_CREATE_DXGI_FACTORY:
						Msg = Vegas.LRZ("HardwareDetectionGui.DXGIFactoryFailureMsg");
						break;
					case SFFIO_E_VEGAS_HW_SUPPORT_ENUM_DXGI_ADAPTERS:
						Msg = Vegas.LRZ("HardwareDetectionGui.DXGIAdapterQueryFailureMsg");
						break;
				}
				// Every message starts with the common error text, then a blank line, then the
				// specific message.
				StringBuilder SB = new StringBuilder(Vegas.LRZ("HardwareDetectionGui.ErrorMsg"));
				SB.Append("\n\n");
				SB.Append(Msg);
				return SB.ToString();
			}

			private delegate void ShowErrorMessageDelegate(String msg, String title);
			internal void ShowErrorMessage(String msg, String title)
			{
				// This can be run from async thread, so check for invoke marshalling needs
				if (!this.Dispatcher.CheckAccess())  // CheckAccess returns true if you're on the dispatcher thread
				{  // not original thread, so using Delegate
					this.Dispatcher.BeginInvoke(new ShowErrorMessageDelegate(ShowErrorMessage), new Object[] { msg, title });
				}
				else
				{
                    VegasMessageBoxDialog(title, msg);
				}
			} // ShowErrorMessage

			private bool VegasMessageBoxDialog(String title, String desc, bool showCancel = false, bool yesOrNo = false)
			{
				InformationDialog hardwareDetectionErrorDlg = new InformationDialog(myVegas, false, showCancel,
					yesOrNo, false, false, "", "", false);
				// WasCancelled is reset before showing, so the result reflects only this dialog:
				// true unless the user cancels.
				hardwareDetectionErrorDlg.m_dlgArgs.WasCancelled = false;
				hardwareDetectionErrorDlg.m_dlgArgs.Title = title;
				hardwareDetectionErrorDlg.m_dlgArgs.Description = desc;
				hardwareDetectionErrorDlg.SetupDialogStrings();
				hardwareDetectionErrorDlg.ShowDialog();
				return !hardwareDetectionErrorDlg.m_dlgArgs.WasCancelled;	// False if Vegas Message Box is dismissed.
			}

			public System.Windows.Media.Brush ColorBG { get; set; }
			public System.Windows.Media.Brush ColorD { get; set; }
			public System.Windows.Media.Brush ColorM { get; set; }
			public System.Windows.Media.Brush ColorL { get; set; }
			public System.Windows.Media.Brush ColorEdge { get; set; }
			public System.Windows.Media.Brush ColorHover { get; set; }
			public System.Windows.Media.Brush ColorFocus { get; set; }
			public System.Windows.Media.Brush ColorText { get; set; }
			public System.Windows.Media.Brush ColorTextGrey { get; set; }

			private System.Windows.Media.Color GetWPFColor(System.Drawing.Color color)
			{
				// Copies alpha and the three colour channels unchanged from the skin colour into a
				// WPF colour.
				return System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
			}

			private void SetupSkins()
			{
				// https://docs.microsoft.com/en-us/dotnet/framework/wpf/advanced/wpf-xaml-namespace-and-namespace-mapping-for-wpf-xaml

				ColorBG = new System.Windows.Media.SolidColorBrush(GetWPFColor(Skins.Colors.ControlDarkDark));
				ColorD = new System.Windows.Media.SolidColorBrush(GetWPFColor(Skins.Colors.ControlDark));
				ColorM = new System.Windows.Media.SolidColorBrush(GetWPFColor(Skins.Colors.ControlLight));
				ColorL = new System.Windows.Media.SolidColorBrush(GetWPFColor(Skins.Colors.ControlLightLight));
				ColorEdge = new System.Windows.Media.SolidColorBrush(GetWPFColor(Skins.Colors.Background));
				ColorHover = new System.Windows.Media.SolidColorBrush(GetWPFColor(Skins.Colors.ButtonHighlight));
				ColorFocus = new System.Windows.Media.SolidColorBrush(GetWPFColor(Skins.Colors.HighlightText));
				ColorText = new System.Windows.Media.SolidColorBrush(GetWPFColor(Skins.Colors.ButtonText));
				ColorTextGrey = new System.Windows.Media.SolidColorBrush(GetWPFColor(Skins.Colors.GrayText));

				// Brushes are published under the resource keys the markup looks up; some keys
				// differ from the property names, for example ColorHover is stored as HoverColor.
				Resources["ColorBG"] = ColorBG;
				Resources["ColorD"] = ColorD;
				Resources["ColorM"] = ColorM;
				Resources["ColorL"] = ColorL;
				Resources["ColorEdge"] = ColorEdge;
				Resources["HoverColor"] = ColorHover;
				Resources["FocusColor"] = ColorFocus;
				Resources["TextColor"] = ColorText;
				Resources["TextColorGrey"] = ColorTextGrey;

				// The scrollbar keys reuse the same brushes rather than creating new ones.
				Resources["ScrollbarColor"] = ColorL;
				Resources["ScrollbarHoverColor"] = ColorHover;
				Resources["ScrollbarBackgroundColor"] = ColorD;
				Resources["ScrollbarForegroundColor"] = ColorD;
				Resources["ScrollArrowColor"] = ColorText;
			}

			private void Button_Click(object sender, RoutedEventArgs e)
			{
                // Clicking with both Shift and Ctrl held shows the logging box; any other click
                // collapses it.
                bool bShiftAndCtrl = (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift)) && (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl));
                TextBox_Logging.Visibility = bShiftAndCtrl ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

                try
				{
					StartTasks();
				}
				catch (Exception ex)
				{
                    // Catches exceptions raised synchronously by StartTasks, such as from
                    // SavePrefs; query failures are reported inside GetHardwareInfoTask.
                    String Msg = TranslateErrorToMsg(ex.HResult);
					ShowErrorMessage(Msg, "Error");
				}
			}

		private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
		{
			var scrollViewer = sender as ScrollViewer;

			// With Shift held, or when there is no vertical scrollbar, the wheel scrolls sideways.
			// A forward wheel gives a positive Delta, so the offset decreases toward the left
			// edge; setting Handled stops the default vertical scroll.
			if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift) ||
				scrollViewer.ComputedVerticalScrollBarVisibility == Visibility.Collapsed)
			{
				scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset - e.Delta);
				e.Handled = true;
			}
		}
            private void GetPrefs()
            {
                // Get preference for cache refresh. Cache refresh will slow down API returning device status currency.
                bool b	= myVegas.GetPreference(TPreferenceBOOLType.OptimizeGpuSearchForRefreshCache);
				// The checkbox and the session flag both start from the stored refresh-cache
				// preference.
				m_RefreshCacheCheckbox.IsChecked = b;
				m_bCopyRefreshCache = b;

                // Get preference for the search timeout
                UInt32 timeout = myVegas.GetPreference(TPreferenceUnsignedIntType.OptimizeGpuSearchTimeout);
                m_TimeoutVal.Text = timeout.ToString();
                // Stored as read, without clamping; ValidateTimeout only runs when SavePrefs
                // commits.
                m_CopyTimeoutInMSCopy = timeout;
            }

            private bool ValidateTimeout(ref UInt32 uVal)
            {
                bool bNotOnlyValid = false;
                // Returns true only when the value was out of range and clamped: 50 becomes 100
                // and 20000 becomes 10000, while 500 passes unchanged and returns false.
                if (uVal > MAX_TIMEOUT || uVal < MIN_TIMEOUT) // Out of range, clamp to the limits.
                {
                    uVal = (uVal > MAX_TIMEOUT) ? MAX_TIMEOUT : uVal;
                    uVal = (uVal < MIN_TIMEOUT) ? MIN_TIMEOUT : uVal;
                    bNotOnlyValid = true;

                }
                return bNotOnlyValid;
            }

            private void SavePrefs()
            {
                // Validate timeout number, clamp to the limits and show the corrected value

                bool bShowTimeoutRangeErrorMsgBox = false;
                UInt32 uVal = 0; // Verified as valid or out of range
                {
                    // Text that is empty or not an unsigned number is replaced by DEFAULT_TIMEOUT.
                    if (!UInt32.TryParse(m_TimeoutVal.Text, out uVal))
                    {
                        uVal = DEFAULT_TIMEOUT; // Compromise is default if cannot parse number.
                    }

                    // Commit the value's we're really going to use this session.
                    bShowTimeoutRangeErrorMsgBox = ValidateTimeout(ref uVal);
                    m_CopyTimeoutInMSCopy = uVal;

                    // Commit optimize gpu cache refresh GUI session
                    m_bCopyRefreshCache = m_RefreshCacheCheckbox.IsChecked == true;

                    // Commit preference for next Vegas session.
                    myVegas.SetPreference(TPreferenceBOOLType.OptimizeGpuSearchForRefreshCache, m_RefreshCacheCheckbox.IsChecked == true);
                    // Writes the clamped value to the stored preference, so the next GetPrefs
                    // reads it back.
                    myVegas.SetPreference(TPreferenceUnsignedIntType.OptimizeGpuSearchTimeout, uVal);

                    // Only a clamped value is written back to the box; for example, a typed 50 is
                    // shown as 100 after the save.
                    if (bShowTimeoutRangeErrorMsgBox)
                    {
                        // Update UI widget after setting value
                        m_TimeoutVal.Text = uVal.ToString();
                    }
                }
            }

            private void m_Timeout_PreviewTextInput(object sender, TextCompositionEventArgs e)
            {
                // Marks the input as handled, so WPF drops it, whenever it contains a character
                // outside 0-9; digits pass through to the box.
                e.Handled = IsTextNumeric(e.Text);
            }
            private static bool IsTextNumeric(string str)
            {
                // Matches any single character that is not an ASCII digit.
                Regex reg = new Regex("[^0-9]");
                return reg.IsMatch(str);
            }
            private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
			{
                if (e.Property.Name == "IsVisible")
                {
                    // Hiding the view commits the timeout and checkbox state, so edits persist
                    // without starting a new query.
                    if ( (bool)e.NewValue == false )
                    {
                        SavePrefs();
                    }
                }
            }
		}
}
