/*
 * Runs a motion-tracking panel for the host video editor. It finds the video event under the
 * playback cursor and lists in cbMasks each motion-tracker region, each enabled Bezier mask slot
 * and each Utilities.mochaFxId effect on that event. It runs tracking by writing effect parameters
 * and copies the tracked corners onto other effects or parameters. Host events feed
 * UpdateControlValues, which rebuilds cbMasks only when the clip or the expected entry count
 * changes. Selecting an entry fires MaskSelectionChanged, which sets the buttons, combo boxes,
 * overlay flags and the 100-cell progress bar. ChangePreviewSize lowers the preview settings
 * before tracking, and DoTracking restores them when its resetPreviewSetting argument is true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Xml.Serialization;
using Microsoft.Win32;
using ScriptPortal.Vegas;
using static MotionTrackWindow.CopyMotionTracks;
using static MotionTrackWindow.Utilities;

namespace MotionTrackWindow
{
    public partial class MainWindow : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Coordinate written to all four corners to park a mask outside the frame. Corners are
        /// normalized to 0..1, so -100 always makes PointIsOutside true.
        /// </summary>
        private const double maskOutsidePoint = -100.0;
        private const int ID_TOOLS_VIDEO_MOTIONTRACKING = 0x8301;

        /// <summary>
        /// Undo and redo requests go through these events. KeyDownPress raises them on Ctrl+Z and
        /// Ctrl+Y, and the constructor wires them to HandlePerformUndo and HandlePerformRedo, which
        /// call mProj.Undo and mProj.Redo.
        /// </summary>
        public delegate void PerformUndoEventHandler();
        public delegate void PerformRedoEventHandler();
        public event PerformUndoEventHandler PerformUndo;
        public event PerformRedoEventHandler PerformRedo;

        /// <summary>
        /// Both are set once in the constructor; mProj keeps the project that was open at that
        /// time.
        /// </summary>
        private Vegas mVegas = null;
        private Project mProj = null;

        /// <summary>
        /// Preview size and quality saved by the constructor and again by ChangePreviewSize, then
        /// written back by DoTracking once tracking finishes.
        /// </summary>
        private VideoPreviewSize selectedPreviewSize;
        private VideoRenderQuality selectedPreviewQuality;
        /// <summary>
        /// The user's own TrackingCanModifyKeyframeTime preference. UpdateControlValues forces it
        /// to true while cbMasks has entries; the unload handler and the empty-list path restore
        /// this value.
        /// </summary>
        private bool userKeyframeCursorSetting;

        /// <summary>
        /// Event whose effects are listed, chosen by GetVideoSelectedVideoEvent. It is null when no
        /// video event spans the cursor, and most methods return early or fail in that case.
        /// </summary>
        private VideoEvent mCurrentClip = null;
        /// <summary>
        /// Last slow-motion effect (slowMotionId) on the clip. When it is set, DoTracking copies
        /// that effect's BufferPoints into the tracker and starts it with Status 4 instead of 3.
        /// </summary>
        private Effect fxHavingMotionData = null;
        /// <summary>
        /// Last lens-correction or stabilize effect on the clip, found in AddMask. When it is null,
        /// the newly added tracker is set to apply before pan/crop.
        /// </summary>
        private Effect fxToInsertAfter = null;
        /// <summary>
        /// One corner parameter of the selected entry. Its keyframe times paint the progress bar
        /// and give seekOnProgressBar its snap targets.
        /// </summary>
        private OFXDouble2DParameter oneCornerParameter = null;

        /// <summary>
        /// When true, the next HandleEventChange or HandleProjectPropsChange skips its refresh and
        /// clears the flag.
        /// </summary>
        private bool ignoreNextUpdate = false;
        /// <summary>
        /// False while cbMasks is being cleared and refilled, so that MaskSelectionChanged does not
        /// toggle overlays or write parameters for items in mid-rebuild.
        /// </summary>
        private bool isValidated = false;
        /// <summary>
        /// Set by ChangePreviewSize and cleared by DoTracking. While it is true,
        /// HandleProjectPropsChange does not tear down and rebuild the list.
        /// </summary>
        private bool isTracking = false;
        /// <summary>
        /// Cleared on lost focus, on unload and during RefreshEffects. MotionTrackWindow_MouseEnter
        /// refreshes the controls when it finds the flag cleared.
        /// </summary>
        private bool isFocused = true;

        /// <summary>
        /// Hash code of mCurrentClip, used to detect a clip change and as the key into
        /// regionNumbering and bezierNumbering. It is int.MaxValue when no clip is found and 0
        /// after a project-properties reset.
        /// </summary>
        private int currentMediaId = 0;
        /// <summary>
        /// cbMasks index to restore after each rebuild. Both MaskSelectionChanged and the rebuild
        /// loop update it.
        /// </summary>
        private int selectedMask = 0;
        /// <summary>
        /// Index of the last entry taken from motionTrackerFxList. Those entries are added first,
        /// so AddMask can select a tracker after the rebuild; it is -1 when there are none.
        /// </summary>
        private int lastTrackerMask = 0;

        /// <summary>
        /// Per media id, the next free Identifier for motion-tracker effects. The rebuild keeps it
        /// above every Identifier found on an effect.
        /// </summary>
        private Dictionary<int, int> regionNumbering = null;
        /// <summary>
        /// Per media id, maps the hash code of each masking effect to its display number, so that
        /// number stays the same across rebuilds.
        /// </summary>
        private Dictionary<int, Dictionary<int, int>> bezierNumbering = null;
        /// <summary>
        /// Next candidate display number for a masking effect not yet numbered. It is reset to 0
        /// whenever a new clip is seen.
        /// </summary>
        private int maxBezierNumber;
        /// <summary>
        /// Pointer position when a drag on the transfer button begins. It is non-null only while a
        /// drag is pending, and HandleDrag starts a drag-and-drop only in that case.
        /// </summary>
        private Point? dragStartPoint = null;

        /// <summary>
        /// 100 equal cells; each shows the tracking status of one percent of the clip's length.
        /// </summary>
        private Rectangle[] rectProgress;

        #region FXIDs

        /// <summary>
        /// Label given to the undo blocks that only toggle overlay flags.
        /// </summary>
        static string scriptName = MainWindow.LRZ("Title");
        /// <summary>
        /// Plug-in unique ids, compared with Effect.PlugIn.UniqueID to classify effects.
        /// bzMaskingFxId and stabilizeId are shared with other code in this class.
        /// </summary>
        internal static string bzMaskingFxId = "{Svfx:com.ellanix:bzmasking}";
        /// <summary>
        /// Display name used only in status and log messages.
        /// </summary>
        private const string moTrackFxName = "VEGAS Motion Tracker";
        private const string moTrackFxId = "{Svfx:de.belrinor:MotionTracker}";
        private const string pipFxId = "{Svfx:com.ellanix:pictureinpicture}";
        private const string meshWarpFxId = "{Svfx:de.belrinor:MeshWarp}";
        private const string flickerFxId = "{Svfx:de.belrinor:FlickerReducer}";
        internal static readonly string stabilizeId = "{Svfx:de.belrinor:Stabilize}";
        private const string slowMotionId = "{Svfx:de.belrinor:TimeWarp}";
        private const string lensCorrectionId = "{Svfx:de.belrinor:LensCorrection}";

        #endregion

        #region Setup methods

        // Constructor
        internal MainWindow(Vegas vegas)
        {
            // A null host leaves the control unbuilt, because InitializeComponent is never
            // reached.
            if (vegas == null)
                return;

            // Events
            vegas.TrackEventDataChanged += new EventHandler(HandleEventChange);
            // Changes to event data, event state and project opening all go to HandleEventChange,
            // which rebuilds the entry list through UpdateControlValues.
            vegas.TrackEventStateChanged += new EventHandler(HandleEventChange);
            vegas.ProjectOpened += new EventHandler(HandleEventChange);
            vegas.ProjectPropsChanged += new EventHandler(HandleProjectPropsChange);
            vegas.PlaybackStarted += new EventHandler(HandleEnableButtons);
            vegas.PlaybackStopped += new EventHandler(HandleEnableButtons);
            // Two handlers on the same event run in the order they were added: the list is cleared
            // before HandleEnableButtons checks it, so the track buttons end up disabled.
            vegas.ProjectClosed += new EventHandler(ProjectClosed);
            vegas.ProjectClosed += new EventHandler(HandleEnableButtons);
            this.PerformUndo += new PerformUndoEventHandler(HandlePerformUndo);
            this.PerformRedo += new PerformRedoEventHandler(HandlePerformRedo);

            // Vegas
            mVegas = vegas;
            // These readings come before anything here changes the preview or the preference, so
            // they hold the user's own values for later restoring.
            mProj = mVegas.Project;
            this.selectedPreviewSize = mProj.Preview.PreviewSize;
            this.selectedPreviewQuality = mProj.Preview.RenderQuality;
            this.userKeyframeCursorSetting = mVegas.GetPreference(TPreferenceBOOLType.TrackingCanModifyKeyframeTime);

            // Build GUI
            InitializeComponent();

            // Skins
            SetupSkins();

            // Strings, colors
            SetupStrings();

            // Set buttons
            bBackOne.IsEnabled = false;
            // The track buttons stay disabled until MaskSelectionChanged or HandleEnableButtons
            // finds a trackable entry.
            bBackTrack.IsEnabled = false;
            bTrackAll.IsEnabled = false;
            bForwardOne.IsEnabled = false;
            bForTrack.IsEnabled = false;
            // The numbering dictionaries must exist before UpdateControlValues indexes them by
            // currentMediaId.
            regionNumbering = new Dictionary<int, int>();
            bezierNumbering = new Dictionary<int, Dictionary<int, int>>();
            maxBezierNumber = 0;

            // Intialize progessbar
            rectProgress = new Rectangle[100];
            // Each cell gets its own star-sized column, so all 100 share the grid width equally
            // and cell i maps to percent i of the clip.
            for (int i = 0; i < 100; i++)
            {
                rectProgress[i] = new Rectangle
                {
                    Fill = AppColors.ColorBackground,
                    MinWidth = 1,
                    Margin = new Thickness(0),
                };
                ColumnDefinition col = new ColumnDefinition();
                col.Width = new GridLength(1, GridUnitType.Star);
                this.gProgress.ColumnDefinitions.Add(col);
                this.gProgress.Children.Add(rectProgress[i]);
                Grid.SetColumn(rectProgress[i], i);
            }

            // Load parameters
            UpdateControlValues(true);
            // Picks up a slow-motion effect already on the clip, so that tracking started before
            // any AddMask call still uses its motion data.
            if (mCurrentClip != null)
            {
                fxHavingMotionData = mCurrentClip.Effects.LastOrDefault(
                                  x => x.PlugIn.UniqueID.Equals(slowMotionId, StringComparison.CurrentCulture));
            }


        }

        // Exiting (User hits Escape key)
        internal void MotionTrackWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            // Cancel event handlers
            mVegas.TrackEventDataChanged -= new EventHandler(HandleEventChange);
            // Removing a new delegate instance works because delegates compare equal when target
            // and method match. Each handler added in the constructor is removed here.
            mVegas.TrackEventStateChanged -= new EventHandler(HandleEventChange);
            mVegas.ProjectOpened -= new EventHandler(HandleEventChange);
            mVegas.ProjectPropsChanged -= new EventHandler(HandleProjectPropsChange);
            mVegas.PlaybackStarted -= new EventHandler(HandleEnableButtons);
            mVegas.PlaybackStopped -= new EventHandler(HandleEnableButtons);
            mVegas.ProjectClosed -= new EventHandler(ProjectClosed);
            mVegas.ProjectClosed -= new EventHandler(HandleEnableButtons);
            this.PerformUndo -= new PerformUndoEventHandler(HandlePerformUndo);
            this.PerformRedo -= new PerformRedoEventHandler(HandlePerformRedo);

            // The panel is going away, so later focus-driven refreshes treat it as unfocused.
            isFocused = false;
            try
            {
                // The preference is written only when it differs from the user's saved value, to
                // avoid a needless change.
                if (mVegas.GetPreference(TPreferenceBOOLType.TrackingCanModifyKeyframeTime) != userKeyframeCursorSetting)
                {
                    mVegas.SetPreference(TPreferenceBOOLType.TrackingCanModifyKeyframeTime, userKeyframeCursorSetting);
                }
                // Turns off the host's motion-tracking mode that UpdateControlValues turned on.
                Vegas.COM.SetMotionTrackingMode(false);
                if (this.cbMasks.HasItems)
                {
                    // Clears the forced overlay on every listed effect inside one undo block, so
                    // the host's overlays no longer show once the panel closes.
                    using (UndoBlock undoBlock = new UndoBlock(mVegas.Project, scriptName))
                    {
                        foreach (Object o in this.cbMasks.Items)
                        {
                            MaskTrackingEffect fx = o as MaskTrackingEffect;
                            fx.Effect.ForceShowingOverlayInteract = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors during shutdown are only logged, so unloading always completes.
                Vegas.COM.LogEvent("Warning: Close " + ex.Message);
            }
        }

        internal void Close()
        { }

        // Skins
        private void SetupSkins()
        {
            // AppColors must set up the skin before its colors are read. Each color goes into this
            // control's resources under the key the markup looks up.
            AppColors.SetupSkins();
            this.Resources["ColorBG"] = AppColors.ColorBackground;
            this.Resources["ColorD"] = AppColors.ColorDark;
            this.Resources["ColorM"] = AppColors.ColorMedium;
            this.Resources["ColorL"] = AppColors.ColorLight;
            this.Resources["ColorEdge"] = AppColors.ColorLight;
            this.Resources["HoverColor"] = AppColors.ColorHover;
            this.Resources["FocusColor"] = AppColors.ColorFocus;
            this.Resources["TextColor"] = AppColors.ColorText;
            this.Resources["TextColorGrey"] = AppColors.ColorTextGrey;
            this.Resources["IconOutline"] = AppColors.ColorIconOutline;
            this.Resources["IconBase"] = AppColors.ColorIconBase;
            this.Resources["IconGray"] = AppColors.ColorIconGray;
        }

        // Strings
        private void SetupStrings()
        {
            // Index 1 selects Hybrid, because GetTracker lists SAD, Hybrid, LK in that order.
            this.cbPrecision.ItemsSource = GetTracker();
            this.cbPrecision.SelectedIndex = 1;
            // Index 4 selects Homography, the last of the five models in GetTransformations.
            this.cbMode.ItemsSource = GetTransformations();
            this.cbMode.SelectedIndex = 4;

            tbGuiName.Text = MainWindow.LRZ("Title");

            bAddTipHeader.Text = MainWindow.LRZ("HeaderAddRegion");
            bAddTipText.Text = MainWindow.LRZ("TipAddRegion");
            bRemoveTipHeader.Text = MainWindow.LRZ("HeaderRemoveRegion");
            bRemoveTipText.Text = MainWindow.LRZ("TipRemoveRegion");
            chkMaskInvert.Content = MainWindow.LRZ("MaskInvert");
            chkShowFeatures.Content = MainWindow.LRZ("ShowVectors");
            lOptionPrecision.Text = MainWindow.LRZ("Precision");
            lOptionMode.Text = MainWindow.LRZ("Mode");
            tbProgressbar.Text = MainWindow.LRZ("Progressbar");
            bAttachTipHeader.Text = MainWindow.LRZ("HeaderMotionTrackTransfer");
            bAttachTipText.Text = MainWindow.LRZ("TipMotionTrackTransfer");
            bAttachDragTipHeader.Text = MainWindow.LRZ("HeaderMotionTrackTransferDrag");
            bAttachDragTipText.Text = MainWindow.LRZ("TipMotionTrackTransferDrag");

            bBackTrackTipHeader.Text = MainWindow.LRZ("HeaderBackwardTrack");
            bBackTrackTipText.Text = MainWindow.LRZ("TipBackwardTrack");
            bBackOneTipHeader.Text = MainWindow.LRZ("HeaderTrackOneFrameBack");
            bBackOneTipText.Text = MainWindow.LRZ("TipTrackOneFrameBack");
            bTrackAllTipHeader.Text = MainWindow.LRZ("HeaderTrackBothDirections");
            bTrackAllTipText.Text = MainWindow.LRZ("TipTrackBothDirections");
            bForwardOneTipHeader.Text = MainWindow.LRZ("HeaderTrackOneFrameForward");
            bForwardOneTipText.Text = MainWindow.LRZ("TipTrackOneFrameForward");
            bForTrackTipHeader.Text = MainWindow.LRZ("HeaderForwardTrack");
            bForTrackTipText.Text = MainWindow.LRZ("TipForwardTrack");
            sbStatusText.Text = "";
        }
        #endregion

        /// <summary>
        /// Automatically opens the MotionTrackSubMenu
        /// </summary>
        internal void openAttachMenu()
        {
            // Opens the transfer submenu as if the button had been clicked.
            bAttach.IsSubmenuOpen = true;
        }

        #region Helper methods
        // Show the overlay of the selected tracking FX
        private void showCurrentMotionTrackerOverlay(bool bForceEventSelection)
        {
            // With nothing selected there is no overlay to show.
            if (cbMasks.SelectedItem == null)
            {
                return;
            }
            MaskTrackingEffect maskTrackingFx = cbMasks.SelectedItem as MaskTrackingEffect;
            // Entries for Utilities.mochaFxId effects get no overlay handling.
            if (maskTrackingFx.fxType == Utilities.mochaFxId)
            {
                return;
            }
            bool interactWithCurrentFx = false;
            try
            {
                // Reading ActiveInteract throws once the effect was deleted in the host. The catch
                // rebuilds the list and takes the new selected item, which may be null; the second
                // try then catches that as well.
                interactWithCurrentFx = maskTrackingFx.Effect.ActiveInteract;
            }
            catch (Exception innerException)
            {
                Vegas.COM.LogEvent("Error: " + innerException.Message + "(current FX might be removed)");
                RefreshEffects();
                maskTrackingFx = (MaskTrackingEffect)cbMasks.SelectedItem;
            }
            try
            {
                // The host's effect selection and the forced overlay are changed only when the
                // effect is neither interacting nor already forced, so repeated focus events do
                // not add undo steps.
                if (!interactWithCurrentFx && !maskTrackingFx.Effect.ForceShowingOverlayInteract)
                {
                    Vegas.COM.SetSelectedEventFxId(maskTrackingFx.Effect.Index);
                    using (UndoBlock undoBlock = new UndoBlock(mVegas.Project, scriptName))
                    {
                        maskTrackingFx.Effect.ForceShowingOverlayInteract = true;
                    }
                }
            }
            catch (Exception exception)
            {
                Vegas.COM.LogEvent("Error: " + exception.Message + "(current FX might be removed)");
            }

        }

        /// <summary>
        /// The order is a contract: cbMode indexes 0 and 1 are passed directly as masking mode
        /// choices in DoTracking, and MaskSelectionChanged finds entries by value.
        /// </summary>
        private static GeomModelUi[] GetTransformations()
        {
            GeomModelUi[] transformations = new GeomModelUi[5]{
                new GeomModelUi(GtModelAlgorithm.Translation),
                new GeomModelUi(GtModelAlgorithm.RigidMotion),
                new GeomModelUi(GtModelAlgorithm.Similarity),
                new GeomModelUi(GtModelAlgorithm.Affine),
                new GeomModelUi(GtModelAlgorithm.Homography),
            };

            return transformations;
        }

        /// <summary>
        /// The order sets cbPrecision indexes SAD=0, Hybrid=1, LK=2. DoTracking sends index 0 as
        /// precision choice 0 and every other index as 1.
        /// </summary>
        private static TrackerUi[] GetTracker()
        {
            TrackerUi[] trackers = new TrackerUi[3]{
                new TrackerUi(TrackerAlgorithm.SAD),
                new TrackerUi(TrackerAlgorithm.Hybrid),
                new TrackerUi(TrackerAlgorithm.LK),
            };

            return trackers;
        }

        // Position (and rotation) parameters that can take over the tracked motion
        internal static bool validParameter(OFXParameter parameter, bool lookForRotationalParams)
        {
            // Decides whether a parameter can receive tracked motion. The match is a
            // case-sensitive substring test on the parameter's name or label.
            string name = parameter.Name;
            string label = parameter.Label;
            // A missing label becomes empty so the Contains calls below cannot fail on null.
            if (label == null)
            {
                label = "";
            }
            // The localized word is added to the built-in names. RemoveEmptyEntries drops it if
            // the lookup returns an empty string.
            string[] positionNames = ("Position,Location,Point,Center,XY,Corner," + MainWindow.LRZ("Position")).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // The comparison is on the exact runtime type, so only plain 2D double parameters
            // count as positions. Example: a 2D parameter named "CenterPoint" matches through
            // "Center" and "Point".
            if (parameter.GetType() == typeof(OFXDouble2DParameter))
            {
                foreach (string positionName in positionNames)
                {
                    if (name.Contains(positionName) || label.Contains(positionName))
                    {
                        return true;
                    }
                }
            }
            // Rotation candidates must be single double parameters, and they count only when the
            // caller asks for them. Example: a double labelled "Angle" matches only if
            // lookForRotationalParams is true.
            if (lookForRotationalParams)
            {
                string[] rotationNames = ("Rotation,Angle," + MainWindow.LRZ("Rotation")).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (parameter.GetType() == typeof(OFXDoubleParameter))
                {
                    foreach (string rotationName in rotationNames)
                    {
                        if (name.Contains(rotationName) || label.Contains(rotationName))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        // Update all values
        private void UpdateControlValues(bool firstStart = false)
        {
            // Rebuilds the panel state from the host: finds the clip, gathers its tracking
            // effects, decides whether cbMasks must be rebuilt, refills it, restores the selection
            // and syncs the menus and the keyframe preference. Any exception is reported in the
            // status bar and the log instead of propagating.
            try
            {
                // Get new current clip
                mCurrentClip = GetVideoSelectedVideoEvent(false);

                // Clip data
                bool clipIsNew = false;
                // The three lists default to empty, so with no clip every count below is zero.
                List<Effect> motionTrackerFxList = new List<Effect>();
                List<Effect> mltpMaskV5FxList = new List<Effect>();
                List<Effect> mochaFxList = new List<Effect>();

                // With no clip, the forced overlay of the last selected effect is dropped. The
                // finally block resets the UI even if that effect has vanished.
                if (mCurrentClip == null)
                {
                    MaskTrackingEffect lastFx = cbMasks.SelectedItem as MaskTrackingEffect;
                    try
                    {
                        if (lastFx != null && lastFx.Effect.ActiveInteract)
                            using (UndoBlock undoBlock = new UndoBlock(mVegas.Project, scriptName))
                            {
                                lastFx.Effect.ForceShowingOverlayInteract = false;
                            }
                    }
                    catch (Exception innerException)
                    {
                        Vegas.COM.LogEvent("Error: " + innerException.Message + "(current FX might be removed)");
                    }
                    finally
                    {
                        cbMasks.SelectedIndex = -1;
                        lClipName.Text = MainWindow.LRZ("NoClip");
                        // int.MaxValue differs from any clip hash seen so far, so the next clip
                        // found counts as new.
                        currentMediaId = int.MaxValue;
                        bAttach.IsEnabled = false;
                        chkMaskInvert.IsChecked = false;
                        chkShowFeatures.IsChecked = false;
                    }
                }
                else
                {
                    lClipName.Text = mCurrentClip.ActiveTake != null ? mCurrentClip.ActiveTake.Name : "";

                    // A clip change is detected by comparing hash codes. A new clip forces a full
                    // list rebuild and new numbering keys.
                    if (currentMediaId != mCurrentClip.GetHashCode())
                    {
                        clipIsNew = true;
                    }
                    currentMediaId = mCurrentClip.GetHashCode();

                    // Effects are sorted into three lists by exact plug-in id. Each list keeps the
                    // clip's effect order.
                    mochaFxList = mCurrentClip.Effects.Count > 0 ? mCurrentClip.Effects.Where(x => x.PlugIn.UniqueID.Equals(Utilities.mochaFxId, StringComparison.CurrentCulture)).ToList() : new List<Effect>();
                    mltpMaskV5FxList = mCurrentClip.Effects.Count > 0 ? mCurrentClip.Effects.Where(x => x.PlugIn.UniqueID.Equals(bzMaskingFxId, StringComparison.CurrentCulture)).ToList() : new List<Effect>();
                    motionTrackerFxList = mCurrentClip.Effects.Count > 0 ? mCurrentClip.Effects.Where(x => x.PlugIn.UniqueID.Equals(moTrackFxId, StringComparison.CurrentCulture)).ToList() : new List<Effect>();

                    // added media motiontracking
                    string mediaKeyString = mCurrentClip.ActiveTake != null ? mCurrentClip.ActiveTake.Media.KeyString : "";
                    // Trackers attached to the media are appended after the clip's own. The
                    // pattern test is false when the key string finds no media, which leaves the
                    // list unchanged.
                    if (mVegas.Project.MediaPool[mediaKeyString] is Media mediaObject)
                    {
                        Effect[] motionTrackerFxListFromMedia = mediaObject.Effects.Count > 0 ? mediaObject.Effects.Where(x => x.PlugIn.UniqueID.Contains(moTrackFxId)).ToArray() : new Effect[] { };
                        motionTrackerFxList.AddRange(motionTrackerFxListFromMedia);
                    }
                }

                // Buttons are enabled when a valid clip is selected
                this.IsEnabled = mCurrentClip != null;
                // The add controls, like the whole panel, need a clip to attach a tracker to.
                this.bAdd.IsEnabled = mCurrentClip != null;
                this.bAddMenu.IsEnabled = mCurrentClip != null;

                // Effect selection list
                int nrOfEnabledBzMasks = 0;
                // Each enabled Bezier slot (Enable_0 to Enable_4) of each masking effect becomes
                // its own list entry. Example: slots 0 and 2 on one effect plus slot 1 on another
                // give 3.
                for (int j = 0; j < mltpMaskV5FxList.Count; j++)
                {
                    for (int i = 0; i < 5; i++)
                    {   // Look for the amount of enabled Bezier masks
                        OFXBooleanParameter enableBezier = mltpMaskV5FxList[j].OFXEffect.FindParameterByName("Enable_" + i) as OFXBooleanParameter;
                        if (enableBezier != null && enableBezier.Value) { nrOfEnabledBzMasks += 1; }
                    }
                }
                // The number of entries cbMasks should hold. Comparing it with the current item
                // count catches effects that were added or removed without a clip change.
                int nrOfMltpMasksFxs = motionTrackerFxList.Count + nrOfEnabledBzMasks;
                int nrOfRemainingFxs = nrOfMltpMasksFxs + mochaFxList.Count;

                bool bReplaceCombobox = clipIsNew || nrOfRemainingFxs != cbMasks.Items.Count;
                cbMasks.IsEnabled = nrOfRemainingFxs > 0;
                // Mode and precision apply only to entries that this panel can track, so
                // mocha-only lists leave them disabled.
                cbMode.IsEnabled = nrOfMltpMasksFxs > 0;
                cbPrecision.IsEnabled = nrOfMltpMasksFxs > 0;

                // Recreate masking fx list
                if (clipIsNew)
                {
                    // New-clip setup: transfer buttons follow whether anything is listed, bezier
                    // numbering restarts at 0, and the per-media dictionaries get their keys
                    // before they are indexed below.
                    bAttach.IsEnabled = nrOfRemainingFxs > 0;
                    bAttachDrag.IsEnabled = nrOfRemainingFxs > 0;
                    maxBezierNumber = 0;

                    if (!regionNumbering.ContainsKey(currentMediaId))
                        regionNumbering[currentMediaId] = 0;
                    if (!bezierNumbering.ContainsKey(currentMediaId))
                        bezierNumbering[currentMediaId] = new Dictionary<int, int>();
                }
                if (bReplaceCombobox)
                {
                    // Clearing and refilling fires selection changes. Turning validation off first
                    // makes MaskSelectionChanged return early for them.
                    isValidated = false; // Needs to be called before any actions on cbMasks
                    cbMasks.SelectedIndex = -1;
                    cbMasks.Items.Clear();

                    // Add Motion Tracker FXs to selection list
                    for (int i = 0; i < motionTrackerFxList.Count; i++)
                    {
                        // An Identifier already stored on the effect is kept. The counter is
                        // raised past it, so later new trackers never reuse it.
                        OFXIntegerParameter effectIdParameter = motionTrackerFxList[i].OFXEffect.FindParameterByName("Identifier") as OFXIntegerParameter;

                        if (effectIdParameter != null && effectIdParameter.Value > -1)
                        {
                            cbMasks.Items.Add(new MaskTrackingEffect(effectIdParameter.Value, motionTrackerFxList[i], subId: -1));
                            // Example: counter 2 and Identifier 5 give counter 6; counter 7 and
                            // Identifier 5 leave it at 7.
                            regionNumbering[currentMediaId] = regionNumbering[currentMediaId] > effectIdParameter.Value ?
                                regionNumbering[currentMediaId] : effectIdParameter.Value + 1;
                        }
                        else
                        {
                            // Effects without a valid Identifier get the next counter value for
                            // display. The value is not written back to the effect.
                            cbMasks.Items.Add(new MaskTrackingEffect(regionNumbering[currentMediaId]++, motionTrackerFxList[i], subId: -1));
                        }

                        // On the first build only, the tracker whose overlay is active in the host
                        // becomes the selection. If several are active the last one wins, and
                        // errors reading ActiveInteract are ignored.
                        if (firstStart)
                        {
                            try
                            {
                                if (motionTrackerFxList[i].ActiveInteract)
                                {
                                    selectedMask = cbMasks.Items.Count - 1;
                                }
                            }
                            catch (Exception) { }
                        }
                    }
                    // The tracker entries occupy indexes 0 to this value; -1 means none.
                    lastTrackerMask = cbMasks.Items.Count - 1;

                    // Add Masking v5 FXs to selection list
                    for (int i = 0; i < mltpMaskV5FxList.Count; i++)
                    {   // Get an identifier for each Masking V5 FX
                        // Masking effects are keyed by hash code. A new one gets the lowest free
                        // number at or above maxBezierNumber, so its number survives later
                        // rebuilds.
                        int hashCode = mltpMaskV5FxList[i].GetHashCode();
                        if (!bezierNumbering[currentMediaId].ContainsKey(hashCode))
                        {   // Save a new id for a new Masing V5 FX
                            while (bezierNumbering[currentMediaId].ContainsValue(maxBezierNumber))
                                maxBezierNumber++;
                            bezierNumbering[currentMediaId][hashCode] = maxBezierNumber++;
                        }

                        // When this effect is interacting, StartIntTrk_0 holds 10 plus the slot
                        // last selected, as written by MaskSelectionChanged. Example: 12 means
                        // slot 2.
                        bool needsToSelectNextAddedFx = mltpMaskV5FxList[i].ActiveInteract;
                        int selectedMultipleMaskId = -1;
                        if (needsToSelectNextAddedFx)
                        {   // Find the last current tracked Bezier mask to select the right mask in the combobox
                            OFXIntegerParameter startIntTrk = mltpMaskV5FxList[i].OFXEffect.FindParameterByName("StartIntTrk_0") as OFXIntegerParameter;
                            if (startIntTrk != null && startIntTrk.Value > 9)
                            {
                                selectedMultipleMaskId = startIntTrk.Value - 10;
                            }
                        }

                        // Each enabled slot is listed with subId set to the slot. selectedMask
                        // follows each enabled slot of an interacting effect until the remembered
                        // slot is reached. Example: remembered slot 2 with slots 0, 2, 3 enabled
                        // stops on slot 2's entry; if the remembered slot is disabled, the last
                        // enabled slot wins.
                        for (int j = 0; j < 5; j++)
                        {   // Save infos to add a combobox entry for each enabled bezier mask of Masking v5 FX
                            OFXBooleanParameter enableBezier = mltpMaskV5FxList[i].OFXEffect.FindParameterByName("Enable_" + j) as OFXBooleanParameter;
                            if (enableBezier != null && enableBezier.Value)
                            {
                                cbMasks.Items.Add(new MaskTrackingEffect(bezierNumbering[currentMediaId][hashCode], mltpMaskV5FxList[i], subId: j));
                                if (needsToSelectNextAddedFx && selectedMultipleMaskId > -1)
                                {
                                    if (selectedMultipleMaskId == j)
                                    {   // Select this mask for selection and stop to search for the next one
                                        needsToSelectNextAddedFx = false;
                                    }
                                    selectedMask = cbMasks.Items.Count - 1;
                                }
                            }
                        }
                    }

                    // Add mocha FXs to selection list
                    for (int i = 0; i < mochaFxList.Count; i++)
                    {
                        // Entries for Utilities.mochaFxId effects use the effect's Index in the
                        // chain as their identifier.
                        cbMasks.Items.Add(new MaskTrackingEffect(mochaFxList[i].Index, mochaFxList[i], subId: -1));
                    }
                    // Validation is turned back on before the selection is set, so this assignment
                    // runs MaskSelectionChanged in full and shows the entry's overlay and
                    // settings.
                    isValidated = true;
                    cbMasks.SelectedIndex = selectedMask;

                    // The host's motion-tracking mode is on exactly when something is listed.
                    Vegas.COM.SetMotionTrackingMode(cbMasks.HasItems);
                }

                // Rebuild attach contextmenu
                if (this.bAddMenu.IsEnabled)
                {
                    // The add menu lists source effects of the current clip, so it is rebuilt on
                    // every refresh that has a clip.
                    this.PopulateAddMenu();
                }

                // Generic keyframe mode
                if (this.cbMasks.HasItems)
                {
                    // While entries exist, tracking may move keyframe times; otherwise the user's
                    // own setting is put back if it was changed.
                    mVegas.SetPreference(TPreferenceBOOLType.TrackingCanModifyKeyframeTime, true);
                }
                else if (mVegas.GetPreference(TPreferenceBOOLType.TrackingCanModifyKeyframeTime) != userKeyframeCursorSetting)
                {
                    mVegas.SetPreference(TPreferenceBOOLType.TrackingCanModifyKeyframeTime, userKeyframeCursorSetting);
                }
            }
            catch (Exception exception)
            {
                MessageText("UpdateValues failed: " + exception.Message);
                Vegas.COM.LogEvent("Warning: UpdateValues failed: " + exception.Message);
            }
        }



        /// <summary>
        /// Paints the cells covering a clip-relative frame range, with the end exclusive. Frames
        /// are scaled by 100 / clip length and rounded. Example: a 200-frame clip and frames 50 to
        /// 100 paint cells 25 to 49. With setAllValues all 100 cells are painted.
        /// </summary>
        private void UpdateProgressBar(int rangeStartFrame, int rangeEndFrame, FrameStatus status, bool setAllValues = false)
        {   // Calculate parts based on video length
            // Without a clip the scale is 1, so frame numbers map directly to cells.
            long totalLengthInFrames = 100;
            if (mCurrentClip != null)
            {
                totalLengthInFrames = mCurrentClip.End.FrameCount - mCurrentClip.Start.FrameCount;
            }
            double partsPer100Percent = 100.0 / totalLengthInFrames;
            int firstFrame = ((int)Math.Round(rangeStartFrame * partsPer100Percent));
            // A start before the clip clamps to cell 0, and an end past cell 99 clamps to 100, so
            // the loop stays inside the array.
            if (firstFrame < 0 | setAllValues)
            {
                firstFrame = 0;
            }
            int lastFrame = (int)Math.Round(rangeEndFrame * partsPer100Percent);
            if (lastFrame > 99 | setAllValues)
            {
                lastFrame = 100;
            }

            // Set progress bar
            Brush statusColor = Brushes.Gray;
            // Red means no motion vectors, yellow low precision, green tracked or manually keyed.
            // Not-analyzed and any other status reset to the background color.
            switch (status)
            {
                case FrameStatus.NoMotionVectors:
                    statusColor = Brushes.Red;
                    break;
                case FrameStatus.LowPrecision:
                    statusColor = Brushes.Yellow;
                    break;
                case FrameStatus.HasMotionVectors:
                case FrameStatus.ManuallyAdjusted:
                    statusColor = Brushes.Green;
                    break;
                case FrameStatus.NotAnalyzed:
                default:
                    statusColor = AppColors.ColorBackground;
                    break;
            }

            for (int i = firstFrame; i < lastFrame; i++)
            {
                rectProgress[i].Fill = statusColor;
            }
        }

        // Update the status textbox
        private void UpdateStatusBox(ReturnCode rc, string additionalText = "")
        {
            // Known return codes replace the status text with their localized message. Any other
            // code, such as RC_WrongImageFormat, keeps the previous text, and additionalText is
            // always appended.
            switch (rc)
            {
                case ReturnCode.RC_OkButModelSwitch:
                    sbStatusText.Text = MainWindow.LRZ("RC_OkButModelSwitch");
                    break;
                case ReturnCode.RC_UserCancel:
                    sbStatusText.Text = MainWindow.LRZ("RC_UserCancel");
                    break;
                case ReturnCode.RC_Ok:
                    sbStatusText.Text = MainWindow.LRZ("RC_Ok");
                    break;
                case ReturnCode.RC_UnableToFindModel:
                    sbStatusText.Text = MainWindow.LRZ("RC_UnableToFindModel");
                    break;
                case ReturnCode.RC_LowTrackCount:
                    sbStatusText.Text = MainWindow.LRZ("RC_LowTrackCount");
                    break;
                case ReturnCode.RC_NoImageData:
                    sbStatusText.Text = MainWindow.LRZ("RC_NoImageData");
                    break;
                case ReturnCode.RC_UnknownError:
                    sbStatusText.Text = MainWindow.LRZ("RC_UnknownError");
                    break;
            }
            sbStatusText.Text += additionalText;
        }

        private void MessageText(string text)
        {
            sbStatusText.Text = text;
        }

        /// <summary>
        /// Picks the event whose effects the panel works on, among video events that span the
        /// cursor (both ends inclusive). With getEventOfInteracts false, a selected event wins and
        /// the scan stops after its track. With true, an event having an interacting effect beats a
        /// selected one. Otherwise the first event on an unmuted track is used.
        /// </summary>
        private VideoEvent GetVideoSelectedVideoEvent(bool getEventOfInteracts = false)
        {   // Search for a clip of the track
            VideoEvent selectedEvent = null,
            activeInteractVideoEvent = null,
            unmutedVideoEvent = null;

            if (this.mVegas.Project.Tracks != null)
            {
                foreach (Track track in this.mVegas.Project.Tracks)
                {
                    if (track.IsVideo())
                    {
                        foreach (VideoEvent evn in track.Events)
                        {
                            bool hasIntersectionWithCursorPosition =
                                evn.Start <= mVegas.Transport.CursorPosition
                                && evn.End >= mVegas.Transport.CursorPosition;
                            if (hasIntersectionWithCursorPosition)
                            {
                                // A later selected event in the same track overwrites an earlier
                                // one.
                                if (evn.Selected)
                                {   // First: selected event
                                    selectedEvent = evn;
                                }
                                if (activeInteractVideoEvent == null)
                                {   // Second: event having the first fx in gui
                                    Effect firstOfInteractEffects = evn.Effects.Where<Effect>((eventFx) => eventFx.ActiveInteract).FirstOrDefault<Effect>();
                                    if (firstOfInteractEffects != null)
                                    {
                                        activeInteractVideoEvent = evn;
                                    }
                                }
                                if (unmutedVideoEvent == null && !track.Mute)
                                {   // Third: first event in unmuted track
                                    unmutedVideoEvent = evn;
                                }
                            }
                        }
                    }
                    // Breaking here ends the scan early; with getEventOfInteracts true every track
                    // is searched for an interacting effect.
                    if (selectedEvent != null && !getEventOfInteracts)
                    {   // Search in all tracks for an interaction!
                        break;
                    }
                }
            }
            // Ensures a selected event wins over an interacting one found earlier in the same
            // track.
            if (!getEventOfInteracts && selectedEvent != null)
            {   // No need to search further!
                activeInteractVideoEvent = null;
            }

            if (selectedEvent == null && activeInteractVideoEvent == null)
                return unmutedVideoEvent;
            if (activeInteractVideoEvent == null)
                return selectedEvent;
            else
                return activeInteractVideoEvent;
        }

        /// <summary>
        /// Lists video events that start or end inside the current clip, the clip itself included,
        /// each paired with whether it spans the cursor. An event that begins before and ends after
        /// the clip matches neither test and is left out.
        /// </summary>
        private Tuple<VideoEvent, bool>[ /* event, playPosition */] GetValidVideoEvents()
        {
            List<Tuple<VideoEvent, bool>> events = new List<Tuple<VideoEvent, bool>>();

            if (this.mVegas.Project.Tracks != null)
            {
                foreach (Track track in this.mVegas.Project.Tracks)
                {
                    if (track.IsVideo())
                    {
                        foreach (VideoEvent evn in track.Events)
                        {
                            // Simplified condition generation
                            bool fulfillsCondition =
                                this.mCurrentClip != null &&
                                (evn.Start >= this.mCurrentClip.Start && evn.Start < this.mCurrentClip.End
                                || evn.End > this.mCurrentClip.Start && evn.End <= this.mCurrentClip.End);

                            if (fulfillsCondition)
                            {
                                bool hasIntersectionWithCursorPosition =
                                    evn.Start <= mVegas.Transport.CursorPosition
                                    && evn.End >= mVegas.Transport.CursorPosition;
                                events.Add(new Tuple<VideoEvent, bool>(evn, hasIntersectionWithCursorPosition));
                            }
                        }
                    }
                }
            }

            return events.ToArray();
        }

        /// <summary>
        /// Collects the masking, picture-in-picture and flicker effects of an event in chain order;
        /// a null event gives an empty array.
        /// </summary>
        private static Effect[] GetKnownVideoEffectsAsTarget(VideoEvent evnt)
        {
            List<Effect> effectsTarget = new List<Effect>();
            if (evnt != null)
            {
                foreach (Effect fx in evnt.Effects)
                {
                    if (fx.PlugIn.UniqueID == bzMaskingFxId)
                    {
                        effectsTarget.Add(fx);
                    }
                    else if (fx.PlugIn.UniqueID == pipFxId)
                    {
                        effectsTarget.Add(fx);
                    }
                    else if (fx.PlugIn.UniqueID == flickerFxId)
                    {
                        effectsTarget.Add(fx);
                    }
                }
            }
            return effectsTarget.ToArray();
        }

        /// <summary>
        /// Pairs each suitable parameter with its effect, for every OFX effect not in the exclusion
        /// list, so that effects handled by their own menu entries are not offered again as generic
        /// parameters.
        /// </summary>
        private static Tuple<Effect, OFXParameter>[] GetValidGenericVideoEffects(VideoEvent evnt, bool lookForRotationalParams)
        {
            List<Tuple<Effect, OFXParameter>> osdFxEffects = new List<Tuple<Effect, OFXParameter>>();
            List<string> exclusions = new List<string>();
            exclusions.Add(bzMaskingFxId);
            exclusions.Add(pipFxId);
            exclusions.Add(meshWarpFxId);
            exclusions.Add(flickerFxId);
            exclusions.Add(moTrackFxId);
            exclusions.Add(stabilizeId);

            if (evnt == null)
                return osdFxEffects.ToArray();

            foreach (Effect fx in evnt.Effects)
            {
                // Non-OFX effects have no parameters to inspect and are skipped.
                if (fx.OFXEffect != null && !exclusions.Contains(fx.PlugIn.UniqueID))
                {
                    foreach (OFXParameter p in fx.OFXEffect.Parameters)
                    {
                        if (validParameter(p, lookForRotationalParams))
                            osdFxEffects.Add(new Tuple<Effect, OFXParameter>(fx, p));
                    }
                }
            }

            return osdFxEffects.ToArray();
        }

        /// <summary>
        /// Same search as GetValidGenericVideoEffects, on the OFX generator behind the event's
        /// active take, for generated media.
        /// </summary>
        private static Tuple<Effect, OFXParameter>[] GetValidGenericMediaGenerators(VideoEvent evnt, bool lookForRotationalParams)
        {
            List<Tuple<Effect, OFXParameter>> osdFxMediaGenerators = new List<Tuple<Effect, OFXParameter>>();

            if (evnt.ActiveTake.Media.Generator != null && evnt.ActiveTake.Media.Generator.OFXEffect != null)
            {
                foreach (OFXParameter p in evnt.ActiveTake.Media.Generator.OFXEffect.Parameters)
                {
                    if (validParameter(p, lookForRotationalParams))
                        osdFxMediaGenerators.Add(new Tuple<Effect, OFXParameter>(evnt.ActiveTake.Media.Generator, p));
                }
            }

            return osdFxMediaGenerators.ToArray();
        }

        /// <summary>
        /// Only masking and picture-in-picture effects are offered as sources in the add menu.
        /// </summary>
        private static List<Effect> GetKnownVideoEffectsAsSource(Effects fxList)
        {
            List<Effect> effectsTarget = new List<Effect>();
            foreach (Effect fx in fxList)
            {
                if (fx.PlugIn.UniqueID == bzMaskingFxId)
                {
                    effectsTarget.Add(fx);
                }
                else if (fx.PlugIn.UniqueID == pipFxId)
                {
                    effectsTarget.Add(fx);
                }
            }
            return effectsTarget;
        }

        /// <summary>
        /// Coordinates are normalized to the frame, so a point is outside when either component
        /// leaves 0..1; points on the border count as inside.
        /// </summary>
        private static bool PointIsOutside(OFXDouble2D point)
        {
            return point.X < 0 || point.X > 1 || point.Y < 0 || point.Y > 1;
        }

        /// <summary>
        /// A mask counts as outside only when all four corners are out; a mask straddling the
        /// border does not.
        /// </summary>
        private static bool MaskIsOutside(OFXDouble2D tl, OFXDouble2D tr, OFXDouble2D br, OFXDouble2D bl)
        {
            return PointIsOutside(tl) && PointIsOutside(tr) && PointIsOutside(br) && PointIsOutside(bl);
        }

        /// <summary>
        /// Returns null when any corner parameter is missing, so callers can tell "unknown" from
        /// "inside".
        /// </summary>
        private static bool? MaskIsOutside(OFXDouble2DParameter tl, OFXDouble2DParameter tr, OFXDouble2DParameter br, OFXDouble2DParameter bl, Timecode time)
        {
            if (tl == null || tr == null || br == null || bl == null)
            {
                return null;
            }
            return PointIsOutside(tl.GetValueAtTime(time))
                && PointIsOutside(tr.GetValueAtTime(time))
                && PointIsOutside(br.GetValueAtTime(time))
                && PointIsOutside(bl.GetValueAtTime(time));
        }

        /// <summary>
        /// Converts the timeline frames to effect-local time and removes every keyframe strictly
        /// between the first keyframe at or after the start and the last at or before the end. It
        /// returns how many were removed. Example: keys at local frames 0 to 10 with range 2 to 6
        /// remove indexes 5, 4 and 3 and return 3.
        /// </summary>
        private static int DeleteMaskKeyframes(OFXDouble2DParameter tl, OFXDouble2DParameter tr, OFXDouble2DParameter br, OFXDouble2DParameter bl, long startTimelineFrame, long endTimelineFrame, Timecode trackerOffset)
        {
            Timecode start = Timecode.FromFrames(Math.Min(startTimelineFrame, endTimelineFrame)) - trackerOffset;
            Timecode end = Timecode.FromFrames(Math.Max(startTimelineFrame, endTimelineFrame)) - trackerOffset;
            // First and Last throw when no keyframe qualifies, so the range must contain
            // keyframes.
            OFXDouble2DKeyframe startKeyframe = tl.Keyframes.First(k => k.Time >= start);
            OFXDouble2DKeyframe endKeyframe = tl.Keyframes.Last(k => k.Time <= end);
            int i = tl.Keyframes.IndexOf(startKeyframe), j = tl.Keyframes.IndexOf(endKeyframe);
            // Removal runs downward so earlier indexes stay valid. It uses one index for all four
            // corners, which assumes their keyframe lists line up.
            for (int i2 = j - 1; i2 > i; --i2)
            {
                tl.Keyframes.RemoveAt(i2);
                tr.Keyframes.RemoveAt(i2);
                bl.Keyframes.RemoveAt(i2);
                br.Keyframes.RemoveAt(i2);
            }
            return j - i - 1;
        }

        /// <summary>
        /// Writes the outside point to all four corners at one effect-local time, so a single call
        /// parks the whole mask off-frame at that frame.
        /// </summary>
        private static void SetMaskKeyframesToOutside(OFXDouble2DParameter tl, OFXDouble2DParameter tr, OFXDouble2DParameter br, OFXDouble2DParameter bl, Timecode projectTime, Timecode trackerOffset)
        {
            Timecode time = projectTime - trackerOffset;
            tl.SetValueAtTime(time, new OFXDouble2D { X = maskOutsidePoint, Y = maskOutsidePoint });
            tr.SetValueAtTime(time, new OFXDouble2D { X = maskOutsidePoint, Y = maskOutsidePoint });
            bl.SetValueAtTime(time, new OFXDouble2D { X = maskOutsidePoint, Y = maskOutsidePoint });
            br.SetValueAtTime(time, new OFXDouble2D { X = maskOutsidePoint, Y = maskOutsidePoint });
        }

        #endregion

        #region Add/Remove/Attach/Refresh Masks

        // Force a full update
        private void ProjectClosed(object sender, EventArgs e)
        {
            // Clearing the list makes the next UpdateControlValues see a count mismatch and
            // rebuild from scratch.
            cbMasks.SelectedIndex = -1;
            cbMasks.Items.Clear();
            isValidated = false;
        }

        // Add a mocha-exported mask
        private void AddMaskMochaShape(object sender, RoutedEventArgs e)
        {
            // Acts only for the import-shape menu entry. The dialog has one filter, so FilterIndex
            // 1 means a shape file was picked.
            if (sender is FxMenuItem fxMenuItem && fxMenuItem.Data != null && fxMenuItem.Data.Equals(AddFX.UseMochaShape))
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Filter = "Mocha Pro shape data (.shape4ae)|*.shape4ae";
                if (ofd.ShowDialog() == true)
                {
                    string path = ofd.FileName;
                    string txt = MainWindow.LRZ("ImportFailed");
                    if (ofd.FilterIndex == 1 && AddShape4BzMask(path))
                    {
                        txt = MainWindow.LRZ("ImportShapeSuccessful");
                    }
                    MessageText(txt);
                }
            }
        }

        // Add a mocha-exported mask
        private void AddMaskMocha(object sender, RoutedEventArgs e)
        {
            // Two filters: a tracking text file turns into a new tracker through AddMask, and a
            // shape file into a masking effect through AddMask4BzMask.
            if (sender is FxMenuItem fxMenuItem && fxMenuItem.Data != null && fxMenuItem.Data.Equals(AddFX.UseMochaTxt))
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Filter = "Mocha Pro tracking data (.txt)|*.txt";
                ofd.Filter += "|Mocha Pro shape data (.shape4ae)|*.shape4ae";
                if (ofd.ShowDialog() == true)
                {
                    string path = ofd.FileName;
                    string txt = MainWindow.LRZ("ImportFailed");
                    if (ofd.FilterIndex == 1)
                    {
                        // AddMask reads a non-empty Data string as the path of a tracking file, so
                        // the path is stored in the menu item before the call.
                        fxMenuItem.Data = path;
                        AddMask(fxMenuItem, e);
                        return;
                    }
                    else if (ofd.FilterIndex == 2 && AddMask4BzMask(path))
                    {
                        txt = MainWindow.LRZ("ImportShapeSuccessful");
                    }
                    MessageText(txt);
                }
            }
        }

        /// <summary>
        /// Adds a masking effect whose slot 0 is animated from a shape file. Returns false, with a
        /// status message, when there is no clip, the media lookup throws, the plug-in is missing
        /// or the copy fails.
        /// </summary>
        private bool AddShape4BzMask(string shapeFile)
        {   // Video fx
            // Falls back to the event under the cursor because, when invoked from a menu, the
            // pointer may not have left the panel, so no refresh has set a clip yet.
            if (this.mCurrentClip == null)
            {   // Try to select a new event - If this command was called via menu clicks, the mouse cursor will not leave the btn!
                this.mCurrentClip = GetVideoSelectedVideoEvent(false);
                if (this.mCurrentClip == null)
                {
                    Vegas.COM.LogEvent("Error: Failed to add a mask: no current clip");
                    MessageText("Failed to add a mask: no current clip");
                    return false;
                }
            }
            Media curMedia = null;
            try
            {
                if (mCurrentClip.ActiveTake != null)
                {
                    curMedia = mVegas.Project.MediaPool[mCurrentClip.ActiveTake.Media.KeyString] as Media;
                }
            }
            catch (Exception exMedia)
            {
                string txt = string.Format(CultureInfo.CurrentCulture, "Failed to get media({0}) - {1}", (mCurrentClip.ActiveTake != null) ? mCurrentClip.ActiveTake.Media.KeyString : "", exMedia.Message);
                Vegas.COM.LogEvent("Error: " + txt);
                MessageText(txt);
                return false;
            }
            // The masking plug-in must be installed; without it nothing is added.
            PlugInNode bzMaskPlugIn = mVegas.VideoFX.FindChildByUniqueID(bzMaskingFxId);
            if (bzMaskPlugIn == null)
            {
                Vegas.COM.LogEvent("Error: " + string.Format(CultureInfo.CurrentCulture, "Effect not found: {0}", bzMaskingFxId));
                MessageText(string.Format(CultureInfo.CurrentCulture, "Effect not found: {0}", bzMaskingFxId));
                return false;
            }
            // Adding and configuring happen in one undo step. If the copy fails or throws, the
            // added effect is removed again inside the same block.
            using (UndoBlock undo = new UndoBlock(mVegas.Project, MainWindow.LRZ("AddMask")))
            {
                Effect addedMaskFx = null;

                try
                {
                    addedMaskFx = this.mCurrentClip.Effects.AddEffect(bzMaskPlugIn);

                    // Copy points
                    OFXCustomParameter anchorList = addedMaskFx.OFXEffect.FindParameterByName("AnchorList_0") as OFXCustomParameter;
                    OFXDoubleParameter width = addedMaskFx.OFXEffect.FindParameterByName("Width_0") as OFXDoubleParameter;
                    OFXDoubleParameter height = addedMaskFx.OFXEffect.FindParameterByName("Height_0") as OFXDoubleParameter;
                    OFXDouble2DParameter location = addedMaskFx.OFXEffect.FindParameterByName("Location_0") as OFXDouble2DParameter;
                    OFXDouble2DParameter anchorScale = addedMaskFx.OFXEffect.FindParameterByName("AnchorScale_0") as OFXDouble2DParameter;
                    // Only slot 0 parameters are filled, with location, size, anchor scale and
                    // anchor points taken from the file.
                    if (MochaExchange.AnimatedCopyFromMochaShapeFile(ref location, ref width, ref height, ref anchorScale, ref anchorList, shapeFile, out _))
                    {
                        // Activate mask
                        OFXBooleanParameter activeMasks = addedMaskFx.OFXEffect.FindParameterByName("Enable_0") as OFXBooleanParameter;
                        // After a successful copy, slot 0 is enabled with curve animation on, type
                        // choice 3 and edit mode off. Each parameter is assumed to exist; a
                        // missing one throws into the catch, which removes the effect.
                        activeMasks.Value = true;
                        OFXBooleanParameter curveAni = addedMaskFx.OFXEffect.FindParameterByName("CurveAnimation_0") as OFXBooleanParameter;
                        curveAni.Value = true;
                        OFXChoiceParameter maskType = addedMaskFx.OFXEffect.FindParameterByName("Type_0") as OFXChoiceParameter;
                        maskType.Value = Array.Find(maskType.Choices, x => x.Index == 3);
                        OFXBooleanParameter isEditMode = addedMaskFx.OFXEffect.FindParameterByName("EditMode_0") as OFXBooleanParameter;
                        isEditMode.Value = false;

                        return true;
                    }
                }
                catch (Exception ex)
                {
                    MessageText("AddMask failed: " + ex.Message);
                    Vegas.COM.LogEvent("Warning: AddMask failed: " + ex.Message);
                }

                if (addedMaskFx != null)
                {
                    this.mCurrentClip.Effects.Remove(addedMaskFx);
                }
            }
            return false;
        }

        /// <summary>
        /// Adds a masking effect whose slot 0 follows tracked corners from a shape file. The
        /// corners are first filled, then turned into location, angle, width, height and shear
        /// keyframes. Failures are reported the same way as in AddShape4BzMask.
        /// </summary>
        private bool AddMask4BzMask(string shapeFile)
        {   // Video fx
            if (this.mCurrentClip == null)
            {   // Try to select a new event - If this command was called via menu clicks, the mouse cursor will not leave the btn!
                this.mCurrentClip = GetVideoSelectedVideoEvent(false);
                if (this.mCurrentClip == null)
                {
                    Vegas.COM.LogEvent("Error: Failed to add a mask: no current clip");
                    MessageText("Failed to add a mask: no current clip");
                    return false;
                }
            }
            Media curMedia = null;
            try
            {
                if (mCurrentClip.ActiveTake != null)
                {
                    curMedia = mVegas.Project.MediaPool[mCurrentClip.ActiveTake.Media.KeyString] as Media;
                }
            }
            catch (Exception exMedia)
            {
                string txt = string.Format(CultureInfo.CurrentCulture, "Failed to get media({0}) - {1}", (mCurrentClip.ActiveTake != null) ? mCurrentClip.ActiveTake.Media.KeyString : "", exMedia.Message);
                Vegas.COM.LogEvent("Error: " + txt);
                MessageText(txt);
                return false;
            }
            PlugInNode bzMaskPlugIn = mVegas.VideoFX.FindChildByUniqueID(bzMaskingFxId);
            if (bzMaskPlugIn == null)
            {
                Vegas.COM.LogEvent("Error: " + string.Format(CultureInfo.CurrentCulture, "Effect not found: {0}", bzMaskingFxId));
                MessageText(string.Format(CultureInfo.CurrentCulture, "Effect not found: {0}", bzMaskingFxId));
                return false;
            }
            using (UndoBlock undo = new UndoBlock(mVegas.Project, MainWindow.LRZ("AddMask")))
            {
                Effect addedMaskFx = null;

                try
                {
                    addedMaskFx = this.mCurrentClip.Effects.AddEffect(bzMaskPlugIn);

                    // Copy points
                    OFXDouble2DParameter point00 = addedMaskFx.OFXEffect.FindParameterByName("TrkTransformPoints_00") as OFXDouble2DParameter;
                    OFXDouble2DParameter point01 = addedMaskFx.OFXEffect.FindParameterByName("TrkTransformPoints_01") as OFXDouble2DParameter;
                    OFXDouble2DParameter point02 = addedMaskFx.OFXEffect.FindParameterByName("TrkTransformPoints_02") as OFXDouble2DParameter;
                    OFXDouble2DParameter point03 = addedMaskFx.OFXEffect.FindParameterByName("TrkTransformPoints_03") as OFXDouble2DParameter;
                    // The corner points are passed in the order 00, 01, 03, 02, the same order
                    // GetCorners uses for masking slots.
                    OFXDouble2DParameter[] fourCorners = new OFXDouble2DParameter[4] { point00, point01, point03, point02 };
                    OFXCustomParameter anchorList = addedMaskFx.OFXEffect.FindParameterByName("AnchorList_0") as OFXCustomParameter;
                    OFXDoubleParameter width = addedMaskFx.OFXEffect.FindParameterByName("Width_0") as OFXDoubleParameter;
                    OFXDoubleParameter height = addedMaskFx.OFXEffect.FindParameterByName("Height_0") as OFXDoubleParameter;
                    OFXDouble2DParameter location = addedMaskFx.OFXEffect.FindParameterByName("Location_0") as OFXDouble2DParameter;
                    OFXDouble2DParameter anchorScale = addedMaskFx.OFXEffect.FindParameterByName("AnchorScale_0") as OFXDouble2DParameter;
                    bool isPerspectiveMotion = false;
                    // Besides the parameters, the copy returns the source clip size, which scales
                    // the conversion below.
                    if (MochaExchange.CopyFromMochaShapeFile(ref fourCorners, ref location, ref width, ref height, ref anchorScale, ref anchorList, shapeFile, out OFXInteger2D clipSize, out isPerspectiveMotion))
                    {
                        // Copy with useExactCopies
                        Timecode tcStart = Timecode.FromFrames(0);
                        OFXChoiceParameter maskType = addedMaskFx.OFXEffect.FindParameterByName("Type_0") as OFXChoiceParameter;
                        OFXBooleanParameter isEditMode = addedMaskFx.OFXEffect.FindParameterByName("EditMode_0") as OFXBooleanParameter;
                        OFXBooleanParameter isActive = addedMaskFx.OFXEffect.FindParameterByName("Enable_0") as OFXBooleanParameter;
                        OFXDouble2DParameter translation = addedMaskFx.OFXEffect.FindParameterByName("Location_0") as OFXDouble2DParameter;
                        OFXDoubleParameter angle = addedMaskFx.OFXEffect.FindParameterByName("Angle_0") as OFXDoubleParameter;
                        OFXDoubleParameter shear = addedMaskFx.OFXEffect.FindParameterByName("TrkShear_0") as OFXDoubleParameter;
                        OFXChoiceParameter mode = addedMaskFx.OFXEffect.FindParameterByName("ModeTrk_0") as OFXChoiceParameter;

                        // The last two arguments give no flip, unlike the 1, 1 used for
                        // Utilities.mochaFxId sources in bAttach_ClickParameter.
                        CopyMotionTracks copyMotionTracks = new CopyMotionTracks(clipSize.X, clipSize.Y, 0, 0);
                        copyMotionTracks.CopyKeyframesParametric(fourCorners, tcStart, tcStart, ref translation, ref angle, ref width, ref height, ref shear, false);
                        isActive.Value = true;
                        // isPerspectiveMotion is reset to false before use, so the mode is always
                        // choice 2 and cbMode the Affine entry, whatever the file reported.
                        isPerspectiveMotion = false;
                        mode.Value = Array.Find(mode.Choices, x => x.Index == (isPerspectiveMotion ? 3 : 2));
                        maskType.Value = Array.Find(maskType.Choices, x => x.Index == 3);
                        isEditMode.Value = false;

                        // The entry is found by value equality with a new GeomModelUi; IndexOf
                        // gives -1, which clears the selection, if none matches.
                        cbMode.SelectedIndex = cbMode.Items.IndexOf(new GeomModelUi(isPerspectiveMotion ? GtModelAlgorithm.Homography : GtModelAlgorithm.Affine));

                        return true;
                    }
                }
                catch (Exception ex)
                {
                    MessageText("AddMask failed: " + ex.Message);
                    Vegas.COM.LogEvent("Warning: AddMask failed: " + ex.Message);
                }

                if (addedMaskFx != null)
                {
                    this.mCurrentClip.Effects.Remove(addedMaskFx);
                }
            }
            return false;
        }

        // Add a new tracking FX
        private void AddMask(object sender, RoutedEventArgs e)
        {
            // Adds a motion-tracker effect to the clip, sets its corners from a masking slot, a
            // tracking file or a default square, and gives it an identifier. It then rebuilds the
            // list and selects and shows the new region.
            if (this.mCurrentClip == null)
            {   // Try to select a new event - If this command was called via menu clicks, the mouse cursor will not leave the btn!
                this.mCurrentClip = GetVideoSelectedVideoEvent(false);
                if (this.mCurrentClip == null)
                {
                    Vegas.COM.LogEvent("Error: Failed to add a mask: no current clip");
                    MessageText("Failed to add a mask: no current clip");
                    return;
                }
            }
            Media curMedia = null;
            try
            {
                if (mCurrentClip.ActiveTake != null)
                {
                    curMedia = mVegas.Project.MediaPool[mCurrentClip.ActiveTake.Media.KeyString] as Media;
                }
            }
            catch (Exception exMedia)
            {
                string txt = string.Format(CultureInfo.CurrentCulture, "Failed to get media({0}) - {1}", (mCurrentClip.ActiveTake != null) ? mCurrentClip.ActiveTake.Media.KeyString : "", exMedia.Message);
                Vegas.COM.LogEvent("Error: " + txt);
                MessageText(txt);
                return;
            }



            // Without the tracker plug-in nothing can be added.
            PlugInNode motionTrackPlugIn = mVegas.VideoFX.FindChildByUniqueID(moTrackFxId);
            if (motionTrackPlugIn == null)
            {
                Vegas.COM.LogEvent("Error: " + string.Format(CultureInfo.CurrentCulture, "Effect not found: {0}", moTrackFxName));
                MessageText(string.Format(CultureInfo.CurrentCulture, "Effect not found: {0}", moTrackFxName));
                return;
            }
            // These two lookups decide the pan/crop placement below and whether DoTracking reuses
            // slow-motion data.
            fxToInsertAfter = mCurrentClip.Effects.LastOrDefault(x => x.PlugIn.UniqueID.Equals(lensCorrectionId, StringComparison.CurrentCulture) || x.PlugIn.UniqueID.Equals(stabilizeId, StringComparison.CurrentCulture));
            fxHavingMotionData = mCurrentClip.Effects.LastOrDefault(x => x.PlugIn.UniqueID.Equals(slowMotionId, StringComparison.CurrentCulture));
            try
            {
                using (UndoBlock undo = new UndoBlock(mVegas.Project, MainWindow.LRZ("AddMask")))
                {
                    Effect addedMtFx = null;
                    // Both branches append the tracker; only when no lens-correction or stabilize
                    // effect exists is it also set to apply before pan/crop.
                    if (fxToInsertAfter != null)
                    {
                        addedMtFx = this.mCurrentClip.Effects.AddEffect(motionTrackPlugIn);
                    }
                    else
                    {
                        addedMtFx = this.mCurrentClip.Effects.AddEffect(motionTrackPlugIn);
                        addedMtFx.ApplyBeforePanCrop = true;
                    }
                    // Returning here leaves the undo block through using, so whatever was done so
                    // far is still committed as one step.
                    if (addedMtFx == null)
                    {
                        MessageText(string.Format(CultureInfo.CurrentCulture, "Effect \"{0}\"could not be instantiated.", moTrackFxName));
                        return;
                    }

                    try
                    {
                        /* WORKAROUND to open preview and to show FX dialog in one block!
                         * The setting "Dock plug-ins view into media video preview" has to be set as off.
                         * This workaround is really risky:
                         *  If the keystring of the FX changes after effect name updates, the next line will fail!
                         */
                        Vegas.COM.SetSelectedEventFxId(addedMtFx.Index);
                    }
                    catch (Exception innerException)
                    {
                        Vegas.COM.LogEvent("Warning: FX selection failed: " + innerException.Message);
                    }
                    // Motion-tracker corners are separate 2D parameters named by position.
                    OFXDouble2DParameter cornerTL = addedMtFx.OFXEffect.FindParameterByName("CornerTL") as OFXDouble2DParameter;
                    OFXDouble2DParameter cornerTR = addedMtFx.OFXEffect.FindParameterByName("CornerTR") as OFXDouble2DParameter;
                    OFXDouble2DParameter cornerBR = addedMtFx.OFXEffect.FindParameterByName("CornerBR") as OFXDouble2DParameter;
                    OFXDouble2DParameter cornerBL = addedMtFx.OFXEffect.FindParameterByName("CornerBL") as OFXDouble2DParameter;

                    // A menu item carrying an effect means "take corners from that masking slot".
                    // The slot is the AddFX value minus 3, the offset used when the menus build
                    // (AddFX)(idx + 3). Example: menu slot idx 1 gives AddFX 4 and maskIdx 1;
                    // negative results clamp to 0.
                    if (sender is FxMenuItem fxMenuItem && fxMenuItem.FX != null)
                    {
                        OFXInteger2DParameter clipSize = addedMtFx.OFXEffect.FindParameterByName("ClipSize") as OFXInteger2DParameter;
                        AddFX? fxType = fxMenuItem.Data as AddFX?;
                        int maskIdx = (int)fxType.Value - 3;
                        OFXDouble2DParameter[] fourCorners = new OFXDouble2DParameter[4] { cornerTL, cornerTR, cornerBR, cornerBL };
                        bool success = CopyMotionTracks.CopyFromBzMasking(ref fourCorners, ref clipSize, fxMenuItem.FX, maskIdx < 0 ? 0 : maskIdx);
                    }
                    else if (sender is FxMenuItem fxMenuItemPath && fxMenuItemPath.Data != null && fxMenuItemPath.Data.ToString().Length > 0)
                    {
                        // A non-empty Data string is a tracking-file path from AddMaskMocha. This
                        // copy gets the corners in TL, TR, BL, BR order.
                        OFXDouble2DParameter[] fourCorners = new OFXDouble2DParameter[4] { cornerTL, cornerTR, cornerBL, cornerBR };
                        OFXInteger2DParameter clipSize = addedMtFx.OFXEffect.FindParameterByName("ClipSize") as OFXInteger2DParameter;
                        string text = MainWindow.LRZ("ImportFailed");
                        if (MochaExchange.CopyFromMochaKeyframeFile(ref fourCorners, ref clipSize, fxMenuItemPath.Data.ToString()))
                        {
                            text = MainWindow.LRZ("ImportTrackingSuccessful");
                        }
                        MessageText(text);
                    }
                    else
                    {
                        // Default region: a square 0.2 wide centered in the frame; top corners
                        // have the larger Y value.
                        cornerTL.Value = new OFXDouble2D { X = 0.4, Y = 0.6 };
                        cornerTR.Value = new OFXDouble2D { X = 0.6, Y = 0.6 };
                        cornerBR.Value = new OFXDouble2D { X = 0.6, Y = 0.4 };
                        cornerBL.Value = new OFXDouble2D { X = 0.4, Y = 0.4 };
                    }

                    OFXIntegerParameter fxId = addedMtFx.OFXEffect.FindParameterByName("Identifier") as OFXIntegerParameter;
                    if (fxId != null)
                    {
                        // The identifier comes from the per-media counter, which is then advanced
                        // so the next tracker gets a new number.
                        fxId.Value = regionNumbering[currentMediaId]++;
                    }

                    // All parameters are announced as changed before the rebuild, so the host has
                    // the new values when the list reads them.
                    addedMtFx.OFXEffect.AllParametersChanged();
                    UpdateControlValues();
                    // The rebuild put the new tracker among the tracker entries; selecting
                    // lastTrackerMask and forcing its overlay shows it immediately.
                    cbMasks.SelectedIndex = lastTrackerMask;
                    MaskTrackingEffect newMaskTrackingEffect = (MaskTrackingEffect)cbMasks.SelectedItem;
                    if (newMaskTrackingEffect != null)
                    {
                        if (!newMaskTrackingEffect.Effect.ForceShowingOverlayInteract)
                        {
                            Vegas.COM.SetSelectedEventFxId(newMaskTrackingEffect.Effect.Index);
                            newMaskTrackingEffect.Effect.ForceShowingOverlayInteract = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageText("AddMask failed: " + ex.Message);
                Vegas.COM.LogEvent("Warning: AddMask failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Forces a full rebuild by emptying cbMasks, so the expected count no longer matches, then
        /// restores the previous index.
        /// </summary>
        private void RefreshEffects()
        {
            int lastSelectedMask = cbMasks.SelectedIndex;

            // Clearing isFocused around the rebuild keeps the panel marked unfocused while the
            // list is refilled.
            isFocused = false; // Suppress next show overlay command!
            cbMasks.Items.Clear();
            UpdateControlValues();
            isFocused = true;

            cbMasks.SelectedIndex = lastSelectedMask;
        }

        // Remove a tracking FX
        private void RemoveMask(object sender, RoutedEventArgs e)
        {
            // Removes the selected entry's effect in one undo step, trying the media's effect list
            // first and then the event's. It then moves the selection one entry up and rebuilds.
            VideoEvent evnt = GetVideoSelectedVideoEvent();
            if (evnt != null)
            {
                Media curMedia = mVegas.Project.MediaPool[evnt.ActiveTake.Media.KeyString] as Media;
                PlugInNode motionTrackPlugIn = mVegas.VideoFX.FindChildByUniqueID(moTrackFxId);
                if (motionTrackPlugIn == null)
                {
                    MessageText(string.Format(CultureInfo.CurrentCulture, "Effect not found: {0}", moTrackFxName));
                    return;
                }

                if (this.cbMasks.SelectedItem == null)
                {
                    MessageText(string.Format(CultureInfo.CurrentCulture, "No Effect \"{0}\" to remove.", moTrackFxName));
                    return;
                }

                using (UndoBlock undo = new UndoBlock(mVegas.Project, MainWindow.LRZ("RemoveMask")))
                {
                    MaskTrackingEffect fx = (MaskTrackingEffect)this.cbMasks.SelectedItem;
                    fx.Effect.ForceShowingOverlayInteract = false;
                    // Remove returns false when the effect is not in the media's list, which sends
                    // the removal to the event's own chain.
                    if (!curMedia.Effects.Remove(fx.Effect))
                    {
                        evnt.Effects.Remove(fx.Effect);
                    }

                    // Switch to another fx
                    selectedMask--;
                    // The selection moves to the previous entry but never below index 0.
                    if (selectedMask < 0)
                    {
                        selectedMask = 0;
                    }
                    UpdateControlValues();
                }
            }
            // With nothing left, the host's tracking mode is turned off.
            if (!this.cbMasks.HasItems)
            {
                Vegas.COM.SetMotionTrackingMode(false);
            }
        }
        #endregion

        #region UI handling

        // Fill the transfer menu before it is opened
        private void bAttach_PreviewMouseDown(object sender, MouseEventArgs e)
        {
            // Rebuilding on mouse down means the menu reflects the current events and effects when
            // it opens.
            if (this.bAttach.IsEnabled)
            {
                PopulateAttachMenu();
            }
        }

        private void bAttach_Click(object sender, RoutedEventArgs e)
        {
            // A plain click opens the submenu and cancels any drag state left from the mouse down.
            dragStartPoint = null;
            if (this.bAttach.HasItems)
            {
                this.bAttach.IsSubmenuOpen = true;
            }
        }

        /// <summary>
        /// Remembers where a drag began, swaps in the drag cursor from the embedded resource and
        /// starts HandleDrag.
        /// </summary>
        private void bAttach_DropCursor(object sender, MouseButtonEventArgs e)
        {
            this.dragStartPoint = e.GetPosition(null);
            // A position on or past any edge of this control counts as no drag, so HandleDrag only
            // refreshes the menu.
            if ((this.dragStartPoint.Value.X <= 0) || (this.dragStartPoint.Value.X >= this.ActualWidth) ||
                (this.dragStartPoint.Value.Y <= 0) || (this.dragStartPoint.Value.Y >= this.ActualHeight))
            {
                this.dragStartPoint = null;
            }

            using (var cursorStream = new MemoryStream(Properties.Resources.drag_4x))
            {
                //Load drag cursor
                System.Windows.Input.Cursor dragCursor = new Cursor(cursorStream, true);
                Mouse.OverrideCursor = dragCursor;
            }
            HandleDrag();
        }

        /// <summary>
        /// Serializes the transfer menu into a drag payload, runs a blocking drag-and-drop, then
        /// asks the host which menu id was picked on the drop target and dispatches it to the
        /// matching attach handler. Cursor and drag state are reset afterwards whatever happens.
        /// </summary>
        private void HandleDrag()
        {
            // Update context menu
            if (bAttach.IsEnabled)
            {
                PopulateAttachMenu();
            }

            // Start drag
            if (dragStartPoint != null)
            {
                // Serialize message
                DataObject dragData = new DataObject();
                TransferInfo transferInfo = new TransferInfo();
                List<TransferInfo.eventMenu> menuEntries = new List<TransferInfo.eventMenu>();
                // The menu is flattened to two levels: each event item's direct children become
                // entries with their header, track index, event index and menu id. Slot items
                // nested under a masking effect are not listed separately.
                for (int i = 0; i < bAttach.Items.Count; i++)
                {
                    FxMenuItem eventMenuItem = bAttach.Items[i] as FxMenuItem;
                    if (eventMenuItem != null)
                    {
                        int trackIndex = eventMenuItem.Event.Track.Index;
                        int eventIndex = eventMenuItem.Event.Index;

                        for (int j = 0; j < eventMenuItem.Items.Count; j++)
                        {
                            FxMenuItem fxMenuItem = eventMenuItem.Items[j] as FxMenuItem;
                            menuEntries.Add(new TransferInfo.eventMenu(fxMenuItem.Header.ToString(), trackIndex, eventIndex, fxMenuItem.Id));
                        }
                    }
                }
                transferInfo.EventMenu = menuEntries.ToArray();

                //Add CoT to message using arbitrary string format identifier
                XmlSerializer xmlSer = new XmlSerializer(typeof(TransferInfo));
                Stream stm = new MemoryStream();
                // The XML is written as UTF-16; the two zero bytes added below form one UTF-16
                // null character after it.
                System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(stm, new System.Xml.XmlWriterSettings()
                {
                    Encoding = System.Text.Encoding.Unicode,
                });
                xmlSer.Serialize(writer, transferInfo);
                stm.WriteByte(0); // invalid utf-8 encoding to support unicode strings in xml
                stm.WriteByte(0);

                dragData.SetData("com.ellanix.vegas.PopupMenu", stm);

                // The escape and button handling is attached only for this drag and detached
                // afterwards; the new delegate removes the earlier one because delegates compare
                // by target and method.
                DragDrop.AddQueryContinueDragHandler(this, new QueryContinueDragEventHandler(this.QueryContinueDragHandler));

                //Start drag operation
                DragDrop.DoDragDrop(this, dragData, DragDropEffects.Copy);

                DragDrop.RemoveQueryContinueDragHandler(this, new QueryContinueDragEventHandler(this.QueryContinueDragHandler));
                // Here we should wait for a mouse event even if there is nothing dropped!

                // GetData blocks execution until the Windows Popup Menu for drop action
                // returns!
                try
                {
                    IDataExchange dataExchange;
                    // GetData blocks until the host's drop popup has closed and returns what the
                    // drop target chose, or null when nothing was chosen.
                    Vegas.COM.GetData(out dataExchange); // <- Your datatransfer partners DLL must addrefs on this objects when returning this object
                    if (dataExchange != null)
                    {
                        int idSelectedFxMenu = -1;
                        dataExchange.GetDataAndRemove("MTP:SelectedMenu", out idSelectedFxMenu);

                        // A negative id means no valid choice and goes to the catch, which shows
                        // the copy-failed message.
                        if (idSelectedFxMenu < 0)
                        {
                            throw new Exception(string.Format("Something wrong with menu item{0}", idSelectedFxMenu));
                        }

                        // Ids are unique within one PopulateAttachMenu run, so the match finds the
                        // item the drop target showed. Its Type picks the same handler a click
                        // would run.
                        foreach (FxMenuItem eventMenuItem in this.bAttach.Items) // track event
                        {
                            foreach (FxMenuItem fxMenuItem in eventMenuItem.Items) // menu with fx items
                            {
                                if (fxMenuItem.Id == idSelectedFxMenu)
                                {
                                    if (fxMenuItem.Event == null)
                                    {
                                        throw new Exception(string.Format("Something wrong with trackIndex{0}, eventIndex{1}, menu item{2}", fxMenuItem.Event.Track.Index, fxMenuItem.Event.Index, idSelectedFxMenu));
                                    }

                                    switch (fxMenuItem.Type)
                                    {
                                        case FxMenuItem.EventAction.ProcessEffect:
                                            bAttach_ClickEffect(fxMenuItem, new RoutedEventArgs());
                                            break;
                                        case FxMenuItem.EventAction.ProcessEvent:
                                            bAttach_ClickEvent(fxMenuItem, new RoutedEventArgs());
                                            break;
                                        case FxMenuItem.EventAction.ProcessParameter:
                                            bAttach_ClickParameter(fxMenuItem, new RoutedEventArgs());
                                            break;
                                        default:
                                            throw new Exception(string.Format("Something wrong with trackIndex{0}, eventIndex{1}, menu item{2}", fxMenuItem.Event.Track.Index, fxMenuItem.Event.Index, idSelectedFxMenu));
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Vegas.COM.LogEvent("Warning: Drag&Drop failed: " + ex.Message);
                    MessageText(MainWindow.LRZ("CopyFailed"));
                }
                // This restores the arrow cursor and clears the drag state whether the transfer
                // succeeded, failed or was cancelled.
                mouseNormalCursor(null, null);
                dragStartPoint = null;
            }
        }

        // Add track motion tracking
        private void TrackForward(object sender, RoutedEventArgs e)
        {
            // Tracks from the cursor to past the clip end. Example: cursor 120 and clip end 300
            // give the range 120 to 301.
            long rangeStartFrame = this.mVegas.Transport.CursorPosition.FrameCount;
            long rangeEndFrame = mCurrentClip.End.FrameCount + 1;   // End is always one frame to long
            if (!DoTracking(rangeStartFrame, rangeEndFrame))
            {
                MessageText(MainWindow.LRZ("TrackingFails"));
                return;
            }
        }

        // Add one frame motion tracking
        private void TrackNextFrame(object sender, RoutedEventArgs e)
        {
            long rangeStartFrame = this.mVegas.Transport.CursorPosition.FrameCount;
            // One frame forward from the cursor, so the range spans exactly 1 frame.
            long rangeEndFrame = rangeStartFrame + 1;
            if (!DoTracking(rangeStartFrame, rangeEndFrame))
            {
                MessageText(MainWindow.LRZ("TrackingFails"));
                return;
            }
        }

        // Add one frame motion tracking
        private void TrackPreviousFrame(object sender, RoutedEventArgs e)
        {
            long rangeStartFrame = this.mVegas.Transport.CursorPosition.FrameCount;
            // An end before the start makes DoTracking track backward one frame.
            long rangeEndFrame = rangeStartFrame - 1;
            if (!DoTracking(rangeStartFrame, rangeEndFrame))
            {
                MessageText(MainWindow.LRZ("TrackingFails"));
                return;
            }
        }

        // Add track motion tracking
        private void TrackBackward(object sender, RoutedEventArgs e)
        {
            long rangeStartFrame = this.mVegas.Transport.CursorPosition.FrameCount;
            // Tracks backward from the cursor to the clip start.
            long rangeEndFrame = mCurrentClip.Start.FrameCount;
            if (!DoTracking(rangeStartFrame, rangeEndFrame))
            {
                MessageText(MainWindow.LRZ("TrackingFails"));
                return;
            }
        }

        // Add track motion tracking
        private void TrackAll(object sender, RoutedEventArgs e)
        {
            // Forward pass first, with the preview left in draft so the backward pass stays fast.
            // The cursor is then put back at the start and the backward pass runs and restores the
            // preview.
            Timecode tStart = this.mVegas.Transport.CursorPosition;
            long rangeStartFrame = tStart.FrameCount;
            long rangeEndFrame = mCurrentClip.End.FrameCount + 1;   // End is always one frame to long
            if (!DoTracking(rangeStartFrame, rangeEndFrame, false))
            {
                MessageText(MainWindow.LRZ("TrackingFails"));
                return;
            }
            mVegas.Transport.CursorPosition = tStart;
            rangeEndFrame = mCurrentClip.Start.FrameCount;
            if (!DoTracking(rangeStartFrame, rangeEndFrame, true))
            {
                MessageText(MainWindow.LRZ("TrackingFails"));
                return;
            }
        }
        #endregion

        /// <summary>
        /// Runs one tracking pass over timeline frames startTimelineFrame to endTimelineFrame for
        /// the selected entry. Masking slots are driven through their per-slot parameters, motion
        /// trackers through Direction, DetectionRange and Status. Afterwards it paints the progress
        /// bar, shows the return code and optionally restores the preview. It returns false only
        /// when tracking could not start.
        /// </summary>
        private bool DoTracking(long startTimelineFrame, long endTimelineFrame, bool resetPreviewSetting = true)
        {   // Video fx
            // Tracking that cannot start ends here, so the flag set on mouse down is cleared too.
            if (cbMasks.SelectedItem == null || mCurrentClip == null)
            {
                isTracking = false;
                return false;
            }

            // Save initial time
            MaskTrackingEffect fx = (MaskTrackingEffect)this.cbMasks.SelectedItem;
            // The return codes read back below come from this effect's parameters.
            OFXEffect mtFx = fx.Effect.OFXEffect;

            // Get cursor time
            Timecode initialCursorProjectTime = this.mVegas.Transport.CursorPosition;
            try
            {   // Get effect time
                // Cursor minus the effect's current local time is the timeline position of the
                // effect's frame 0. Example: cursor 150 and local time 30 give 120, which later
                // maps local frames back to the timeline.
                initialCursorProjectTime -= mtFx.CurrentTime;
            }
            catch (Exception ex)
            {
                string txt = string.Format(CultureInfo.CurrentCulture, "Failed to get current time of FX ({0}), retry", ex.Message);
                Vegas.COM.LogEvent("Error: " + txt);
                // If the effect cannot be read, the list is rebuilt and the whole call retried
                // with the same arguments.
                this.RefreshEffects(); // avoids OFXequal exceptions after copying FXs without refreshing the tool
                return DoTracking(startTimelineFrame, endTimelineFrame, resetPreviewSetting);
            }

            // Set tracking parameters
            ReturnCode rc = ReturnCode.RC_WrongImageFormat;
            // Masking slots keep their tracking settings in parameters suffixed with the slot
            // number; a disabled slot or a missing parameter means no tracking.
            if (fx.fxType.Equals(bzMaskingFxId))
            {   // Track an enabled mask shape
                int maskId = fx.identifier2nd;
                OFXBooleanParameter enable = mtFx.FindParameterByName("Enable_" + maskId) as OFXBooleanParameter;
                bool isBzMaskActive = enable != null && enable.Value;
                OFXChoiceParameter direction = mtFx.FindParameterByName("DirectionTrk_" + maskId) as OFXChoiceParameter;
                OFXIntegerParameter kfInterval = mtFx.FindParameterByName("KFIntervalTrk_" + maskId) as OFXIntegerParameter;
                OFXIntegerParameter startIntTrk = mtFx.FindParameterByName("StartIntTrk_" + maskId) as OFXIntegerParameter;
                OFXChoiceParameter transform = mtFx.FindParameterByName("ModeTrk_" + maskId) as OFXChoiceParameter;
                OFXChoiceParameter algorithmPrecision = mtFx.FindParameterByName("PrecisionTrk_" + maskId) as OFXChoiceParameter;

                if (!isBzMaskActive || startIntTrk == null || kfInterval == null
                    || direction == null || transform == null
                    || algorithmPrecision == null)
                {
                    isTracking = false;
                    return false;
                }

                // Start tracking with UI
                bool isForwardTrack = endTimelineFrame > startTimelineFrame;
                // Direction choices: 0 forward, 1 backward, 3 one frame forward, 4 one frame back.
                // Example: start 100 and end 99 give 4.
                bool isOneFrameTrack = Math.Abs(endTimelineFrame - startTimelineFrame) == 1;
                using (UndoBlock undo = new UndoBlock(mVegas.Project, MainWindow.LRZ("Tracking")))
                {
                    try
                    {
                        Timecode trackerOffsetCurrentClipTimeline = mtFx.CurrentTime;
                        int directionIndex = 0; // forward trackAll
                        if (isForwardTrack)
                        {   // endTimelineFrame > startTimelineFrame
                            directionIndex = 0; // forward trackAll
                            if (isOneFrameTrack) { directionIndex = 3; }
                        }
                        else
                        {
                            directionIndex = 1; // backward trackAll
                            if (isOneFrameTrack) { directionIndex = 4; }
                        }
                        direction.Value = Array.Find(direction.Choices, x => x.Index == directionIndex);
                        // An interval of 1 puts a keyframe on every frame.
                        kfInterval.Value = 1; // Analyze each frame

                        // cbMode indexes 0 and 1 pass through as mode choices. Similarity becomes
                        // choice 4, Affine 2 and Homography 3. Example: Similarity at cbMode index
                        // 2 sends choice 4.
                        int modeIndex = cbMode.SelectedIndex;
                        // The first existing mocha tracking algorithm: Rigid motion
                        if (modeIndex > 1)
                        {
                            GeomModelUi geomModel = (GeomModelUi)cbMode.SelectedItem;
                            switch (geomModel.Algorithm)
                            {
                                case GtModelAlgorithm.Similarity:
                                    modeIndex = 4; // homography
                                    break;
                                case GtModelAlgorithm.Affine:
                                    modeIndex = 2; // affine
                                    break;
                                case GtModelAlgorithm.Homography:
                                    modeIndex = 3; // perspective
                                    break;
                            }
                        }
                        transform.Value = Array.Find(transform.Choices, x => x.Index == modeIndex);
                        algorithmPrecision.Value = Array.Find(algorithmPrecision.Choices, x => x.Index == (cbPrecision.SelectedIndex == 0 ? 0 : 1));
                        // Writing 3 and announcing the change runs the tracking. Afterwards the
                        // same parameter holds the result, which is read as a ReturnCode.
                        startIntTrk.Value = 3;   // Transform button use 3 to track and remove outside keyframes
                        startIntTrk.ParameterChanged(true);
                        rc = (ReturnCode)startIntTrk.Value;
                    }
                    catch (Exception ex)
                    {
                        // On failure rc keeps RC_WrongImageFormat, which UpdateStatusBox does not
                        // translate, so the previous status text stays.
                        string txt = string.Format(CultureInfo.CurrentCulture, "Failed ({0})", ex.Message);
                        Vegas.COM.LogEvent("Error: " + txt);
                    }
                }

                // Mark the first keyframe to be not analyzed
                oneCornerParameter = mtFx.FindParameterByName("TrkTransformPoints_" + maskId + "0") as OFXDouble2DParameter;
                // Groups the slot's keyframe frames into runs of consecutive frames and paints
                // each finished run as manually adjusted. Example: keys 10, 11, 12, 20 paint
                // frames 10 to 12; the loop stops once the last key, 20, is reached.
                if (oneCornerParameter != null
                && oneCornerParameter.IsAnimated && oneCornerParameter.Keyframes.Count > 1)
                {
                    List<int> frames2Mark = new List<int>();

                    foreach (OFXDouble2DKeyframe keyframe in oneCornerParameter.Keyframes)
                    {
                        frames2Mark.Add((int)keyframe.Time.FrameCount);
                    }
                    frames2Mark.Sort();
                    int firstFrame = frames2Mark[0], lastFrame = firstFrame;
                    int idx = 0;
                    while (lastFrame != frames2Mark.Last<int>())
                    {
                        // The empty loop body advances idx while the frames stay consecutive; on
                        // exit frames2Mark[idx - 1] is the run's last frame.
                        for (int curFrame = lastFrame; (lastFrame == curFrame) && (idx < frames2Mark.Count - 1); idx++, lastFrame = frames2Mark[idx], curFrame++) ;
                        // The painted range ends (exclusive) just after the run's last keyframe,
                        // so a gap before the next keyframe is not painted.
                        UpdateProgressBar(firstFrame, frames2Mark[idx - 1] + 1, FrameStatus.ManuallyAdjusted);
                        firstFrame = lastFrame;
                    }
                }
            }
            else
            {   // Track an enabled shape, not controlled by the multimask FX / Mocha
                // Motion-tracker effects take their tracking settings as integer parameters; any
                // missing one means no tracking.
                OFXIntegerParameter trackDirection = mtFx.FindParameterByName("Direction") as OFXIntegerParameter;
                OFXInteger2DParameter range = mtFx.FindParameterByName("DetectionRange") as OFXInteger2DParameter;
                OFXIntegerParameter startTracking = mtFx.FindParameterByName("Status") as OFXIntegerParameter;
                OFXIntegerParameter transform = mtFx.FindParameterByName("MotionModel") as OFXIntegerParameter;
                OFXIntegerParameter trackingPrecision = mtFx.FindParameterByName("Tracker") as OFXIntegerParameter;

                if (startTracking == null || range == null || trackDirection == null
                    || transform == null || trackingPrecision == null)
                {
                    isTracking = false;
                    return false;
                }

                // The corners are only needed to test whether the mask is off-frame at the start
                // frame.
                OFXDouble2DParameter cornerTL = mtFx.FindParameterByName("CornerTL") as OFXDouble2DParameter;
                OFXDouble2DParameter cornerTR = mtFx.FindParameterByName("CornerTR") as OFXDouble2DParameter;
                OFXDouble2DParameter cornerBR = mtFx.FindParameterByName("CornerBR") as OFXDouble2DParameter;
                OFXDouble2DParameter cornerBL = mtFx.FindParameterByName("CornerBL") as OFXDouble2DParameter;

                // Start tracking with UI
                bool? trackedFrameIsOutside;
                bool isForwardTrack = endTimelineFrame > startTimelineFrame;
                using (UndoBlock undo = new UndoBlock(mVegas.Project, MainWindow.LRZ("Tracking")))
                {   // Set mask frame range
                    Timecode trackerOffsetCurrentClipTimeline = mtFx.CurrentTime;
                    // Direction is +1 or -1. The range starts at the effect-local current frame
                    // and spans the same frame count as the timeline request. Example: local 30,
                    // start 150, end 181 give a range of 30 to 61; going backward from 150 to 120
                    // gives 30 to 0.
                    trackDirection.Value = isForwardTrack ? 1 : -1;
                    long diffFrames = endTimelineFrame - startTimelineFrame;
                    range.Value = new OFXInteger2D()
                    {
                        X = (int)trackerOffsetCurrentClipTimeline.FrameCount,
                        Y = (int)(trackerOffsetCurrentClipTimeline.FrameCount + diffFrames),
                    };

                    trackedFrameIsOutside = MaskIsOutside(cornerTL, cornerTR, cornerBR, cornerBL, trackerOffsetCurrentClipTimeline);
                    // A non-inverted mask that is fully off-frame is not tracked. Every frame in
                    // the range gets an outside keyframe, then the inner ones are deleted, leaving
                    // only the two end keys, both outside.
                    if (!chkMaskInvert.IsChecked.Value && trackedFrameIsOutside.HasValue && trackedFrameIsOutside.Value)
                    {
                        for (long outsideFrame = Math.Min(startTimelineFrame, endTimelineFrame); outsideFrame <= Math.Max(startTimelineFrame, endTimelineFrame); ++outsideFrame)
                        {
                            SetMaskKeyframesToOutside(cornerTL, cornerTR, cornerBR, cornerBL, Timecode.FromFrames(outsideFrame), mCurrentClip.Start);
                        }
                        DeleteMaskKeyframes(cornerTL, cornerTR, cornerBR, cornerBL, startTimelineFrame, endTimelineFrame, mCurrentClip.Start);
                    }
                    else
                    {
                        // Set motion model/tracker
                        transform.Value = (int)((GeomModelUi)cbMode.SelectedItem).Algorithm;
                        // The combo boxes' enum values go directly into the effect's MotionModel
                        // and Tracker parameters.
                        TrackerUi trackerItem = (TrackerUi)cbPrecision.SelectedItem;
                        trackingPrecision.Value = (int)trackerItem.Algorithm;

                        // Track mask
                        if (fxHavingMotionData == null)
                        {
                            // Status 3 tracks from image data; 4 tracks from motion vectors copied
                            // from the slow-motion effect over the same range.
                            startTracking.Value = 3; // Transform button use 3 to track and remove outside keyframes
                        }
                        else
                        {
                            OFXCustomParameter bufferPoints = fxHavingMotionData.OFXEffect.FindParameterByName("BufferPoints") as OFXCustomParameter;
                            OFXCustomParameter motionVecTracks = mtFx.FindParameterByName("MotionVectors") as OFXCustomParameter;
                            CopyMotionTracks.CopyFromSloMotion(ref bufferPoints, ref motionVecTracks, trackerOffsetCurrentClipTimeline, Timecode.FromFrames(trackerOffsetCurrentClipTimeline.FrameCount + diffFrames));
                            startTracking.Value = 4; // Attach to existing motion track
                        }
                        // Announcing the change runs the tracking; the result is read back from
                        // Status afterwards.
                        startTracking.ParameterChanged(true);
                    }

                    // Moves the effect to the range end and the cursor to the matching timeline
                    // frame. Example: end 61 plus offset 120 puts the cursor at 181.
                    mtFx.CurrentTime = Timecode.FromFrames(range.Value.Y);
                    mVegas.Transport.CursorPosition = mtFx.CurrentTime + initialCursorProjectTime;
                }
                rc = (ReturnCode)startTracking.Value;
                // The whole range is painted red when the mask was off-frame, green otherwise.
                // Weak results also mark the range end as low precision.
                UpdateProgressBar(Math.Min(range.Value.X, range.Value.Y), Math.Max(range.Value.X, range.Value.Y), trackedFrameIsOutside.Value ? FrameStatus.NoMotionVectors : FrameStatus.HasMotionVectors);
                if (rc == ReturnCode.RC_LowTrackCount || rc == ReturnCode.RC_UnableToFindModel || rc == ReturnCode.RC_OkButModelSwitch)
                {   // One frame at the end of this range
                    UpdateProgressBar(range.Value.Y, range.Value.Y, FrameStatus.LowPrecision);
                }
                // A lost model on an off-screen mask starts a further pass from the frame past the
                // range end. Range values are effect-local, so the effect's timeline start is added.
                if (rc == ReturnCode.RC_UnableToFindModel && trackedFrameIsOutside.HasValue && trackedFrameIsOutside.Value)
                {   // Track inverted image
                    // The new start is the frame past the range end converted back to the
                    // timeline. Example: forward with end 61 and offset 120 restarts at 182 with
                    // the same end.
                    if (isForwardTrack)
                    {
                        DoTracking(range.Value.Y + 1 + initialCursorProjectTime.FrameCount, endTimelineFrame);
                    }
                    else
                    {
                        DoTracking(range.Value.Y - 1 + initialCursorProjectTime.FrameCount, endTimelineFrame);
                    }
                }
                // No image data within three frames of the requested end is treated as success.
                // Example: end 301 with range end plus offset at 299 gives 302 > 301, so rc
                // becomes RC_Ok.
                if (rc == ReturnCode.RC_NoImageData && range.Value.Y + initialCursorProjectTime.FrameCount + 3 > endTimelineFrame)
                {   // Ignore last frame to not track until the frame after clip end
                    rc = ReturnCode.RC_Ok;
                }
            }

            UpdateStatusBox(rc);

            // Callers that chain passes pass false so the draft preview stays between passes. The
            // final pass restores the saved size and quality, re-enables keyframe time changes and
            // clears isTracking.
            if (resetPreviewSetting)
            {
                mProj.Preview.PreviewSize = this.selectedPreviewSize;
                using (UndoBlock undo = new UndoBlock(mVegas.Project, MainWindow.LRZ("Title")))
                {
                    mProj.Preview.RenderQuality = this.selectedPreviewQuality;
                }
                mVegas.SetPreference(TPreferenceBOOLType.TrackingCanModifyKeyframeTime, true);
                isTracking = false;
            }

            return true;
        }

        /// <summary>
        /// Gives the pixel size the tracked coordinates refer to: a tracker's own ClipSize, or the
        /// project frame size for other entries. When reading fails it rebuilds the list and
        /// returns 1 x 1.
        /// </summary>
        private OFXInteger2D GetClipSize()
        {
            try
            {   // Swap DT_MT parameters for mask tracking effect <-> custom point values
                MaskTrackingEffect fx = (MaskTrackingEffect)cbMasks.SelectedItem;
                if (fx.fxType == moTrackFxId)
                {
                    OFXEffect fxMt = fx.Effect.OFXEffect;
                    OFXInteger2DParameter clipSize = fxMt.FindParameterByName("ClipSize") as OFXInteger2DParameter;
                    return clipSize.Value;
                }
                else
                {
                    return new OFXInteger2D()
                    {
                        X = this.mVegas.Project.Video.Width,
                        Y = this.mVegas.Project.Video.Height,
                    };
                }
            }
            catch (Exception ex)
            {
                string txt = string.Format(CultureInfo.CurrentCulture, "Failed to get Parameter(ClipSize) ({0}), retry", ex.Message);
                Vegas.COM.LogEvent("Error: " + txt);
                this.RefreshEffects(); // avoids OFXequal exceptions after copying FXs without refreshing the tool
                return new OFXInteger2D()
                {
                    X = 1,
                    Y = 1,
                };
            }
        }

        /// <summary>
        /// Returns the four corner parameters of the selected entry in the order the copy helpers
        /// expect. Masking slots take their points in the order 0, 1, 3, 2. A disabled slot gives
        /// four nulls rather than null.
        /// </summary>
        private OFXDouble2DParameter[] GetCorners()
        {
            if (cbMasks.SelectedItem == null)
            {   // Sanity
                return null;
            }

            // Chosse DT_MT parameters according to selected FX
            MaskTrackingEffect fx = (MaskTrackingEffect)cbMasks.SelectedItem;
            OFXEffect curFx = fx.Effect.OFXEffect;
            OFXDouble2DParameter[] fourCorners = new OFXDouble2DParameter[4];

            if (fx.fxType.Equals(bzMaskingFxId))
            {
                int maskId = fx.identifier2nd;
                OFXBooleanParameter enable = curFx.FindParameterByName("Enable_" + maskId) as OFXBooleanParameter;
                bool isBzMaskActive = enable != null && enable.Value;
                if (isBzMaskActive)
                {   // Get corners
                    fourCorners[0] = curFx.FindParameterByName("TrkTransformPoints_" + maskId + "0") as OFXDouble2DParameter;
                    fourCorners[1] = curFx.FindParameterByName("TrkTransformPoints_" + maskId + "1") as OFXDouble2DParameter;
                    fourCorners[2] = curFx.FindParameterByName("TrkTransformPoints_" + maskId + "3") as OFXDouble2DParameter;
                    fourCorners[3] = curFx.FindParameterByName("TrkTransformPoints_" + maskId + "2") as OFXDouble2DParameter;
                }
            }
            else if (fx.fxType.Equals(Utilities.mochaFxId))
            {   // Get corners
                fourCorners[0] = curFx.FindParameterByName("surfaceTopLeft") as OFXDouble2DParameter;
                fourCorners[1] = curFx.FindParameterByName("surfaceTopRight") as OFXDouble2DParameter;
                fourCorners[2] = curFx.FindParameterByName("surfaceBottomRight") as OFXDouble2DParameter;
                fourCorners[3] = curFx.FindParameterByName("surfaceBottomLeft") as OFXDouble2DParameter;
            }
            else
            {   // Get corners
                fourCorners[0] = curFx.FindParameterByName("CornerTL") as OFXDouble2DParameter;
                fourCorners[1] = curFx.FindParameterByName("CornerTR") as OFXDouble2DParameter;
                fourCorners[2] = curFx.FindParameterByName("CornerBR") as OFXDouble2DParameter;
                fourCorners[3] = curFx.FindParameterByName("CornerBL") as OFXDouble2DParameter;
            }
            return fourCorners;
        }

        /// <summary>
        /// Cursor position relative to the clip start, the time base the copy helpers use for the
        /// tracker. Without a clip it is a default Timecode.
        /// </summary>
        private Timecode GetTrackerTime()
        {
            if (mCurrentClip == null)
                return new Timecode();
            else
                return mVegas.Transport.CursorPosition - mCurrentClip.Start;
        }

        /// <summary>
        /// Copies the tracked motion into a stabilize effect, using the source size from
        /// GetClipSize.
        /// </summary>
        private bool copyExternalMotion(Effect fx, OFXDouble2DParameter[] fourCorners, GtModelAlgorithm algorithm, string sourceFx)
        {   // Do not change the copy order
            OFXInteger2D clipSize = GetClipSize();
            return CopyMotionTracks.CopyToStabilize(fourCorners, algorithm, GetTrackerTime(), sourceFx, fx, clipSize);
        }

        private bool copyPiP(Effect fx, OFXDouble2DParameter[] fourCorners, GtModelAlgorithm algorithm, Timecode eventTime, string sourceFx, bool useExactCopies = false)
        {   // Do not change the copy order
            // The picture-in-picture effect's DistortionHgSize is set to the source size before
            // copying, so the copied corners are scaled against the right frame.
            OFXDouble2DParameter distortionHgSize = fx.OFXEffect.FindParameterByName("DistortionHgSize") as OFXDouble2DParameter;
            OFXInteger2D clipSize = GetClipSize();
            distortionHgSize.Value = new OFXDouble2D()
            {   // Set matrix size DT_MT to video width/height
                X = clipSize.X,
                Y = clipSize.Y,
            };

            return CopyMotionTracks.CopyToPip(fourCorners, algorithm, GetTrackerTime(), sourceFx, fx, eventTime, useExactCopies);
        }

        private bool copyBzMask(Effect fx, OFXDouble2DParameter[] fourCorners, GtModelAlgorithm algorithm, Timecode eventTime, string sourceFx, int targetMask, bool useExactCopies = false)
        {
            // Copies the corners into one slot of a masking effect. The last argument is always
            // true here.
            return CopyMotionTracks.CopyToBzMasking(fourCorners, algorithm, GetTrackerTime(), GetClipSize(), sourceFx, fx, targetMask, eventTime, useExactCopies, true);
        }

        #region Variables and UI
        //Fill Vegas SubMenu for TransferMenu
        private void PopulateAttachMenu()
        {
            // Create menu
            bAttach.Items.Clear();

            // Builds the transfer menu: one submenu for each event overlapping the current clip,
            // holding add-effect actions, known target effects (masking slots as a nested menu)
            // and generic position or rotation parameters. Each item gets a new menuId so
            // drag-and-drop can find it again.
            Tuple<VideoEvent, bool>[] validEvents = GetValidVideoEvents();
            // Rotation parameters are offered only when the model is not pure translation.
            bool needsRotationParam = !(((GeomModelUi)cbMode.SelectedItem).Algorithm == GtModelAlgorithm.Translation);
            int menuId = 0;

            foreach (Tuple<VideoEvent, bool> t in validEvents)
            {
                VideoEvent evnt = t.Item1;
                bool eventIsPlaying = t.Item2;

                // Errors while listing one event are logged and that event is skipped; the rest of
                // the menu is still built.
                try
                {
                    Effect[] effectsTarget = GetKnownVideoEffectsAsTarget(evnt);
                    Tuple<Effect, OFXParameter>[] osdFxEffects = GetValidGenericVideoEffects(evnt, needsRotationParam);
                    Tuple<Effect, OFXParameter>[] osdFxMediaGenerators = GetValidGenericMediaGenerators(evnt, needsRotationParam);

                    FxMenuItem eventMenuItem = new FxMenuItem(++menuId, evnt.ActiveTake.Name)
                    {
                        Event = evnt,
                    };

                    bool containsPiP = effectsTarget.ToList().Find(delegate (Effect fx) { return fx.PlugIn.UniqueID == pipFxId; }) != null;
                    bool containsBzMask = effectsTarget.ToList().Find(delegate (Effect fx) { return fx.PlugIn.UniqueID == bzMaskingFxId; }) != null;
                    bool containsStabilize = effectsTarget.ToList().Find(delegate (Effect fx) { return fx.PlugIn.UniqueID == stabilizeId; }) != null;

                    // Picture-in-picture can be added only to other events that lack it. Bezier
                    // masking and stabilize can be added only to the current clip.
                    if (!containsPiP && evnt != mCurrentClip)
                    {
                        FxMenuItem addFxMenu = new FxMenuItem(++menuId, MainWindow.LRZ("AddPiP"), null, AddFX.AddPiP)
                        {
                            Event = evnt,
                            PresentAtCursor = eventIsPlaying,
                            Type = FxMenuItem.EventAction.ProcessEvent,
                        };
                        addFxMenu.Click += this.bAttach_ClickEvent;
                        eventMenuItem.Items.Add(addFxMenu);
                    }

                    if (!containsBzMask && evnt == mCurrentClip)
                    {
                        FxMenuItem addFxMenu = new FxMenuItem(++menuId, MainWindow.LRZ("AddBezier"), null, AddFX.AddBzMask)
                        {
                            Event = evnt,
                            PresentAtCursor = eventIsPlaying,
                            Type = FxMenuItem.EventAction.ProcessEvent,
                        };
                        addFxMenu.Click += this.bAttach_ClickEvent;
                        eventMenuItem.Items.Add(addFxMenu);
                    }

                    if (!containsStabilize && evnt == mCurrentClip)
                    {
                        FxMenuItem addFxMenu = new FxMenuItem(++menuId, MainWindow.LRZ("AddStabilize"), null, AddFX.AddStabilize)
                        {
                            Event = evnt,
                            PresentAtCursor = eventIsPlaying,
                            Type = FxMenuItem.EventAction.ProcessEvent,
                        };
                        addFxMenu.Click += this.bAttach_ClickEvent;
                        eventMenuItem.Items.Add(addFxMenu);
                    }

                    foreach (Effect fx in effectsTarget)
                    {
                        try
                        {
                            FxMenuItem menuItem = new FxMenuItem(++menuId, fx.OFXEffect.Label, fx, null);

                            if (fx.PlugIn.UniqueID == bzMaskingFxId)
                            {   // Create a submenu: Multiple masks per FX!
                                // Slot items come from parameters whose name contains "Enable", in
                                // parameter order. idx is the position among those, so the label
                                // is Mask idx+1 and the data (AddFX)(idx + 3).
                                List<OFXParameter> enableParameters = fx.OFXEffect.Parameters.ToList().Where(x => x.Name.Contains("Enable")).ToList();
                                for (int idx = 0; idx < enableParameters.Count; ++idx)
                                {
                                    OFXBooleanParameter activeParameter = (OFXBooleanParameter)enableParameters[idx];
                                    if (activeParameter != null && activeParameter.Value)
                                    {
                                        FxMenuItem subMenuItem = new FxMenuItem(++menuId, string.Format(CultureInfo.CurrentCulture, "{0} {1}", MainWindow.LRZ("Mask"), (idx + 1)), fx, (AddFX)(idx + 3))
                                        {
                                            Event = evnt,
                                            PresentAtCursor = eventIsPlaying,
                                            Type = FxMenuItem.EventAction.ProcessEffect,
                                        };
                                        subMenuItem.Click += this.bAttach_ClickEffect;
                                        menuItem.Items.Add(subMenuItem);
                                    }
                                }
                                // With fewer than two enabled slots, the nested menu becomes one
                                // clickable item. It carries that slot's data, or AddBzMask when
                                // no slot is enabled.
                                if (menuItem.Items.Count < 2)
                                {
                                    menuItem = new FxMenuItem(++menuId, fx.OFXEffect.Label, fx, menuItem.Items.IsEmpty ? AddFX.AddBzMask : ((FxMenuItem)menuItem.Items[0]).Data)
                                    {
                                        Event = evnt,
                                        PresentAtCursor = eventIsPlaying,
                                        Type = FxMenuItem.EventAction.ProcessEffect,
                                    };
                                    menuItem.Click += this.bAttach_ClickEffect;
                                }
                            }
                            else
                            {
                                menuItem.Event = evnt;
                                menuItem.PresentAtCursor = eventIsPlaying;
                                menuItem.Type = FxMenuItem.EventAction.ProcessEffect;
                                menuItem.Click += this.bAttach_ClickEffect;
                            }
                            // Only items that still have children get the submenu template.
                            if (menuItem.HasItems)
                            {
                                menuItem.Template = (ControlTemplate)this.FindResource("SubMenuItemButton");
                            }
                            eventMenuItem.Items.Add(menuItem);
                        }
                        catch (Exception ex)
                        {
                            string txt = string.Format(CultureInfo.CurrentCulture, "Failed to process current event ({0}, Error: {1}", fx.PlugIn.Name, ex.Message);
                            Vegas.COM.LogEvent("Error: " + txt);
                        }
                    }
                    foreach (Tuple<Effect, OFXParameter> t2 in osdFxMediaGenerators)
                    {   // Add media generator
                        FxMenuItem newFxParameterItem = new FxMenuItem(++menuId, t2.Item2.Label, null, t2.Item2)
                        {
                            Event = evnt,
                            PresentAtCursor = eventIsPlaying,
                            Type = FxMenuItem.EventAction.ProcessParameter,
                        };
                        newFxParameterItem.Click += this.bAttach_ClickParameter;
                        eventMenuItem.Items.Add(newFxParameterItem);
                    }
                    foreach (Tuple<Effect, OFXParameter> t2 in osdFxEffects)
                    {
                        OFXEffect osdFx = t2.Item1.OFXEffect;
                        OFXParameter p = t2.Item2;
                        // Labels read Effect.Parameter, or Effect.Parent.Parameter when the
                        // parameter has a parent, found as the first parameter whose name contains
                        // the parent's name.
                        string pLabel = osdFx.Label + ".";
                        // Add menu entry to apply rotational mask to selected event, applying to all parameters is not supported
                        if (p.ParentName != null)
                        {
                            string parentName = p.ParentName;
                            OFXParameter parent = osdFx.Parameters.ToList().Where(x => x.Name.Contains(parentName)).FirstOrDefault<OFXParameter>();
                            pLabel += parent.Label + ".";
                        }
                        pLabel += p.Label;
                        FxMenuItem newFxParameterItem = new FxMenuItem(++menuId, pLabel, null, p)
                        {
                            Event = evnt,
                            PresentAtCursor = eventIsPlaying,
                            Type = FxMenuItem.EventAction.ProcessParameter,
                        };
                        newFxParameterItem.Click += this.bAttach_ClickParameter;
                        eventMenuItem.Items.Add(newFxParameterItem);
                    }
                    // Events that ended up with no actions are left out of the menu.
                    if (eventMenuItem.HasItems)
                    {
                        eventMenuItem.Template = (ControlTemplate)this.FindResource("SubMenuItemButton");
                        bAttach.Items.Add(eventMenuItem);
                    }
                }
                catch (Exception ex)
                {
                    string txt = string.Format(CultureInfo.CurrentCulture, "Failed to process current FX ({0}, Error: {1}", evnt.ActiveTake.Name, ex.Message);
                    Vegas.COM.LogEvent("Error: " + txt);
                }
            }

        }

        //Fill Vegas SubMenu for AddMenu
        private void PopulateAddMenu()
        {
            // Builds the add menu: masking and picture-in-picture effects from the clip and its
            // media, each masking effect with one AddMask item per enabled slot, plus three fixed
            // entries at the top.
            bAddMenu.Items.Clear();
            if (mCurrentClip == null)
                return;

            Media mediaObject = null;
            // A failed media lookup is ignored, and the menu then shows only the clip's own
            // effects.
            try
            {
                if (mCurrentClip.ActiveTake != null)
                {
                    mediaObject = mVegas.Project.MediaPool[mCurrentClip.ActiveTake.Media.KeyString] as Media;
                }
            }
            catch (Exception) { }
            // Get the Known Video Effect as Source
            List<Effect> foundFxAsSource = GetKnownVideoEffectsAsSource(mCurrentClip.Effects);
            // If found, add to the found effct has source
            if (mediaObject != null)
            {
                foundFxAsSource.AddRange(GetKnownVideoEffectsAsSource(mediaObject.Effects));
            }
            foreach (Effect fx in foundFxAsSource)
            {
                // Top-level effect items get no Click handler; only the slot items under a masking
                // effect add a tracker.
                FxMenuItem fxMenuItem = new FxMenuItem(-1, fx.OFXEffect.Label, fx, null);
                if (fx.PlugIn.UniqueID == bzMaskingFxId)
                {
                    List<OFXParameter> enableParameters = fx.OFXEffect.Parameters.ToList().Where(x => x.Name.Contains("Enable")).ToList();
                    for (int idx = 0; idx < enableParameters.Count; ++idx)
                    {
                        OFXBooleanParameter activeParameter = (OFXBooleanParameter)enableParameters[idx];
                        if (activeParameter != null && activeParameter.Value)
                        {
                            FxMenuItem subMenuItem = new FxMenuItem(-1, string.Format(CultureInfo.CurrentCulture, "{0} {1}", MainWindow.LRZ("Mask"), (idx + 1)), fx, (AddFX)(idx + 3))
                            {
                                FX = fx,
                                Type = FxMenuItem.EventAction.AddMask,
                            };
                            subMenuItem.Click += this.AddMask;
                            fxMenuItem.Items.Add(subMenuItem);
                        }
                    }
                }
                if (fxMenuItem.HasItems)
                {
                    fxMenuItem.Template = (ControlTemplate)this.FindResource("SubMenuItemButton");
                }
                bAddMenu.Items.Add(fxMenuItem);
            }
            MenuItem importMochaShape = new FxMenuItem(-1, MainWindow.LRZ("ImportMochaShape"), null, AddFX.UseMochaShape)
            {
                Type = FxMenuItem.EventAction.AddMask,
            };
            importMochaShape.Click += this.AddMaskMochaShape;
            // Each fixed entry is inserted at index 0, so the final order from the top is empty
            // mask, tracking-file import, shape import, then the effect items.
            bAddMenu.Items.Insert(0, importMochaShape);
            bAddMenu.Visibility = System.Windows.Visibility.Visible;

            MenuItem importMochaTxt = new FxMenuItem(-1, MainWindow.LRZ("ImportMochaTxt"), null, AddFX.UseMochaTxt)
            {
                Type = FxMenuItem.EventAction.AddMask,
            };
            importMochaTxt.Click += this.AddMaskMocha;
            bAddMenu.Items.Insert(0, importMochaTxt);
            bAddMenu.Visibility = System.Windows.Visibility.Visible;

            // Data and FX are both null, so AddMask uses its default square.
            importMochaTxt = new FxMenuItem(-1, MainWindow.LRZ("AddEmptyMask"), null, null)
            {
                Type = FxMenuItem.EventAction.AddMask,
            };
            importMochaTxt.Click += this.AddMask;
            bAddMenu.Items.Insert(0, importMochaTxt);
            bAddMenu.Visibility = System.Windows.Visibility.Visible;
        }
        #endregion

        // Set track controls
        private void MaskSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The bar is cleared on every selection change, including those during a rebuild,
            // before any keyframes are repainted.
            UpdateProgressBar(0, 100, FrameStatus.NotAnalyzed, true);
            // During a rebuild the handler stops here so overlays and parameters are not touched.
            if (!isValidated)
                return;

            // Moves the forced overlay from the old entry to the new one in one undo step. Each
            // half is guarded separately, so a vanished effect does not block the other.
            using (UndoBlock undo = new UndoBlock(mVegas.Project, MainWindow.LRZ("Title")))
            {
                try
                {
                    if (e.RemovedItems.Count == 1)
                    {
                        MaskTrackingEffect mt = (MaskTrackingEffect)e.RemovedItems[0];
                        mt.Effect.ForceShowingOverlayInteract = false; // Deactivate overlay
                    }
                }
                catch (Exception ex)
                {
                    Vegas.COM.LogEvent("Warning OverlayInteract (" + e.RemovedItems[0].ToString() + "): " + ex.Message);
                }
                try
                {
                    if (e.AddedItems.Count == 1)
                    {
                        MaskTrackingEffect mt = (MaskTrackingEffect)e.AddedItems[0];
                        if (!mt.Effect.ForceShowingOverlayInteract)
                        {
                            mt.Effect.ForceShowingOverlayInteract = true; // Activate overlay
                        }
                    }
                }
                catch (Exception ex)
                {
                    Vegas.COM.LogEvent("Warning OverlayInteract (" + e.AddedItems[0].ToString() + "): " + ex.Message);
                }
            }
            if (this.cbMasks.SelectedItem == null)
                return;
            showCurrentMotionTrackerOverlay(isFocused);

            MaskTrackingEffect fx = (MaskTrackingEffect)this.cbMasks.SelectedItem;
            this.selectedMask = this.cbMasks.SelectedIndex;
            OFXEffect curFx = fx.Effect.OFXEffect;
            GtModelAlgorithm algorithm = GtModelAlgorithm.Homography; // The "most useful" in old plugin
            TrackerAlgorithm tracker = TrackerAlgorithm.LK;
            bool isMotionTrackFx = false;
            // Masking slots can only be tracked; removing, inverting, showing vectors and
            // transferring from them are disabled.
            if (fx.fxType.Equals(bzMaskingFxId))
            {
                int maskId = fx.identifier2nd;
                OFXBooleanParameter enable = curFx.FindParameterByName("Enable_" + maskId) as OFXBooleanParameter;
                isMotionTrackFx = enable != null && enable.Value;
                bRemove.IsEnabled = false;
                chkMaskInvert.IsEnabled = false;
                chkShowFeatures.IsEnabled = false;
                bAttach.IsEnabled = false;
                bAttachDrag.IsEnabled = false;
                if (isMotionTrackFx)
                {
                    // Writing 10 plus the slot makes the effect show that slot's track.
                    // UpdateControlValues later reads the value back to restore the selection.
                    using (UndoBlock undo = new UndoBlock(mVegas.Project, scriptName))
                    {   // Display track of the mask shape
                        OFXIntegerParameter startIntTrk = curFx.FindParameterByName("StartIntTrk_" + maskId) as OFXIntegerParameter;
                        startIntTrk.Value = 10 + maskId;
                        curFx.AllParametersChanged();
                    }
                    OFXChoiceParameter modeChoice = curFx.FindParameterByName("ModeTrk_" + maskId) as OFXChoiceParameter;
                    if (modeChoice != null)
                    {
                        // Mode choices 0, 1 and 2 map to Translation, RigidMotion and Affine; any
                        // other choice counts as Homography.
                        switch (modeChoice.Value.Index)
                        {
                            case 0:
                                algorithm = GtModelAlgorithm.Translation;
                                break;
                            case 1:
                                algorithm = GtModelAlgorithm.RigidMotion;
                                break;
                            case 2:
                                algorithm = GtModelAlgorithm.Affine;
                                break;
                            default:
                                algorithm = GtModelAlgorithm.Homography;
                                break;
                        }
                    }
                    modeChoice = curFx.FindParameterByName("PrecisionTrk_" + maskId) as OFXChoiceParameter;
                    if (modeChoice != null)
                    {
                        int choiceIndex = modeChoice.Value.Index;
                        if (choiceIndex == 0)
                        {
                            tracker = TrackerAlgorithm.SAD;
                        }
                        else
                        {   // betterHybrid
                            tracker = TrackerAlgorithm.LK;
                        }
                    }
                    oneCornerParameter = curFx.FindParameterByName("TrkTransformPoints_" + maskId + "0") as OFXDouble2DParameter;
                }
                else
                {
                    // A disabled slot leaves the track buttons as they were and appends a note to
                    // the status text.
                    UpdateStatusBox(ReturnCode.RC_WrongImageFormat, MainWindow.LRZ("NoBzMaskEnabled"));
                    return;
                }
            }
            else if (fx.fxType.Equals(Utilities.mochaFxId))
            {
                // Entries for Utilities.mochaFxId effects can be removed and transferred but not
                // tracked here.
                isMotionTrackFx = false;
                bRemove.IsEnabled = true;
                chkMaskInvert.IsEnabled = false;
                chkShowFeatures.IsEnabled = false;
                bAttach.IsEnabled = true;
                bAttachDrag.IsEnabled = true;
                oneCornerParameter = curFx.FindParameterByName("surfaceTopLeft") as OFXDouble2DParameter;
            }
            else
            {
                // Motion trackers store their model and tracker as enum integers, which are cast
                // back for the combo boxes.
                isMotionTrackFx = true;
                bRemove.IsEnabled = true;
                chkMaskInvert.IsEnabled = true;
                chkShowFeatures.IsEnabled = true;
                bAttach.IsEnabled = isMotionTrackFx;
                bAttachDrag.IsEnabled = true;
                OFXIntegerParameter modeChoice = curFx.FindParameterByName("MotionModel") as OFXIntegerParameter;
                if (modeChoice != null)
                {
                    algorithm = (GtModelAlgorithm)modeChoice.Value;
                }
                modeChoice = curFx.FindParameterByName("Tracker") as OFXIntegerParameter;
                if (modeChoice != null)
                {
                    tracker = (TrackerAlgorithm)modeChoice.Value;
                }
                OFXBooleanParameter invert = curFx.FindParameterByName("MaskInvert") as OFXBooleanParameter;
                chkMaskInvert.IsChecked = invert != null && invert.Value;
                OFXBooleanParameter showVec = curFx.FindParameterByName("ShowMotionVectors") as OFXBooleanParameter;
                OFXCustomParameter customParam = curFx.FindParameterByName("MotionVectors") as OFXCustomParameter;
                // Showing vectors is offered only once the tracker has motion-vector keyframes.
                chkShowFeatures.IsEnabled = customParam != null && customParam.Keyframes.Count > 0;
                chkShowFeatures.IsChecked = showVec != null && showVec.Value;
                oneCornerParameter = curFx.FindParameterByName("CornerTL") as OFXDouble2DParameter;
            }

            // Controls
            bBackOne.IsEnabled = isMotionTrackFx;
            // Track buttons follow whether this entry can be tracked at all.
            bBackTrack.IsEnabled = isMotionTrackFx;
            bTrackAll.IsEnabled = isMotionTrackFx;
            bForwardOne.IsEnabled = isMotionTrackFx;
            bForTrack.IsEnabled = isMotionTrackFx;

            // Colors
            chkMaskInvert.Foreground = chkMaskInvert.IsEnabled ? AppColors.ColorText : AppColors.ColorTextGrey;
            // Disabled check boxes get the grey text color.
            chkShowFeatures.Foreground = chkShowFeatures.IsEnabled ? AppColors.ColorText : AppColors.ColorTextGrey;

            // Motion algorithm
            this.cbMode.SelectedIndex = this.cbMode.Items.IndexOf(new GeomModelUi(algorithm));
            // Entries are found by value; a value not in the list gives -1, which clears that
            // combo box.
            this.cbPrecision.SelectedIndex = this.cbPrecision.Items.IndexOf(new TrackerUi(tracker));

            // Update progress bar based on keyframes
            if (oneCornerParameter != null
                && oneCornerParameter.IsAnimated
                && oneCornerParameter.Keyframes.Count > 1)
            {
                // Adjacent keyframe frames merge into runs, and each run is painted from its first
                // frame to its last. Example: keys 5, 6, 7, 12 give the calls (5, 7) and (12, 12).
                long firstFrame = oneCornerParameter.Keyframes[0].Time.FrameCount, lastFrame = firstFrame;
                for (int idx = 1; idx < oneCornerParameter.Keyframes.Count; ++idx)
                {
                    long curFrame = oneCornerParameter.Keyframes[idx].Time.FrameCount;
                    if (curFrame == lastFrame + 1)
                    {
                        lastFrame = curFrame;
                    }
                    else
                    {
                        UpdateProgressBar((int)firstFrame, (int)lastFrame, FrameStatus.ManuallyAdjusted);
                        firstFrame = curFrame;
                        lastFrame = curFrame;
                    }
                }
                UpdateProgressBar((int)firstFrame, (int)lastFrame, FrameStatus.ManuallyAdjusted);
            }
        }

        // Seek in progressbar
        private void seekOnProgressBar(object sender, MouseButtonEventArgs e)
        {
            if (mCurrentClip == null)
            {
                return;
            }

            // Calculate wanted offset
            Rectangle r = e.Source as Rectangle;
            // Turns a clicked cell into a cursor position at the middle of that cell's slice of
            // the clip. Example: a 200-frame clip and cell 30 give 2 x 30.5 = 61 frames.
            int percentage = Array.IndexOf(rectProgress, r);
            double framePerSegment = (mCurrentClip.End.FrameCount - mCurrentClip.Start.FrameCount) / 100.0;
            long offsetFrames = (long)(framePerSegment * (0.5 + percentage));
            if (percentage != 0)
            {
                int prevSegment = percentage - 1;
                // At a color change next to the clicked cell, the target snaps to the last
                // keyframe before the relevant cell's middle. The next-cell check runs second and
                // so takes precedence; FindLast returns 0 when no keyframe qualifies.
                if (!rectProgress[prevSegment].Fill.Equals(r.Fill) && oneCornerParameter != null)
                {
                    List<long> frames2Mark = new List<long>();
                    foreach (OFXDouble2DKeyframe keyframe in oneCornerParameter.Keyframes)
                    {
                        frames2Mark.Add(keyframe.Time.FrameCount);
                    }
                    frames2Mark.Sort();
                    offsetFrames = frames2Mark.FindLast(f => (f < (framePerSegment * (0.5 + percentage))));
                }
            }
            if (percentage != 99)
            {
                int nextSegment = percentage + 1;
                if (!rectProgress[nextSegment].Fill.Equals(r.Fill) && oneCornerParameter != null)
                {
                    List<long> frames2Mark = new List<long>();
                    foreach (OFXDouble2DKeyframe keyframe in oneCornerParameter.Keyframes)
                    {
                        frames2Mark.Add(keyframe.Time.FrameCount);
                    }
                    frames2Mark.Sort();
                    offsetFrames = frames2Mark.FindLast(f => (f < (framePerSegment * (0.5 + nextSegment))));
                }
            }

            // The offset is relative to the clip, so the clip start is added.
            mVegas.Transport.CursorPosition = Timecode.FromFrames(mCurrentClip.Start.FrameCount + offsetFrames);
        }

        #region Events

        //  Cancel drag & drop - outside can not not be handled because of the focus on the menu
        private void HandleCancelledDrop(object sender, MouseButtonEventArgs e)
        {
            // Handles the button release that ends a drag inside the panel. It marks the event
            // handled, clears the drag state and restores the cursor; releases outside the panel
            // are not seen here.
            Point mousePos = e.GetPosition(this);
            bool isOverWindow = (mousePos.X > 0 && mousePos.X < this.ActualWidth) && (mousePos.Y > 0 && mousePos.Y < this.ActualHeight);
            e.Handled = dragStartPoint != null && isOverWindow;
            if (e.Handled)
            {
                this.dragStartPoint = null;
                mouseNormalCursor(null, null);
            }
        }

        // Looks for an event selection where fx->ActiveInteract is true
        private void HandleEventChange(object sender, EventArgs args)
        {
            // A pending ignore flag swallows exactly one change notification.
            if (!ignoreNextUpdate)
                UpdateControlValues();

            ignoreNextUpdate = false;
        }

        // Mask values may be changed by Masking Fx!
        private void HandleProjectPropsChange(object sender, EventArgs args)
        {
            try
            {
                // Any project property change resets everything: list, clip, media id and both
                // numbering tables, so identifiers are reassigned from scratch. The previous index
                // is restored afterwards. This is skipped while tracking runs.
                if (!(isTracking || ignoreNextUpdate))
                {
                    int lastSelectedMask = this.cbMasks.SelectedIndex;

                    this.cbMasks.Items.Clear();
                    currentMediaId = 0;
                    mCurrentClip = null;
                    isValidated = false;
                    regionNumbering = new Dictionary<int, int>();
                    bezierNumbering = new Dictionary<int, Dictionary<int, int>>();
                    UpdateControlValues();
                    this.cbMasks.SelectedIndex = lastSelectedMask;
                }
                else if (ignoreNextUpdate)
                {
                    ignoreNextUpdate = false;
                }
            }
            catch (Exception exception)
            {
                this.mVegas.LogEvent("Exception: MotionTrack Window HandleProjectPropsChange: " + exception.Message);
            }
        }

        // Disable buttons
        private void HandleEnableButtons(object sender, EventArgs args)
        {
            // Track buttons are enabled only when playback is stopped and the list holds at least
            // one motion-tracker or masking entry. Failing to read the transport state counts as
            // playing.
            bool enableControls;
            try
            {
                enableControls = !this.mVegas.Transport.IsPlaying;
            }
            catch (Exception)
            {
                enableControls = false;
            }
            if (enableControls)
            {
                enableControls = false;
                foreach (Object o in this.cbMasks.Items)
                {
                    MaskTrackingEffect fx = o as MaskTrackingEffect;
                    if (fx.fxType == moTrackFxId || fx.fxType == bzMaskingFxId)
                    {
                        enableControls = true;
                        break;
                    }
                }
            }
            this.bBackOne.IsEnabled = enableControls;
            this.bBackTrack.IsEnabled = enableControls;
            this.bTrackAll.IsEnabled = enableControls;
            this.bForwardOne.IsEnabled = enableControls;
            this.bForTrack.IsEnabled = enableControls;
        }
        #endregion

        #region Keyboard/Mouse handling
        //  Select clip so motion blur is shown again
        private void MotionTrackWindow_GotFocus(object sender, RoutedEventArgs e)
        {
            // While the attach menu holds the mouse capture, the overlay is left alone so the menu
            // is not disturbed.
            if (!bAttachMenu.IsMouseCaptured)
                showCurrentMotionTrackerOverlay(true);
        }

        private void MotionTrackWindow_MouseEnter(object sender, RoutedEventArgs e)
        {
            // Entering after losing focus triggers a refresh, since the host's state may have
            // changed meanwhile.
            if (!isFocused)
                UpdateControlValues();
            isFocused = true;
        }

        private void MotionTrackWindow_LostFocus(object sender, RoutedEventArgs e)
        {
            isFocused = false;
        }

        // Hotkeys
        private void KeyDownPress(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Any key press also re-shows the selected overlay.
            showCurrentMotionTrackerOverlay(true);
            switch (e.Key)
            {
                case System.Windows.Input.Key.Left:
                    {
                        // Stepping left stops at frame 0; stepping right has no limit here.
                        if (this.mVegas.Transport.CursorPosition.FrameCount > 0)
                        {
                            this.mVegas.Transport.CursorPosition = Timecode.FromFrames(this.mVegas.Transport.CursorPosition.FrameCount - 1);
                        }
                    }
                    break;
                case System.Windows.Input.Key.Right:
                    {
                        this.mVegas.Transport.CursorPosition = Timecode.FromFrames(this.mVegas.Transport.CursorPosition.FrameCount + 1);
                    }
                    break;
                case System.Windows.Input.Key.Z:
                    {
                        // Ctrl+Z and Ctrl+Y raise the undo and redo events and mark the key
                        // handled; the arrow keys are not marked handled.
                        if ((System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightCtrl)) && PerformUndo != null)
                        {
                            PerformUndo();
                            e.Handled = true;
                        }
                    }
                    break;
                case System.Windows.Input.Key.Y:
                    {
                        if ((System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightCtrl)) && PerformRedo != null)
                        {
                            PerformRedo();
                            e.Handled = true;
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        // Decrease preview render quality to speedup tracking
        private void ChangePreviewSize(object sender, MouseButtonEventArgs e)
        {
            // Marks tracking as running, saves the current preview size and quality for DoTracking
            // to restore, then switches to Small100 and Draft so tracking renders faster.
            isTracking = true;
            this.selectedPreviewSize = mProj.Preview.PreviewSize;
            this.selectedPreviewQuality = mProj.Preview.RenderQuality;
            mProj.Preview.PreviewSize = VideoPreviewSize.Small100;
            using (UndoBlock undo = new UndoBlock(mVegas.Project, MainWindow.LRZ("Title")))
            {
                mProj.Preview.RenderQuality = VideoRenderQuality.Draft;
            }
        }

        private void ToggleMaskInvert(object sender, RoutedEventArgs e)
        {
            if (this.cbMasks.SelectedItem == null)
            {
                Vegas.COM.LogEvent("Warning: No mask selected");
                return;
            }

            MaskTrackingEffect fx = (MaskTrackingEffect)cbMasks.SelectedItem;
            List<OFXParameter> parameters = fx.Effect.OFXEffect.Parameters.ToList();
            // The first parameter whose name contains "MaskInvert" receives the check box state,
            // inside one undo step.
            OFXBooleanParameter invert = parameters.Find((OFXParameter x) => x.Name.Contains("MaskInvert")) as OFXBooleanParameter;
            if (invert == null)
            {
                Vegas.COM.LogEvent("Warning: No parameter 'MaskInvert'");
                return;
            }

            using (UndoBlock undo = new UndoBlock(mVegas.Project, MainWindow.LRZ("Title")))
            {
                invert.Value = (bool)chkMaskInvert.IsChecked;
                invert.ParameterChanged();
            }
        }

        private void ShowMotionVectors(object sender, RoutedEventArgs e)
        {
            // Turning vectors on requires MotionVectors keyframes; otherwise the box is unchecked
            // again and a message shown. Turning them off is always written.
            if (this.cbMasks.SelectedItem == null)
            {
                chkShowFeatures.Foreground = AppColors.ColorTextGrey;
                return;
            }

            MaskTrackingEffect fx = (MaskTrackingEffect)cbMasks.SelectedItem;
            List<OFXParameter> parameters = fx.Effect.OFXEffect.Parameters.ToList<OFXParameter>();
            OFXBooleanParameter showMotionVectorsParam = parameters.Find((OFXParameter x) => x.Name.Contains("ShowMotionVectors")) as OFXBooleanParameter;
            OFXCustomParameter customParam = parameters.Find((OFXParameter x) => x.Name == "MotionVectors") as OFXCustomParameter;
            bool hasMotionVectors = customParam != null && customParam.Keyframes.Count > 0;
            if (!hasMotionVectors)
            {
                if ((bool)chkShowFeatures.IsChecked)
                {
                    MessageText(MainWindow.LRZ("NoMotionVectors"));
                    chkShowFeatures.IsChecked = false;
                    chkShowFeatures.Foreground = AppColors.ColorTextGrey;
                    return;
                }
            }

            if (showMotionVectorsParam != null)
            {
                using (UndoBlock undo = new UndoBlock(mVegas.Project, MainWindow.LRZ("Title")))
                {
                    showMotionVectorsParam.Value = (bool)chkShowFeatures.IsChecked;
                    showMotionVectorsParam.ParameterChanged();
                }
            }
        }

        private void mouseCursor2Pointer(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // The I-beam cursor stays until something sets another override.
            Mouse.OverrideCursor = Cursors.IBeam;
        }

        private void mouseNormalCursor(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Sets the arrow as an explicit override rather than clearing it.
            Mouse.OverrideCursor = Cursors.Arrow;
        }
        #endregion

        #region Key handling
        private void HandlePerformUndo()
        {
            mProj.Undo();
        }

        private void HandlePerformRedo()
        {
            mProj.Redo();
        }
        #endregion

        #region Drag & Drop
        // Handle ESCAPE key press
        private void QueryContinueDragHandler(object source, QueryContinueDragEventArgs e)
        {
            // Escape cancels the drag. A held left or right button continues it, and releasing
            // both drops.
            e.Handled = true;
            if (e.EscapePressed)
            {
                e.Action = DragAction.Cancel;
                return;
            }
            e.Action = DragAction.Drop;

            if ((e.KeyStates & System.Windows.DragDropKeyStates.LeftMouseButton) != 0)
            {
                e.Action = System.Windows.DragAction.Continue;
            }
            else if ((e.KeyStates & System.Windows.DragDropKeyStates.RightMouseButton) != 0)
            {
                e.Action = System.Windows.DragAction.Continue;
            }
        }

        //Vegas motion tracking track settings - Adopted from original Vegas 14 settings menu
        private void bAttach_ClickEvent(object sender, RoutedEventArgs e)
        {
            // Adds a missing target effect (picture-in-picture, stabilize or masking) to the
            // chosen event, then copies the tracked corners into it. The copy-failed text is shown
            // first and replaced only on success.
            MessageText(MainWindow.LRZ("CopyFailed"));
            FxMenuItem fxMenuItem = sender as FxMenuItem;
            if (fxMenuItem == null)
            {
                return;
            }
            VideoEvent targetEvent = fxMenuItem.Event;
            // Data is null unless the menu item carries an AddFX value.
            AddFX? addFxType = fxMenuItem.Data as AddFX?;

            if (targetEvent == null || targetEvent.Effects == null)
            {
                return;
            }

            // Target time is the cursor relative to the target event's start, since the target may
            // begin elsewhere on the timeline.
            Timecode eventTime = this.mVegas.Transport.CursorPosition - targetEvent.Start;
            using (UndoBlock undo = new UndoBlock(mVegas.Project, MainWindow.LRZ("CopyEffect")))
            {   // Grab effects
                List<Effect> fxList = targetEvent.Effects.ToList<Effect>();

                // Check if pip exists
                string appendFxId = pipFxId;
                // The default target is picture-in-picture. AddStabilize picks stabilize, and
                // AddBzMask or any larger AddFX value picks masking.
                if (addFxType.HasValue && addFxType.Value == AddFX.AddStabilize)
                {
                    appendFxId = stabilizeId;
                }
                if (addFxType.HasValue && addFxType.Value >= AddFX.AddBzMask)
                {
                    appendFxId = bzMaskingFxId;
                }
                Effect appendFx = fxList.Find(delegate (Effect x) { return x.PlugIn != null ? x.PlugIn.UniqueID == appendFxId : false; });
                if (appendFx == null)
                {   // Append fx is not present, create new and append
                    PlugInNode plugInNode = mVegas.VideoFX.FindChildByUniqueID(appendFxId);
                    if (plugInNode == null)
                    {
                        MessageText(String.Format("Effect {0} not found", appendFxId));
                        return;
                    }
                    // A newly created effect is added to the event's chain, and the list is read
                    // again below so the copy finds it.
                    appendFx = new Effect(plugInNode);
                    if (appendFx == null)
                    {
                        MessageText(String.Format("Effect {0} could not be instatiated", appendFxId));
                        return;
                    }
                    targetEvent.Effects.Add(appendFx);
                }
                // GetEffects again for adding parameter value if newly added PiP fx
                fxList = targetEvent.Effects.ToList<Effect>();

                // Add fx
                var trkMode = cbMode.SelectedItem as GeomModelUi?;
                // True while every step so far succeeded; it turns false on failure.
                bool success = trkMode.HasValue;
                // The source entry's fxType tells the copy helpers how to read the corners.
                MaskTrackingEffect trkEffect = (MaskTrackingEffect)cbMasks.SelectedItem;

                if (addFxType.Value == AddFX.AddPiP)
                {   // Track Picture in Picture
                    appendFx = fxList.Find(delegate (Effect x) { return x.PlugIn.UniqueID == pipFxId; });
                    OFXDouble2DParameter[] fourCorners = this.GetCorners();
                    // success already holds whether cbMode has a selection, so the copy runs only
                    // with a motion model. Picture-in-picture always uses exact copies here.
                    success = success && copyPiP(appendFx, fourCorners, trkMode.Value.Algorithm, eventTime, trkEffect.fxType, true);
                    if (success)
                    {
                        MessageText(MainWindow.LRZ("CopySuccessful"));
                        return;
                    }
                }

                else if (addFxType.Value == AddFX.AddStabilize)
                {   // Track Stabilize
                    appendFx = fxList.Find(delegate (Effect x) { return x.PlugIn.UniqueID == stabilizeId; });
                    OFXDouble2DParameter[] fourCorners = this.GetCorners();
                    success = success && copyExternalMotion(appendFx, fourCorners, trkMode.Value.Algorithm, trkEffect.fxType);
                    if (success)
                    {
                        MessageText(MainWindow.LRZ("CopySuccessful"));
                        return;
                    }
                }

                else if (addFxType.Value >= AddFX.AddBzMask)
                {   // Track a selected Bezier mask or the settings of Masking v5
                    appendFx = fxList.Find(delegate (Effect x) { return x.PlugIn.UniqueID == bzMaskingFxId; });
                    OFXDouble2DParameter[] fourCorners = this.GetCorners();
                    // As in the menus, the slot is the AddFX value minus 3, clamped to 0.
                    int maskIdx = (int)addFxType.Value - 3;
                    success = success && copyBzMask(appendFx, fourCorners, trkMode.Value.Algorithm, eventTime, trkEffect.fxType, maskIdx < 0 ? 0 : maskIdx, true);
                    if (success)
                    {
                        MessageText(MainWindow.LRZ("CopySuccessful"));
                    }
                }
            }
        }

        /// <summary>
        /// Copies the tracked corners into an existing effect chosen from the menu. Exact copies or
        /// full settings are used when the target event is not at the cursor.
        /// </summary>
        private void bAttach_ClickEffect(object sender, RoutedEventArgs e)
        {
            MessageText(MainWindow.LRZ("CopyFailed"));
            FxMenuItem fxMenuItem = sender as FxMenuItem;
            if (fxMenuItem == null)
            {
                return;
            }
            VideoEvent targetEvent = fxMenuItem.Event;
            bool presentAtCursor = fxMenuItem.PresentAtCursor;
            AddFX? addFxType = fxMenuItem.Data as AddFX?;
            Effect targetEffect = fxMenuItem.FX;

            if (targetEffect == null || targetEvent == null || targetEffect.OFXEffect == null)
            {
                return;
            }

            Timecode eventTime = this.mVegas.Transport.CursorPosition - targetEvent.Start;
            using (UndoBlock undo = new UndoBlock(mVegas.Project, MainWindow.LRZ("CopyParameter")))
            {   // Add fx
                OFXDouble2DParameter[] fourCorners = this.GetCorners();
                var trkMode = cbMode.SelectedItem as GeomModelUi?;
                bool success = trkMode.HasValue;
                MaskTrackingEffect trkEffect = (MaskTrackingEffect)cbMasks.SelectedItem;
                if (targetEffect.PlugIn.UniqueID == pipFxId)
                {   // Track Picture in Picture
                    success = success && copyPiP(targetEffect, fourCorners, trkMode.Value.Algorithm, eventTime, trkEffect.fxType, !presentAtCursor);
                }
                else if (targetEffect.PlugIn.UniqueID == bzMaskingFxId)
                {   // Track a selected Bezier mask or the settings of Masking v5
                    int maskIdx = (int)addFxType.Value - 3; // For AddFx.UsBzSettings addFxType.Value is 3, so unsigned allready => 0 - 5 used for numbering
                    // All settings are applied for the plain masking item or when the event does
                    // not span the cursor.
                    var applyAllSettings = addFxType.Value == AddFX.AddBzMask || !presentAtCursor;
                    success = success && copyBzMask(targetEffect, fourCorners, trkMode.Value.Algorithm, eventTime, trkEffect.fxType, maskIdx < 0 ? 0 : maskIdx, applyAllSettings);
                }
                else if (targetEffect.PlugIn.UniqueID == flickerFxId)
                {   // Enable stabilization (full frame tracking)!
                    // Flicker reduction gets the motion for compensation, then its UseMotion
                    // switch is turned on and all parameters are announced as changed.
                    success = success && CopyMotionTracks.Copy4MotionCompensation(fourCorners, GetTrackerTime(), targetEffect, eventTime);
                    if (success)
                    {
                        OFXBooleanParameter useMotion = targetEffect.OFXEffect.FindParameterByName("UseMotion") as OFXBooleanParameter;
                        if (useMotion != null)
                        {
                            useMotion.Value = true;
                        }
                        targetEffect.OFXEffect.AllParametersChanged();
                    }
                }
                if (success)
                {
                    MessageText(MainWindow.LRZ("CopySuccessful"));
                }
            }
        }

        /// <summary>
        /// Copies the tracked motion into one generic parameter: a double gets rotation and a 2D
        /// double gets location. Each is written relative to the target event's time.
        /// </summary>
        private void bAttach_ClickParameter(object sender, RoutedEventArgs e)
        {
            MessageText(MainWindow.LRZ("CopyFailed"));
            FxMenuItem fxMenuItem = sender as FxMenuItem;
            if (fxMenuItem == null)
            {
                return;
            }
            OFXParameter targetParameter = fxMenuItem.Data as OFXParameter;
            VideoEvent targetEvent = fxMenuItem.Event;
            bool presentAtCursor = fxMenuItem.PresentAtCursor;

            if (targetParameter == null || targetEvent == null)
            {
                return;
            }

            Timecode eventTime = this.mVegas.Transport.CursorPosition - targetEvent.Start;
            OFXInteger2D clipSize = GetClipSize();

            MaskTrackingEffect trkEffect = (MaskTrackingEffect)cbMasks.SelectedItem;
            CopyMotionTracks copyMotionTracks = new CopyMotionTracks(clipSize.X, clipSize.Y, 0, 0);
            // Sources from Utilities.mochaFxId effects are built with 1, 1 in place of 0, 0.
            if (trkEffect.fxType == Utilities.mochaFxId)
            {
                copyMotionTracks = new CopyMotionTracks(clipSize.X, clipSize.Y, 1, 1); // mocha has flipped vertical y-position
            }

            OFXDouble2DParameter[] fourCorners = this.GetCorners();
            using (UndoBlock undo = new UndoBlock(mVegas.Project, MainWindow.LRZ("CopyParameter")))
            {   // Add fx
                OFXDoubleParameter rot = targetParameter as OFXDoubleParameter;
                // Rotation is tried first; a parameter that is not a double skips straight to the
                // location copy.
                if (rot != null && copyMotionTracks.CopyToGenericRotation(fourCorners, GetTrackerTime(), ref rot, eventTime, !presentAtCursor))
                {   // remember to remove all oher attaches by hand from an event!
                    MessageText(MainWindow.LRZ("CopySuccessful"));
                    return;
                }
                OFXDouble2DParameter loc = targetParameter as OFXDouble2DParameter;
                if (loc != null && copyMotionTracks.CopyToGenericLocation(fourCorners, GetTrackerTime(), ref loc, eventTime, true, !presentAtCursor))
                {   // remember to remove all oher attaches by hand from an event!
                    MessageText(MainWindow.LRZ("CopySuccessful"));
                }
            }
        }
        #endregion
    }
}
