using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Cognex.AlignmentSDK.Interfaces;
using Cognex.InSight.Controls.Display;

namespace Cognex.AlignmentSDK.Controls
{
    /// <summary>
    /// Hosts one sub display per camera of the connected align system. Zoom, rotate, load and save
    /// go to the selected sub display; live video, graphics and the centre cross go to all of them.
    /// </summary>
    public class AlignSystemDisplay : UserControl, IAlignSystemDisplay
    {
        #region Private member variables
        private IAlignSystem alignSystem_ = null;
        private IAlignCameraDisplay selectedSubDisplay_ = null;
        private List<IAlignCameraDisplay> subDisplays_ = null;

        private bool toolbarLoadImageEnabled_ = true;
        private bool toolbarSaveImageEnabled_ = true;
        private bool toolbarLiveVideoEnabled_ = true;

        private enum SubDisplayLayouts
        {
            ShowAll,
            ShowSelected
        }

        private bool isEditingGraphics_ = false;
        private bool useAcceptCancelButtons_ = true;
        #endregion

        #region Constructors
        /// <summary>
        /// Create an AlignSystemDisplay user control that is not yet connected to an IAlignSystem
        /// </summary>
        public AlignSystemDisplay()
        {
            this.subDisplays_ = new List<IAlignCameraDisplay>();
            this.toolbarLoadImageEnabled_ = true;
            this.toolbarSaveImageEnabled_ = true;
            this.toolbarLiveVideoEnabled_ = true;
            this.useAcceptCancelButtons_ = true;

            InitializeComponent();

            // Double buffering with all painting in WM_PAINT reduces flicker while the grid is
            // redrawn.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            // Both this control and DisplayContainer trigger a relayout on resize.
            this.Resize += AlignSystemDisplay_Resize;
            this.DisplayContainer.Resize += AlignSystemDisplay_Resize;
        }

        /// <summary>
        /// Create an AlignSystemDisplay control with an already connected IAlignSystem
        /// </summary>
        /// <param name="alignSystem">The IAlignSystem used as the source of the video stream displayed by this control</param>
        public AlignSystemDisplay(IAlignSystem alignSystem)
            : this()
        {
            // The chained constructor runs first, so the list and designer controls exist before
            // SetAlignSystem uses them.
            this.SetAlignSystem(alignSystem);
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Get the IAlignSystem that is connected with this control for display and user edit
        /// </summary>
        public IAlignSystem ConnectedAlignSystem
        {
            get
            {
                return this.alignSystem_;
            }
        }

        /// <summary>
        /// Specify whether the toolbar with the commonly used buttons appears at the top of the control or is hidden
        /// </summary>
        public bool ToolBarVisibility
        {
            get
            {
                // The toolbar counts as visible whenever its panel is not collapsed.
                return !this.MainContainer.Panel1Collapsed;
            }

            set
            {
                this.setToolBarVisibility(value);
            }
        }

        /// <summary>
        /// Specify whether the accept/cancel toolbar buttons are shown while graphics are being edited
        /// </summary>
        public bool UseAcceptCancelToolbarButtons
        {
            get
            {
                return this.useAcceptCancelButtons_;
            }

            set
            {
                this.useAcceptCancelButtons_ = value;
                this.updateToolBarButtons();
            }
        }

        /// <summary>
        /// Specify whether the toolbar's load image button is enabled 
        /// </summary>
        public bool ToolBarLoadImageEnabled
        {
            get
            {
                return this.toolbarLoadImageEnabled_;
            }

            set
            {
                this.toolbarLoadImageEnabled_ = value;
                this.updateToolBarButtons();
            }
        }

        /// <summary>
        /// Specify whether the toolbar's save image button is enabled 
        /// </summary> 
        public bool ToolBarSaveImageEnabled
        {
            get
            {
                return this.toolbarSaveImageEnabled_;
            }

            set
            {
                this.toolbarSaveImageEnabled_ = value;
                this.updateToolBarButtons();
            }
        }

        /// <summary>
        /// Specify whether the toolbar's live video stream button is enabled 
        /// </summary>
        public bool ToolBarLiveVideoEnabled
        {
            get
            {
                return this.toolbarLiveVideoEnabled_;
            }

            set
            {
                this.toolbarLiveVideoEnabled_ = value;
                this.updateToolBarButtons();
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Bind a control or field to a sub display for IRegionTool Accept Changes state
        /// </summary>
        /// <param name="acceptObject">The object to bind the IAlignSystem's RegionToolAcceptChanges state to </param>
        /// <param name="acceptProperty">(Optional) Property on the acceptObject to be bound to the acceptChanges state (null for none)</param>
        /// <param name="acceptEvent">(Optional) Event use to trigger accept/cancel  (null for none) </param>
        /// <exception cref="ArgumentNullException"/>
        /// <exception cref="ArgumentException"/>
        /// <exception cref="LicenseException"/>
        public void BindRegionAcceptChanges(object acceptObject, string acceptProperty, string acceptEvent)
        {
            // Applies only to the sub displays present now. Displays created by a later
            // SetAlignSystem call do not receive this binding.
            foreach (IAlignCameraDisplay disp in this.subDisplays_)
            {
                disp.BindRegionAcceptChanges(acceptObject, acceptProperty, acceptEvent);
            }
        }

        /// <summary>
        /// Unbind control or field from a sub displays IRegionTool Accept Changes states
        /// </summary>
        /// <param name="acceptObject">The object to bind the IAlignSystem's RegionToolAcceptChanges state to </param>
        /// <param name="acceptProperty">(Optional) Property on the acceptObject to be bound to the acceptChanges state (null for none)</param>
        /// <param name="acceptEvent">(Optional) Event use to trigger accept/cancel  (null for none) </param>
        /// <exception cref="ArgumentNullException"/>
        /// <exception cref="ArgumentException"/>
        /// <exception cref="LicenseException"/>
        public void UnBindRegionAcceptChanges(object acceptObject, string acceptProperty, string acceptEvent)
        {
            foreach (IAlignCameraDisplay disp in this.subDisplays_)
            {
                disp.UnBindRegionAcceptChanges(acceptObject, acceptProperty, acceptEvent);
            }
        }

        /// <summary>
        /// Bind a control or field to a sub display for IRegionTool Cancel Changes state
        /// </summary>
        /// <param name="cancelObject">The object to bind the IAlignSystem's RegionToolAcceptChanges state to </param>
        /// <param name="cancelProperty">(Optional) Property on the acceptObject to be bound to the cancelChanges state (null for none)</param>
        /// <param name="cancelEvent">(Optional) Event use to trigger retry/cancel  (null for none) </param>
        /// <exception cref="ArgumentNullException"/>
        /// <exception cref="ArgumentException"/>
        /// <exception cref="LicenseException"/>
        public void BindRegionCancelChanges(object cancelObject, string cancelProperty, string cancelEvent)
        {
            foreach (IAlignCameraDisplay disp in this.subDisplays_)
            {
                disp.BindRegionCancelChanges(cancelObject, cancelProperty, cancelEvent);
            }
        }

        /// <summary>
        /// Unbind control or field from a sub displays IRegionTool Cancel Changes states
        /// </summary>
        /// <param name="cancelObject">The object to bind the IAlignSystem's RegionToolAcceptChanges state to </param>
        /// <param name="cancelProperty">(Optional) Property on the acceptObject to be bound to the cancelChanges state (null for none)</param>
        /// <param name="cancelEvent">(Optional) Event use to trigger retry/cancel  (null for none) </param>
        /// <exception cref="ArgumentNullException"/>
        /// <exception cref="ArgumentException"/>
        /// <exception cref="LicenseException"/>
        public void UnBindRegionCancelChanges(object cancelObject, string cancelProperty, string cancelEvent)
        {
            foreach (IAlignCameraDisplay disp in this.subDisplays_)
            {
                disp.UnBindRegionCancelChanges(cancelObject, cancelProperty, cancelEvent);
            }
        }

        /// <summary>
        /// Set the IAlignSystem to be displayed by this control
        /// </summary>
        /// <param name="alignSystem">The IAlignSystem used as the source of the video stream displayed by this control</param>
        /// <exception cref="ArgumentNullException"/>
        /// <exception cref="InvalidOperationException"/>
        public void SetAlignSystem(IAlignSystem alignSystem)
        {
            // Disconnect existing align systems
            this.DisconnectAlignSystem();

            // Unbind the accept/cancel buttons
            if (this.alignSystem_ != null)
            {
                try
                {
                    UnBindRegionAcceptChanges(toolbarbuttonAccept, null, "Click");
                }
                catch { }

                try
                {
                    UnBindRegionCancelChanges(toolbarButtonCancel, null, "Click");
                }
                catch { }
            }

            // One sub display is created per camera in the order of alignSystem.Cameras, and that
            // order decides grid placement. Their own toolbars are hidden because this control's
            // toolbar acts on the selected one.
            foreach (IAlignCamera cam in alignSystem.Cameras)
            {
                IAlignCameraDisplay disp = AlignCameraDisplayFactory.Create(cam);
                disp.ToolBarVisibility = false;
                this.subDisplays_.Add(disp);
            }

            if (this.subDisplays_.Count > 0)
            {
                this.selectedSubDisplay_ = this.subDisplays_[0];
                // Selecting the first display goes through the click handler so its select border
                // is drawn and the live checkbox is synced. This runs before the Click handlers
                // are attached below.
                this.AlignSystemDisplay_Click(this.selectedSubDisplay_, null);
            }

            // Always starts in the all-cameras layout; DisconnectAlignSystem has already unchecked
            // the maximize box, so layout and checkbox agree. The layout runs before ZoomFit so
            // each fit uses the final display size.
            performSubDisplayLayout(SubDisplayLayouts.ShowAll);

            foreach (IAlignCameraDisplay disp in this.subDisplays_)
            {
                disp.ZoomFit();
                disp.Click += AlignSystemDisplay_Click;

                AlignCameraDisplay acDisp = disp as AlignCameraDisplay;
                if (acDisp != null)
                {
                    // Removing before adding keeps a single StateChanged subscription if this runs
                    // again for the same instance.
                    acDisp.StateChanged -= SubDisplay_StateChanged;
                    acDisp.StateChanged += SubDisplay_StateChanged;
                }
            }

            // Assigned only after the sub displays exist, because the binding calls below loop
            // over subDisplays_ and updateToolBarButtons enables the toolbar from this field.
            this.alignSystem_ = alignSystem;

            // after set connection bind the accept/cancel buttons
            if (this.alignSystem_ != null)
            {
                // Binding failures are ignored. Only the toolbar accept/cancel buttons are bound
                // here, so bindings a caller made on earlier sub displays do not carry over to the
                // new ones.
                try
                {
                    BindRegionAcceptChanges(toolbarbuttonAccept, null, "Click");
                }
                catch { }

                try
                {
                    BindRegionCancelChanges(toolbarButtonCancel, null, "Click");
                }
                catch { }
            }

            this.updateToolBarButtons();
        }

        /// <summary>
        /// Disconnect this control's IAlignSystem
        /// </summary>
        public void DisconnectAlignSystem()
        {
            // Every failure here is swallowed, so a partial disconnect is not reported.
            try
            {
                // Re-enters on the UI thread because it removes child controls and changes toolbar
                // state.
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.DisconnectAlignSystem();
                    }));
                    return;
                }

                // Live acquisition is stopped before the cameras are disconnected.
                this.StopLiveAcquisition();

                foreach (IAlignCameraDisplay disp in this.subDisplays_)
                {
                    disp.DisconnectAlignCamera();
                    disp.Click -= AlignSystemDisplay_Click;

                    AlignCameraDisplay acDisp = disp as AlignCameraDisplay;
                    if (acDisp != null)
                    {
                        acDisp.StateChanged -= SubDisplay_StateChanged;
                    }

                    // The sub display is not used again: SetAlignSystem creates new ones.
                    (disp as Control)?.Dispose();
                }

                this.DisplayContainer.Panel1.Controls.Clear();
                this.subDisplays_.Clear();
                this.alignSystem_ = null;

                // Resetting the edit flag hides the accept/cancel panel. Unchecking maximize
                // raises its CheckedChanged, which lays out the now empty panel.
                this.isEditingGraphics_ = false;
                this.chkBoxMaximizeSelectedSubDisplay.Checked = false;
                this.updateToolBarButtons();
            }
            catch { }
        }

        /// <summary>
        /// Get the IAlignCamera sub display associated with the specified IAlignCamera, if it exists
        /// </summary>
        /// <param name="camera">The IAlignCamera for which you want to return the sub display</param>
        /// <returns>The IAlignCamera sub display associated with the specified IAlignCamera</returns>
        public IAlignCameraDisplay GetSubDisplay(IAlignCamera camera)
        {
            // Compares cameras by reference; returns null when no sub display holds that camera.
            return this.subDisplays_.Where(disp => disp.ConnectedAlignCamera == camera).FirstOrDefault();
        }

        /// <summary>
        /// Get all the IAlignCamera sub displays.
        /// </summary>
        /// <returns>IReadOnlyList containing references to all IAlignCamera sub displays</returns>
        public IReadOnlyList<IAlignCameraDisplay> GetSubDisplays()
        {
            // The read-only wrapper reflects later changes to the list, such as those made by
            // SetAlignSystem or DisconnectAlignSystem.
            return this.subDisplays_.AsReadOnly();
        }

        /// <summary>
        /// Rotate the live video or last acquired image displayed by this control in the counter-clockwise direction
        /// </summary>
        public void RotateImageCCW()
        {
            // Does nothing while no sub display is selected.
            this.selectedSubDisplay_?.RotateImageCCW();
        }

        /// <summary>
        /// Rotate the live video or last acquire image displayed by this control in the clockwise direction
        /// </summary>
        public void RotateImageCW()
        {
            this.selectedSubDisplay_?.RotateImageCW();
        }

        /// <summary>
        /// Load an image into the selected sub display
        /// </summary>
        public bool LoadImage()
        {
            // Returns false rather than throwing when nothing is selected.
            if (this.selectedSubDisplay_ == null)
            {
                return false;
            }

            return this.selectedSubDisplay_.LoadImage();
        }

        /// <summary>
        /// Save the image of the selected sub display
        /// </summary>
        public bool SaveImage()
        {
            if (this.selectedSubDisplay_ == null)
            {
                return false;
            }

            return this.selectedSubDisplay_.SaveImage();
        }

        /// <summary>
        /// Begin live image acquisition from all connected IAlignSensors to their associated sub displays
        /// </summary>
        public void StartLiveAcquisition()
        {
            foreach (IAlignCameraDisplay disp in this.subDisplays_)
            {
                disp.StartLiveAcquisition();
            }
        }

        /// <summary>
        /// Stop image acquisition from all connected IAlignSensors
        /// </summary>
        public void StopLiveAcquisition()
        {
            foreach (IAlignCameraDisplay disp in this.subDisplays_)
            {
                disp.StopLiveAcquisition();
            }
        }

        /// <summary>
        /// Zoom the selected sub display by the given factor
        /// </summary>
        public void Zoom(double zoomFactor)
        {
            this.selectedSubDisplay_?.Zoom(zoomFactor);
        }

        /// <summary>
        /// Zoom the selected sub display such that its camera image fits within its bounds
        /// </summary>
        public void ZoomFit()
        {
            this.selectedSubDisplay_?.ZoomFit();
        }

        /// <summary>
        /// Zoom the selected sub display in by a fixed step
        /// </summary>
        public void ZoomIn()
        {
            this.selectedSubDisplay_?.ZoomIn();
        }

        /// <summary>
        /// Zoom the selected sub display out by a fixed step
        /// </summary>
        public void ZoomOut()
        {
            this.selectedSubDisplay_?.ZoomOut();
        }

        /// <summary>
        /// Set whether the display shows the status bar of this control
        /// </summary>
        /// <param name="visible">True to show the status bar of each sub display, false to hide it</param>
        public void SetStatusBarVisibility(bool visible)
        {
            // Marshals to the UI thread. The other bulk setters in this class call the sub
            // displays directly.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => this.SetStatusBarVisibility(visible)));
                return;
            }

            foreach (IAlignCameraDisplay disp in GetSubDisplays())
            {
                disp.StatusBarVisibility = visible;
            }
        }

        /// <summary>
        /// Set whether the graphics at camera device level are shown 
        /// </summary>
        /// <param name="value">True to show the graphics, false to hide them</param>
        public void SetShowGraphics(bool value)
        {
            foreach (IAlignCameraDisplay disp in this.subDisplays_)
            {
                disp.ShowGraphics = value;
            }
        }

        /// <summary>
        /// Set whether the FOV center cross at device (IAlignCamera) level is shown 
        /// </summary>
        /// <param name="value">True to show the center cross, false to hide it</param>
        public void SetFOVCenterCrossEnabled(bool value)
        {
            foreach (IAlignCameraDisplay disp in this.subDisplays_)
            {
                disp.FOVCenterCrossEnabled = value;
            }

            // Copies the selected display's state back into the FOV checkbox. CheckBox raises
            // CheckedChanged only on an actual change, so this does not loop back through the
            // checkbox handler.
            this.updateToolBarButtons();
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Handle IRegionTool Edit app state changed
        /// </summary>
        private void SubDisplay_StateChanged(object sender, CvsDisplayState e)
        {
            // One flag serves all sub displays, so the latest state change from any of them
            // decides the toolbar.
            this.isEditingGraphics_ = (e == CvsDisplayState.EditMode);
            this.updateToolBarButtons();
        }

        /// <summary>
        /// Show or hide the toolbar consisting of commonly used buttons that appears above the display
        /// </summary>
        /// <param name="visible">True to show the toolbar, false to hide it</param>
        private void setToolBarVisibility(bool visible)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    this.setToolBarVisibility(visible);
                }));

                return;
            }

            // Showing or hiding the toolbar changes the space below it, so the current layout is
            // redone.
            this.MainContainer.Panel1Collapsed = !visible;
            this.performSubDisplayLayout(this.chkBoxMaximizeSelectedSubDisplay.Checked ?
                SubDisplayLayouts.ShowSelected : SubDisplayLayouts.ShowAll);
        }

        /// <summary>
        /// Perform the layout of the child displays, which in this case means that you can either show them all or show only the selected one
        /// </summary>
        /// <param name="layout">Indicates how the sub displays should be laid out inside the control's sub display container</param>
        private void performSubDisplayLayout(SubDisplayLayouts layout)
        {
            // Any exception in a layout pass is swallowed, so a failed pass leaves the panel in
            // whatever state it reached.
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.performSubDisplayLayout(layout);
                    }));

                    return;
                }

                // Visible, Dock and bounds are set through UserControl. If any sub display is not
                // a UserControl, the method returns before touching the panel and the previous
                // layout stays.
                bool allUserControls = this.subDisplays_.All(disp => disp as UserControl != null);
                if (!allUserControls)
                {
                    return;
                }

                // Every pass re-adds all sub displays at the end, so the panel always holds
                // exactly the current list.
                this.DisplayContainer.Panel1.Controls.Clear();

                this.MainContainer.Width = this.Width;
                this.MainContainer.Height = this.Height;

                // The display area is the control height minus the toolbar split distance. With
                // the designer size of 805 and a distance of 44, the sub displays get 761 pixels.
                int HostControlHeight = this.MainContainer.Height - this.MainContainer.SplitterDistance;
                this.DisplayContainer.Width = this.MainContainer.Width;
                this.DisplayContainer.Height = HostControlHeight;
                this.DisplayContainer.Panel1.SetBounds(0, 0, this.MainContainer.Width, HostControlHeight);

                if (layout == SubDisplayLayouts.ShowSelected)
                {
                    // With nothing selected this returns after the panel was cleared, so the panel
                    // stays empty.
                    if (this.selectedSubDisplay_ == null)
                    {
                        return;
                    }

                    this.subDisplays_.ForEach(disp =>
                    {
                        (disp as UserControl).Visible = (disp == this.selectedSubDisplay_);
                    });

                    this.subDisplays_.ForEach(disp =>
                    {
                        (disp as UserControl).Dock = (disp == this.selectedSubDisplay_) ? DockStyle.Fill : DockStyle.None;
                    });
                }
                else if (layout == SubDisplayLayouts.ShowAll)
                {
                    // Dock is cleared so the explicit bounds set in the loop below take effect.
                    this.subDisplays_.ForEach(disp => (disp as UserControl).Visible = true);
                    this.subDisplays_.ForEach(disp =>
                    {
                        (disp as UserControl).Dock = DockStyle.None;
                    });

                    // padding from left
                    double padLeft = 0.0;

                    // padding from top
                    double padTop = 0.0;

                    // total available display area width
                    double mainWidth = this.DisplayContainer.Panel1.Width;

                    // total available display area height
                    double mainHeight = this.DisplayContainer.Panel1.Height;

                    // total number of cameras
                    double n = this.subDisplays_.Count();

                    // square root of the number of cameras
                    double sqrtOfN = Math.Round(Math.Sqrt(n));

                    // number of cameras to place horizontally: n / sqrtOfN when they fill whole
                    // rows (four cameras give two rows of two), else the first rows share
                    // n - (n % sqrtOfN) and the last row holds the rest
                    double dispPerRow = (n % sqrtOfN == 0) ? n / sqrtOfN : (n - (n % sqrtOfN)) / ((sqrtOfN - 1) > 0.0 ? (sqrtOfN - 1) : 1.0);

                    // padding from left for each display
                    double padXDispLeft = 0.0;

                    // padding from top for each display
                    double padXDispTop = 0;

                    // recompute display width to accomodate left-right padding
                    double dispWidth = (mainWidth - (padXDispLeft * (dispPerRow - 1))) / dispPerRow;

                    // recompute display height to accomodate top-bottom padding
                    double dispHeight = (mainHeight - (padXDispTop * (sqrtOfN - 1))) / sqrtOfN;

                    // the number of cameras left after n - (n % sqrtOfN) have been accounted for
                    double leftOverDisplays = n - ((sqrtOfN - 1) * (dispPerRow));

                    // true if there is an alignment gap on the last row, false otherwise
                    bool hasGap = ((int)dispPerRow != (int)leftOverDisplays) && ((int)leftOverDisplays != 0) && (((int)n % (int)leftOverDisplays) == 0);

                    // scale of the width of the display in the last row
                    double dispLastLineScale = dispPerRow / leftOverDisplays;

                    // the width of the camera display in the last row
                    double dispLastLineWidth = (dispWidth * dispLastLineScale) + ((dispLastLineScale - 1) * padXDispLeft);

                    // Worked example for three cameras: sqrtOfN rounds sqrt(3) to 2 and dispPerRow
                    // is (3 - 1) / 1 = 2. That gives two rows of half height, with two half-width
                    // displays in the first row. leftOverDisplays is 3 - 1 * 2 = 1, which sets
                    // hasGap, and dispLastLineScale of 2 lets the single display in the last row
                    // span the full width. For one or two cameras sqrtOfN is 1, so all displays
                    // share one full-height row. With no sub displays sqrtOfN is 0 and the loop
                    // never runs.
                    int disp_i = 0;
                    for (int i = 0; i < sqrtOfN; ++i)
                    {
                        for (int j = 0; j < dispPerRow; ++j)
                        {
                            // Positions and sizes are floored to whole pixels. A 1105-pixel panel
                            // split in two gives each display 552 pixels, starting at 0 and 552,
                            // so one column stays empty.
                            double dispLeft = padLeft + (j * (padXDispLeft + dispWidth));
                            double dispTop = padTop + (i * (padXDispTop + dispHeight));
                            IAlignCameraDisplay disp = this.subDisplays_[disp_i];
                            (disp as Control).Left = Convert.ToInt32(Math.Floor(dispLeft));
                            (disp as Control).Top = Convert.ToInt32(Math.Floor(dispTop));
                            (disp as Control).Width = Convert.ToInt32(Math.Floor(dispWidth));
                            (disp as Control).Height = Convert.ToInt32(Math.Floor(dispHeight));

                            // On a last row with a gap, the display is widened to
                            // dispLastLineWidth. This width is rounded to the nearest pixel rather
                            // than floored.
                            if ((i == (sqrtOfN - 1)) && hasGap)
                            {
                                (disp as Control).Width = Convert.ToInt32(dispLastLineWidth);
                            }

                            ++disp_i;

                            // Stops once every display is placed. Without this, the next pass
                            // would index past the end of subDisplays_.
                            if (disp_i >= n)
                            {
                                break;
                            }

                            if ((i == (sqrtOfN - 1)) && hasGap)
                            {
                                // Skips the columns the widened display now covers, so the next
                                // display in that row starts after it. With a scale of 2, j
                                // advances one extra column.
                                j += (int)Math.Floor(dispLastLineScale - 1);
                            }
                        }

                        // Leaves the row loop too once all displays are placed.
                        if (disp_i >= n)
                        {
                            break;
                        }
                    }
                }

                // Displays are added only after their bounds are set. In the ShowSelected layout
                // the hidden ones are still added, just not visible.
                foreach (IAlignCameraDisplay disp in this.subDisplays_)
                {
                    this.DisplayContainer.Panel1.Controls.Add(disp as UserControl);
                }
            }
            catch { }
        }

        /// <summary>
        /// Update the state of the toolbar buttons
        /// </summary>
        private void updateToolBarButtons()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    this.updateToolBarButtons();
                }));
                return;
            }

            bool liveChecked = chkBoxLive.Checked;
            // Load and save are disabled while live video runs, and live video is disabled while a
            // region is being edited.
            btnLoadImage.Enabled = !liveChecked && toolbarLoadImageEnabled_;
            btnSaveImage.Enabled = !liveChecked && toolbarSaveImageEnabled_;
            chkBoxLive.Enabled = toolbarLiveVideoEnabled_ && !this.isEditingGraphics_;
            // The whole toolbar is disabled while no align system is connected.
            toolbarPanel.Enabled = this.alignSystem_ != null;

            // Accept/cancel appear only while editing and only when UseAcceptCancelToolbarButtons
            // is on.
            this.toolbarPanelAcceptCancel.Visible = this.isEditingGraphics_ && this.useAcceptCancelButtons_;

            // With nothing selected the checkbox is cleared. A change here raises
            // ChkBoxFOVCenterCross_CheckedChanged, which pushes the value to all sub displays.
            this.chkBoxFOVCenterCross.Checked = this.selectedSubDisplay_?.FOVCenterCrossEnabled ?? false;
        }

        #region event callbacks
        /// <summary>
        /// Event callback on "Zoom Fit" button click
        /// </summary>
        private void BtnZoomFit_Click(object sender, EventArgs e)
        {
            ZoomFit();
        }

        /// <summary>
        /// Event callback on "Zoom In" button click
        /// </summary>
        private void BtnZoomIn_Click(object sender, EventArgs e)
        {
            ZoomIn();
        }

        /// <summary>
        /// Event callback on "Zoom Out" button click
        /// </summary>
        private void BtnZoomOut_Click(object sender, EventArgs e)
        {
            ZoomOut();
        }

        /// <summary>
        /// Event callback on "Load Image" button click
        /// </summary>
        private void BtnLoadImage_Click(object sender, EventArgs e)
        {
            LoadImage();
        }

        /// <summary>
        /// Event callback on "Save Image" button click
        /// </summary>
        private void BtnSaveImage_Click(object sender, EventArgs e)
        {
            SaveImage();
        }

        /// <summary>
        /// Event callback on "Rotate CCW" button click
        /// </summary>
        private void BtnRotateCCW_Click(object sender, EventArgs e)
        {
            RotateImageCCW();
        }

        /// <summary>
        /// Event callback on "Rotate CW" button click
        /// </summary>
        private void BtnRotateCW_Click(object sender, EventArgs e)
        {
            RotateImageCW();
        }

        /// <summary>
        /// Event callback on "Live" button checked changed
        /// </summary>
        private void ChkBoxLive_CheckedChanged(object sender, EventArgs e)
        {
            // Starts or stops acquisition on every sub display, not only the selected one.
            if (this.chkBoxLive.Checked)
            {
                this.StartLiveAcquisition();
            }
            else
            {
                this.StopLiveAcquisition();
            }

            this.updateToolBarButtons();
        }

        /// <summary>
        /// Event callback on "FOV Center" button checked changed
        /// </summary>
        private void ChkBoxFOVCenterCross_CheckedChanged(object sender, EventArgs e)
        {
            SetFOVCenterCrossEnabled(this.chkBoxFOVCenterCross.Checked);
        }

        /// <summary>
        /// Event callback on "Maximize" button checked changed
        /// </summary>
        private void ChkBoxMaximizeSelectedSubDisplay_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Displays are re-fitted after the layout because their sizes changed.
                performSubDisplayLayout(this.chkBoxMaximizeSelectedSubDisplay.Checked ? SubDisplayLayouts.ShowSelected : SubDisplayLayouts.ShowAll);
                foreach (IAlignCameraDisplay disp in this.subDisplays_)
                {
                    disp.ZoomFit();
                }
            }
            catch { }
        }

        /// <summary>
        /// Event callback on control display click
        /// </summary>
        private void AlignSystemDisplay_Click(object sender, EventArgs e)
        {
            try
            {
                AlignCameraDisplay disp = null;
                // Only AlignCameraDisplay senders that belong to this control change the
                // selection; other senders are ignored.
                if ((disp = sender as AlignCameraDisplay) != null)
                {
                    if (subDisplays_.Contains(disp) == false)
                    {
                        return;
                    }

                    this.subDisplays_.ForEach(d =>
                    {
                        AlignCameraDisplay dc = d as AlignCameraDisplay;
                        if (dc != null)
                        {
                            dc.setSelectBorder(dc == disp);
                        }
                    });

                    // Resolves to disp itself, since it was just found in the list.
                    this.selectedSubDisplay_ = this.subDisplays_.Where(d => d == disp).FirstOrDefault();

                    try
                    {
                        // If the live checkbox is on but no sub display is still in live mode, it
                        // is unchecked. That raises ChkBoxLive_CheckedChanged, which stops
                        // acquisition and refreshes the toolbar. Invoke throws while the checkbox
                        // has no window handle, and the catch then skips this sync.
                        this.chkBoxLive.Invoke(new MethodInvoker(() =>
                        {
                            if (this.chkBoxLive.Checked)
                            {
                                bool liveOn = false;
                                foreach (IAlignCameraDisplay d in this.subDisplays_)
                                {
                                    AlignCameraDisplay dc = d as AlignCameraDisplay;
                                    if ((dc != null) && dc.isLiveMode)
                                    {
                                        liveOn = true;
                                        break;
                                    }
                                }

                                if (liveOn == false)
                                {
                                    this.chkBoxLive.Checked = false;
                                }
                            }
                        }));
                    }
                    catch { }
                }
            }
            catch { }
        }

        #endregion

        /// <summary>
        /// Event callback on control resize
        /// </summary>
        private void AlignSystemDisplay_Resize(object sender, EventArgs e)
        {
            // Resize events from both this control and DisplayContainer arrive here.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    this.AlignSystemDisplay_Resize(sender, e);
                }));

                return;
            }

            if (this.Parent != null)
            {
                this.Parent.Update();
                this.Parent.Refresh();
                this.Invalidate();
                this.Refresh();
            }

            // Re-applies whichever layout the maximize box currently selects.
            performSubDisplayLayout(this.chkBoxMaximizeSelectedSubDisplay.Checked ? SubDisplayLayouts.ShowSelected : SubDisplayLayouts.ShowAll);
        }
        #endregion

        #region Component designer
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.MainContainer = new System.Windows.Forms.SplitContainer();
            this.toolbarPanelAcceptCancel = new System.Windows.Forms.Panel();
            this.toolbarbuttonAccept = new System.Windows.Forms.Button();
            this.toolbarButtonCancel = new System.Windows.Forms.Button();
            this.toolbarPanel = new System.Windows.Forms.Panel();
            this.btnLoadImage = new System.Windows.Forms.Button();
            this.chkBoxMaximizeSelectedSubDisplay = new System.Windows.Forms.CheckBox();
            this.btnZoomOut = new System.Windows.Forms.Button();
            this.btnZoomIn = new System.Windows.Forms.Button();
            this.chkBoxFOVCenterCross = new System.Windows.Forms.CheckBox();
            this.btnSaveImage = new System.Windows.Forms.Button();
            this.btnRotateCW = new System.Windows.Forms.Button();
            this.btnRotateCCW = new System.Windows.Forms.Button();
            this.btnZoomFit = new System.Windows.Forms.Button();
            this.chkBoxLive = new System.Windows.Forms.CheckBox();
            this.DisplayContainer = new System.Windows.Forms.SplitContainer();
            this.lblDisplayStatusBar = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.MainContainer)).BeginInit();
            this.MainContainer.Panel1.SuspendLayout();
            this.MainContainer.Panel2.SuspendLayout();
            this.MainContainer.SuspendLayout();
            this.toolbarPanelAcceptCancel.SuspendLayout();
            this.toolbarPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DisplayContainer)).BeginInit();
            this.DisplayContainer.Panel2.SuspendLayout();
            this.DisplayContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainContainer
            // 
            this.MainContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MainContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.MainContainer.IsSplitterFixed = true;
            this.MainContainer.Location = new System.Drawing.Point(0, 0);
            this.MainContainer.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MainContainer.Name = "MainContainer";
            this.MainContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // MainContainer.Panel1
            // 
            this.MainContainer.Panel1.BackColor = System.Drawing.Color.LightGray;
            this.MainContainer.Panel1.Controls.Add(this.toolbarPanelAcceptCancel);
            this.MainContainer.Panel1.Controls.Add(this.toolbarPanel);
            // 
            // MainContainer.Panel2
            // 
            this.MainContainer.Panel2.Controls.Add(this.DisplayContainer);
            this.MainContainer.Size = new System.Drawing.Size(1112, 805);
            this.MainContainer.SplitterDistance = 44;
            this.MainContainer.SplitterWidth = 6;
            this.MainContainer.TabIndex = 1;
            // 
            // toolbarPanelAcceptCancel
            // 
            this.toolbarPanelAcceptCancel.BackColor = System.Drawing.Color.LightGray;
            this.toolbarPanelAcceptCancel.Controls.Add(this.toolbarbuttonAccept);
            this.toolbarPanelAcceptCancel.Controls.Add(this.toolbarButtonCancel);
            this.toolbarPanelAcceptCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.toolbarPanelAcceptCancel.Location = new System.Drawing.Point(989, 0);
            this.toolbarPanelAcceptCancel.Margin = new System.Windows.Forms.Padding(0);
            this.toolbarPanelAcceptCancel.Name = "toolbarPanelAcceptCancel";
            this.toolbarPanelAcceptCancel.Size = new System.Drawing.Size(123, 44);
            this.toolbarPanelAcceptCancel.TabIndex = 21;
            this.toolbarPanelAcceptCancel.Visible = false;
            // 
            // toolbarbuttonAccept
            // 
            this.toolbarbuttonAccept.BackColor = System.Drawing.Color.LightGray;
            this.toolbarbuttonAccept.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.toolbarbuttonAccept.ForeColor = System.Drawing.Color.LightGray;
            this.toolbarbuttonAccept.Image = global::Cognex.AlignmentSDK.Properties.Resources.appbar_check_64x64;
            this.toolbarbuttonAccept.Location = new System.Drawing.Point(64, 3);
            this.toolbarbuttonAccept.Margin = new System.Windows.Forms.Padding(6);
            this.toolbarbuttonAccept.Name = "toolbarbuttonAccept";
            this.toolbarbuttonAccept.Size = new System.Drawing.Size(58, 60);
            this.toolbarbuttonAccept.TabIndex = 17;
            this.toolbarbuttonAccept.UseVisualStyleBackColor = false;
            // 
            // toolbarButtonCancel
            // 
            this.toolbarButtonCancel.BackColor = System.Drawing.Color.LightGray;
            this.toolbarButtonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.toolbarButtonCancel.ForeColor = System.Drawing.Color.LightGray;
            this.toolbarButtonCancel.Image = global::Cognex.AlignmentSDK.Properties.Resources.appbar_close_64x64;
            this.toolbarButtonCancel.Location = new System.Drawing.Point(0, 3);
            this.toolbarButtonCancel.Margin = new System.Windows.Forms.Padding(6);
            this.toolbarButtonCancel.Name = "toolbarButtonCancel";
            this.toolbarButtonCancel.Size = new System.Drawing.Size(58, 60);
            this.toolbarButtonCancel.TabIndex = 5;
            this.toolbarButtonCancel.UseVisualStyleBackColor = false;
            // 
            // toolbarPanel
            // 
            this.toolbarPanel.BackColor = System.Drawing.Color.LightGray;
            this.toolbarPanel.Controls.Add(this.btnLoadImage);
            this.toolbarPanel.Controls.Add(this.chkBoxMaximizeSelectedSubDisplay);
            this.toolbarPanel.Controls.Add(this.btnZoomOut);
            this.toolbarPanel.Controls.Add(this.btnZoomIn);
            this.toolbarPanel.Controls.Add(this.chkBoxFOVCenterCross);
            this.toolbarPanel.Controls.Add(this.btnSaveImage);
            this.toolbarPanel.Controls.Add(this.btnRotateCW);
            this.toolbarPanel.Controls.Add(this.btnRotateCCW);
            this.toolbarPanel.Controls.Add(this.btnZoomFit);
            this.toolbarPanel.Controls.Add(this.chkBoxLive);
            this.toolbarPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.toolbarPanel.Location = new System.Drawing.Point(0, 0);
            this.toolbarPanel.Margin = new System.Windows.Forms.Padding(0);
            this.toolbarPanel.Name = "toolbarPanel";
            this.toolbarPanel.Size = new System.Drawing.Size(668, 44);
            this.toolbarPanel.TabIndex = 5;
            // 
            // btnLoadImage
            // 
            this.btnLoadImage.BackColor = System.Drawing.Color.LightGray;
            this.btnLoadImage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLoadImage.ForeColor = System.Drawing.Color.LightGray;
            this.btnLoadImage.Image = global::Cognex.AlignmentSDK.Properties.Resources.appbar_folder_open_64x64;
            this.btnLoadImage.Location = new System.Drawing.Point(194, 3);
            this.btnLoadImage.Margin = new System.Windows.Forms.Padding(6);
            this.btnLoadImage.Name = "btnLoadImage";
            this.btnLoadImage.Size = new System.Drawing.Size(58, 60);
            this.btnLoadImage.TabIndex = 20;
            this.btnLoadImage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnLoadImage.UseVisualStyleBackColor = false;
            this.btnLoadImage.Click += new System.EventHandler(this.BtnLoadImage_Click);
            // 
            // chkBoxMaximizeSelectedSubDisplay
            // 
            this.chkBoxMaximizeSelectedSubDisplay.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkBoxMaximizeSelectedSubDisplay.BackColor = System.Drawing.Color.LightGray;
            this.chkBoxMaximizeSelectedSubDisplay.FlatAppearance.CheckedBackColor = System.Drawing.Color.DimGray;
            this.chkBoxMaximizeSelectedSubDisplay.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkBoxMaximizeSelectedSubDisplay.ForeColor = System.Drawing.Color.LightGray;
            this.chkBoxMaximizeSelectedSubDisplay.Image = global::Cognex.AlignmentSDK.Properties.Resources.appbar_new_window_64x64;
            this.chkBoxMaximizeSelectedSubDisplay.Location = new System.Drawing.Point(580, 3);
            this.chkBoxMaximizeSelectedSubDisplay.Margin = new System.Windows.Forms.Padding(6);
            this.chkBoxMaximizeSelectedSubDisplay.Name = "chkBoxMaximizeSelectedSubDisplay";
            this.chkBoxMaximizeSelectedSubDisplay.Size = new System.Drawing.Size(58, 60);
            this.chkBoxMaximizeSelectedSubDisplay.TabIndex = 19;
            this.chkBoxMaximizeSelectedSubDisplay.UseVisualStyleBackColor = false;
            this.chkBoxMaximizeSelectedSubDisplay.CheckedChanged += new System.EventHandler(this.ChkBoxMaximizeSelectedSubDisplay_CheckedChanged);
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.BackColor = System.Drawing.Color.LightGray;
            this.btnZoomOut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnZoomOut.ForeColor = System.Drawing.Color.LightGray;
            this.btnZoomOut.Image = global::Cognex.AlignmentSDK.Properties.Resources.appbar_magnify_minus_64x64;
            this.btnZoomOut.Location = new System.Drawing.Point(129, 3);
            this.btnZoomOut.Margin = new System.Windows.Forms.Padding(6);
            this.btnZoomOut.Name = "btnZoomOut";
            this.btnZoomOut.Size = new System.Drawing.Size(58, 60);
            this.btnZoomOut.TabIndex = 18;
            this.btnZoomOut.UseVisualStyleBackColor = false;
            this.btnZoomOut.Click += new System.EventHandler(this.BtnZoomOut_Click);
            // 
            // btnZoomIn
            // 
            this.btnZoomIn.BackColor = System.Drawing.Color.LightGray;
            this.btnZoomIn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnZoomIn.ForeColor = System.Drawing.Color.LightGray;
            this.btnZoomIn.Image = global::Cognex.AlignmentSDK.Properties.Resources.appbar_magnify_add_64x64;
            this.btnZoomIn.Location = new System.Drawing.Point(64, 3);
            this.btnZoomIn.Margin = new System.Windows.Forms.Padding(6);
            this.btnZoomIn.Name = "btnZoomIn";
            this.btnZoomIn.Size = new System.Drawing.Size(58, 60);
            this.btnZoomIn.TabIndex = 17;
            this.btnZoomIn.UseVisualStyleBackColor = false;
            this.btnZoomIn.Click += new System.EventHandler(this.BtnZoomIn_Click);
            // 
            // chkBoxFOVCenterCross
            // 
            this.chkBoxFOVCenterCross.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkBoxFOVCenterCross.BackColor = System.Drawing.Color.LightGray;
            this.chkBoxFOVCenterCross.FlatAppearance.CheckedBackColor = System.Drawing.Color.DimGray;
            this.chkBoxFOVCenterCross.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkBoxFOVCenterCross.ForeColor = System.Drawing.Color.LightGray;
            this.chkBoxFOVCenterCross.Image = global::Cognex.AlignmentSDK.Properties.Resources.appbar_border_inner_64x64;
            this.chkBoxFOVCenterCross.Location = new System.Drawing.Point(516, 3);
            this.chkBoxFOVCenterCross.Margin = new System.Windows.Forms.Padding(6);
            this.chkBoxFOVCenterCross.Name = "chkBoxFOVCenterCross";
            this.chkBoxFOVCenterCross.Size = new System.Drawing.Size(58, 60);
            this.chkBoxFOVCenterCross.TabIndex = 16;
            this.chkBoxFOVCenterCross.UseVisualStyleBackColor = false;
            this.chkBoxFOVCenterCross.CheckedChanged += new System.EventHandler(this.ChkBoxFOVCenterCross_CheckedChanged);
            // 
            // btnSaveImage
            // 
            this.btnSaveImage.BackColor = System.Drawing.Color.LightGray;
            this.btnSaveImage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSaveImage.ForeColor = System.Drawing.Color.LightGray;
            this.btnSaveImage.Image = global::Cognex.AlignmentSDK.Properties.Resources.appbar_save_64x64;
            this.btnSaveImage.Location = new System.Drawing.Point(258, 3);
            this.btnSaveImage.Margin = new System.Windows.Forms.Padding(6);
            this.btnSaveImage.Name = "btnSaveImage";
            this.btnSaveImage.Size = new System.Drawing.Size(58, 60);
            this.btnSaveImage.TabIndex = 6;
            this.btnSaveImage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSaveImage.UseVisualStyleBackColor = false;
            this.btnSaveImage.Click += new System.EventHandler(this.BtnSaveImage_Click);
            // 
            // btnRotateCW
            // 
            this.btnRotateCW.BackColor = System.Drawing.Color.LightGray;
            this.btnRotateCW.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRotateCW.ForeColor = System.Drawing.Color.LightGray;
            this.btnRotateCW.Image = global::Cognex.AlignmentSDK.Properties.Resources.appbar_transform_rotate_right_64x64;
            this.btnRotateCW.Location = new System.Drawing.Point(387, 3);
            this.btnRotateCW.Margin = new System.Windows.Forms.Padding(6);
            this.btnRotateCW.Name = "btnRotateCW";
            this.btnRotateCW.Size = new System.Drawing.Size(58, 60);
            this.btnRotateCW.TabIndex = 6;
            this.btnRotateCW.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRotateCW.UseVisualStyleBackColor = false;
            this.btnRotateCW.Click += new System.EventHandler(this.BtnRotateCW_Click);
            // 
            // btnRotateCCW
            // 
            this.btnRotateCCW.BackColor = System.Drawing.Color.LightGray;
            this.btnRotateCCW.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRotateCCW.ForeColor = System.Drawing.Color.LightGray;
            this.btnRotateCCW.Image = global::Cognex.AlignmentSDK.Properties.Resources.appbar_transform_rotate_left_64x64;
            this.btnRotateCCW.Location = new System.Drawing.Point(322, 3);
            this.btnRotateCCW.Margin = new System.Windows.Forms.Padding(6);
            this.btnRotateCCW.Name = "btnRotateCCW";
            this.btnRotateCCW.Size = new System.Drawing.Size(58, 60);
            this.btnRotateCCW.TabIndex = 6;
            this.btnRotateCCW.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRotateCCW.UseVisualStyleBackColor = false;
            this.btnRotateCCW.Click += new System.EventHandler(this.BtnRotateCCW_Click);
            // 
            // btnZoomFit
            // 
            this.btnZoomFit.BackColor = System.Drawing.Color.LightGray;
            this.btnZoomFit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnZoomFit.ForeColor = System.Drawing.Color.LightGray;
            this.btnZoomFit.Image = global::Cognex.AlignmentSDK.Properties.Resources.appbar_magnify_64x64;
            this.btnZoomFit.Location = new System.Drawing.Point(0, 3);
            this.btnZoomFit.Margin = new System.Windows.Forms.Padding(6);
            this.btnZoomFit.Name = "btnZoomFit";
            this.btnZoomFit.Size = new System.Drawing.Size(58, 60);
            this.btnZoomFit.TabIndex = 5;
            this.btnZoomFit.UseVisualStyleBackColor = false;
            this.btnZoomFit.Click += new System.EventHandler(this.BtnZoomFit_Click);
            // 
            // chkBoxLive
            // 
            this.chkBoxLive.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkBoxLive.BackColor = System.Drawing.Color.LightGray;
            this.chkBoxLive.FlatAppearance.CheckedBackColor = System.Drawing.Color.DimGray;
            this.chkBoxLive.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkBoxLive.ForeColor = System.Drawing.Color.LightGray;
            this.chkBoxLive.Image = global::Cognex.AlignmentSDK.Properties.Resources.appbar_video_basic_64x64;
            this.chkBoxLive.Location = new System.Drawing.Point(452, 3);
            this.chkBoxLive.Margin = new System.Windows.Forms.Padding(6);
            this.chkBoxLive.Name = "chkBoxLive";
            this.chkBoxLive.Size = new System.Drawing.Size(58, 60);
            this.chkBoxLive.TabIndex = 1;
            this.chkBoxLive.UseVisualStyleBackColor = false;
            this.chkBoxLive.CheckedChanged += new System.EventHandler(this.ChkBoxLive_CheckedChanged);
            // 
            // DisplayContainer
            // 
            this.DisplayContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DisplayContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.DisplayContainer.IsSplitterFixed = true;
            this.DisplayContainer.Location = new System.Drawing.Point(4, 5);
            this.DisplayContainer.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.DisplayContainer.Name = "DisplayContainer";
            this.DisplayContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // DisplayContainer.Panel1
            // 
            this.DisplayContainer.Panel1.BackColor = System.Drawing.Color.LightGray;
            // 
            // DisplayContainer.Panel2
            // 
            this.DisplayContainer.Panel2.Controls.Add(this.lblDisplayStatusBar);
            this.DisplayContainer.Panel2Collapsed = true;
            this.DisplayContainer.Size = new System.Drawing.Size(1104, 554);
            this.DisplayContainer.SplitterDistance = 446;
            this.DisplayContainer.SplitterWidth = 6;
            this.DisplayContainer.TabIndex = 1;
            // 
            // lblDisplayStatusBar
            // 
            this.lblDisplayStatusBar.BackColor = System.Drawing.Color.DarkGray;
            this.lblDisplayStatusBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDisplayStatusBar.Location = new System.Drawing.Point(0, 0);
            this.lblDisplayStatusBar.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDisplayStatusBar.Name = "lblDisplayStatusBar";
            this.lblDisplayStatusBar.Size = new System.Drawing.Size(150, 46);
            this.lblDisplayStatusBar.TabIndex = 0;
            this.lblDisplayStatusBar.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // AlignSystemDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.MainContainer);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "AlignSystemDisplay";
            this.Size = new System.Drawing.Size(1112, 805);
            this.MainContainer.Panel1.ResumeLayout(false);
            this.MainContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MainContainer)).EndInit();
            this.MainContainer.ResumeLayout(false);
            this.toolbarPanelAcceptCancel.ResumeLayout(false);
            this.toolbarPanel.ResumeLayout(false);
            this.DisplayContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DisplayContainer)).EndInit();
            this.DisplayContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer MainContainer;
        private System.Windows.Forms.Panel toolbarPanel;
        private System.Windows.Forms.Button btnZoomOut;
        private System.Windows.Forms.Button btnZoomIn;
        private System.Windows.Forms.CheckBox chkBoxFOVCenterCross;
        private System.Windows.Forms.Button btnSaveImage;
        private System.Windows.Forms.Button btnRotateCW;
        private System.Windows.Forms.Button btnRotateCCW;
        private System.Windows.Forms.Button btnZoomFit;
        private System.Windows.Forms.CheckBox chkBoxLive;
        private System.Windows.Forms.SplitContainer DisplayContainer;
        private System.Windows.Forms.Label lblDisplayStatusBar;
        private System.Windows.Forms.CheckBox chkBoxMaximizeSelectedSubDisplay;
        private System.Windows.Forms.Button btnLoadImage;
        private System.Windows.Forms.Panel toolbarPanelAcceptCancel;
        private System.Windows.Forms.Button toolbarbuttonAccept;
        private System.Windows.Forms.Button toolbarButtonCancel;
        #endregion
    }
}
