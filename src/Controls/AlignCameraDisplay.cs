/*
 * Wraps an InSight display control in a Windows Forms user control, with a toolbar above it and a
 * status bar below it, and links it to an alignment camera. SetAlignCamera must be called before
 * image loading, saving, live acquisition or region editing can reach a camera. It points the
 * inner display at the camera's sensor and binds the Accept and Cancel toolbar buttons to the
 * display's graphic-edit commands. Toolbar buttons call public methods for zoom, rotate, load,
 * save and live video, and these move onto the UI thread with Invoke before touching controls. The
 * live flag, the editing flag and the three toolbar-enable flags all feed updateToolBarButtons,
 * which is rerun whenever any of them or the display's state changes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Cognex.InSight;
using Cognex.InSight.Controls.Display;
using Cognex.AlignmentSDK.Interfaces;
using Cognex.AlignmentSDK.Properties;
using Cognex.InSight.Graphic;
using System.ComponentModel;

namespace Cognex.AlignmentSDK.Controls
{
    /// <summary>
    /// AlignCameraDisplay is used to display the camera view of an AlignCamera on the Windows Forms
    /// with the Align User Interface.
    /// </summary>
    public class AlignCameraDisplay : System.Windows.Forms.UserControl, IAlignCameraDisplay
    {
        /// <summary>
        /// The InSight display that draws the image and its graphics. It is built in the
        /// constructor rather than in InitializeComponent, placed in the upper panel of
        /// DisplayContainer, and handed out to the rest of the program by getInternalDisplay.
        /// </summary>
        private CvsInSightDisplay internalDisplay_;
        /// <summary>
        /// Connected camera: null until SetAlignCamera stores one. DisconnectAlignCamera resets it
        /// only when it holds a concrete AlignCamera.
        /// </summary>
        private IAlignCamera alignCamera_;
        private bool fovCenterCrossEnabled_;
        /// <summary>
        /// Set only after StartLiveAcquisition has switched an AlignCamera to live. It is cleared
        /// by StopLiveAcquisition and by a click on the image while live.
        /// </summary>
        private bool isLive_;
        /// <summary>
        /// Caller-set enable flags for load, save and live. Each is ANDed in updateToolBarButtons
        /// with the live and editing state, so true only allows a button and never forces it on.
        /// </summary>
        private bool toolBarLoadImageEnabled_ = true;
        private bool toolBarSaveImageEnabled_ = true;
        private bool toolBarLiveVideoEnabled_ = true;
        /// <summary>
        /// Mirrors whether the inner display is in the TemporaryResult state, as set in
        /// InternalDisplay_StateChanged. While true, the load, save and live controls are disabled
        /// and the Accept/Cancel panel may show.
        /// </summary>
        private bool isEditingGraphics_;
        /// <summary>
        /// When false, the Accept/Cancel panel stays hidden even while a graphic is being edited.
        /// </summary>
        private bool useAcceptCancelButtons_ = true;
        /// <summary>
        /// Last factor passed to Zoom; the scale actually shown is kept in the display's
        /// ImageScale.
        /// </summary>
        private double zoomFactor_ = 1.0;

        /// <summary>
        /// Designer component container, disposed in Dispose only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer MainContainer;
        private System.Windows.Forms.Panel toolbarPanel;
        private System.Windows.Forms.CheckBox chkBoxFOVCenterCross;
        private System.Windows.Forms.Button btnSaveImage;
        private System.Windows.Forms.Button btnRotateCW;
        private System.Windows.Forms.Button btnRotateCCW;
        private System.Windows.Forms.Button btnZoomFit;
        private System.Windows.Forms.CheckBox chkBoxLive;
        private System.Windows.Forms.Button btnUnlocked;
        private System.Windows.Forms.SplitContainer DisplayContainer;
        private System.Windows.Forms.Label lblDisplayStatusBar;
        private System.Windows.Forms.Button btnZoomOut;
        private System.Windows.Forms.Button btnZoomIn;
        private System.Windows.Forms.Button btnLoadImage;
        /// <summary>
        /// Right-docked panel holding Accept and Cancel. It starts hidden and is made visible only
        /// by updateToolBarButtons.
        /// </summary>
        private System.Windows.Forms.Panel toolbarPanelAcceptCancel;
        /// <summary>
        /// Accept and Cancel get no Click handler in InitializeComponent; instead SetAlignCamera
        /// binds their "Click" event to the display's edit commands.
        /// </summary>
        private System.Windows.Forms.Button toolbarbuttonAccept;
        private System.Windows.Forms.Button toolbarButtonCancel;

        #region Construction & Destruction

        /// <summary>
        /// Creates an empty Align Camera Display control.  User should call SetAlignCamera() method in order to attach an
        /// AlignCamera to this display control.
        /// </summary>
        public AlignCameraDisplay()
            : base()
        {
            
            internalDisplay_ = new CvsInSightDisplay();
            InitializeComponent();

            // The designer leaves this upper panel empty, so the display is added here.
            this.DisplayContainer.Panel1.Controls.Add(internalDisplay_);
            internalDisplay_.DefaultTextScaleMode = Cognex.InSight.Controls.Display.CvsInSightDisplay.TextScaleModeType.FontScaled;
            internalDisplay_.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            // Fill docking makes the display follow the upper panel, whose size follows the
            // fixed-height status bar split below it.
            internalDisplay_.Dock = DockStyle.Fill;
            // Mouse moves copy the display's StatusInformation into the status label, and leaving
            // the display blanks the label again.
            internalDisplay_.MouseMove += new MouseEventHandler(InternalDisplay_MouseMove);
            // Clicks on the image and on the status label both go through ClickHandler, but only
            // an image click stops live video.
            internalDisplay_.Click += new EventHandler(ClickHandler);
            internalDisplay_.StateChanged += new CvsDisplayStateChangedEventHandler(InternalDisplay_StateChanged);
            lblDisplayStatusBar.Click += new EventHandler(ClickHandler);           
            internalDisplay_.MouseLeave += (s, e) => clearStatusBar(s, e);
            // Double buffering is turned on for the control, and on the next line for the image
            // panel, so redraws do not flicker.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // Panel.DoubleBuffered is not public, so it is set through reflection. Any failure is
            // swallowed and leaves the panel without double buffering.
            try { typeof(Panel).InvokeMember("DoubleBuffered", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.SetProperty, null, DisplayContainer.Panel1, new object[] { true }); } catch { }
        }

       
        #endregion 

        #region Public Fields
               
        /// <summary>
        /// Delegate for when the display is clicked.
        /// </summary>
        public new event EventHandler Click;

        /// <summary>
        /// Delegate for when the Display State Changes (internal use only).
        /// </summary>
        internal event EventHandler<CvsDisplayState> StateChanged;

        /// <summary>
        /// Clear the status bar.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal void clearStatusBar(object sender, EventArgs e)
        {
            //invoke required so we can update the window freely in location.
            if (this.InvokeRequired)
            {
                // Called from another thread, the method re-enters itself on the UI thread; Invoke
                // blocks until the label is cleared.
                this.Invoke(new Action(() =>
                {
                    clearStatusBar(sender, e);
                }));
            }
            else
            {
                lblDisplayStatusBar.Text = "";
            }
        }
        #endregion // Public Fields

        #region Private Fields
        /// <summary>
        /// Runs on every display state change and does three things in order: records whether a
        /// graphic is being edited, forwards the new state to StateChanged listeners, then
        /// refreshes the toolbar. The flag must be set first, because updateToolBarButtons reads
        /// it.
        /// </summary>
        void InternalDisplay_StateChanged(object sender, CvsDisplayStateChangedEventArgs e)
        {
            isEditingGraphics_ = internalDisplay_.State == CvsDisplayState.TemporaryResult;
            StateChanged?.Invoke(this, internalDisplay_.State);
            updateToolBarButtons();
        }
        private void InternalDisplay_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() =>
                {
                    InternalDisplay_MouseMove(sender, e);
                }));
            }
            else
            {
                // On the first move, the label is taken off Fill docking and given the panel's
                // client size with all four anchors, so it still fills Panel2 but is placed
                // explicitly. Nothing docks it again, so this branch runs only once.
                if (lblDisplayStatusBar.Dock != DockStyle.None)
                {
                    lblDisplayStatusBar.Dock = DockStyle.None;
                    lblDisplayStatusBar.Left = 0;
                    lblDisplayStatusBar.Top = 0;
                    lblDisplayStatusBar.Size = DisplayContainer.Panel2.ClientSize;
                    lblDisplayStatusBar.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                }
                lblDisplayStatusBar.Text = internalDisplay_.StatusInformation;
            }
        }
        private void ClickHandler(object sender, EventArgs e)
        {
            // While live, an image click unchecks the Live toggle. Its CheckedChanged handler then
            // stops acquisition and refreshes the toolbar. Clicks from the status label skip this
            // step.
            if(isLive_ && sender is CvsInSightDisplay)
            {
                // Invoke on the checkbox runs the change on the checkbox's thread, even when the
                // click arrives from another thread.
                chkBoxLive.Invoke(new MethodInvoker(() => chkBoxLive.Checked = false));
                isLive_ = false;
            }
            // Raised with this control as sender and the original event args, for clicks on both
            // the image and the status label.
            this.Click?.Invoke(this, e);
        }

        private void btnZoomFit_Click(object sender, EventArgs e)
        {
            ZoomFit();
        }

        private void btnZoomIn_Click(object sender, EventArgs e)
        {
            ZoomIn();
        }

        private void btnZoomOut_Click(object sender, EventArgs e)
        {
            ZoomOut();
        }

        private void BtnLoadImage_Click(object sender, EventArgs e)
        {
            LoadImage();
        }

        private void btnSaveImage_Click(object sender, EventArgs e)
        {
            SaveImage();
        }

        private void btnRotateCCW_Click(object sender, EventArgs e)
        {
            RotateImageCCW();
        }

        private void btnRotateCW_Click(object sender, EventArgs e)
        {
            RotateImageCW();
        }

        /// <summary>
        /// The Live toggle links acquisition to the toolbar: after starting or stopping,
        /// updateToolBarButtons disables load and save for as long as the toggle is checked.
        /// </summary>
        private void chkBoxLive_CheckedChanged(object sender, EventArgs e)
        {
            if (chkBoxLive.Checked)
            {
                StartLiveAcquisition();
            }
            else
            {
                StopLiveAcquisition();
            }

            updateToolBarButtons();
        }

        private void chkBoxFOVCenterCross_CheckedChanged(object sender, EventArgs e)
        {
            // Goes through the property so the cross is drawn or cleared and the display is
            // repainted.
            FOVCenterCrossEnabled = chkBoxFOVCenterCross.Checked;
        }
        #endregion // Private Fields

        #region AlignCameraDisplay Members
        /// <summary>
        /// Gets/Sets the state of the FOV Center Cross.  This is an overlay to help the user identify the center of the FOV.
        /// </summary>
        public bool FOVCenterCrossEnabled
        {
            get { return fovCenterCrossEnabled_; }
            // The flag is stored even when there is no result image; in that case enableCross
            // clears the graphics and draws nothing.
            set
            {
                fovCenterCrossEnabled_ = value;
                enableCross(fovCenterCrossEnabled_);
                // Forces a repaint so the added or removed lines show at once.
                internalDisplay_.Invalidate();
            }
        }

        /// <summary>
        /// Can be used to turn off use of Accept/Cancel toolbar buttons if needed.
        /// </summary>
        public bool UseAcceptCancelToolbarButtons
        {
            get { return useAcceptCancelButtons_; }
            set
            {
                useAcceptCancelButtons_ = value;
                // Refreshes the panel straight away, so a change made during editing takes effect
                // without waiting for a state change.
                updateToolBarButtons();
            }
        }

        /// <summary>
        /// Gets the IAlignCamera object connected to this IAlignCameraDisplay.
        /// </summary>
        public IAlignCamera ConnectedAlignCamera
        {
            get { return alignCamera_; }
        }
        
        /// <summary>
        /// Gets or sets the visibility of the toolbar.
        /// </summary>
        public bool ToolBarVisibility
        {
            // No field backs this value; it reads the collapse state of the top split panel, which
            // setToolBarVisibility changes.
            get { return !MainContainer.Panel1Collapsed; }
            set { setToolBarVisibility(value); }
        }
        
        /// <summary>
        /// Gets or sets the visibility of the statusbar.
        /// </summary>
        public bool StatusBarVisibility
        {
            // Reads the collapse state of the lower split panel, which holds the status label.
            get { return !DisplayContainer.Panel2Collapsed; }
            set { setStatusBarVisibility(value); }
        }

        /// <summary>
        /// Gets or sets the enabled state of the Load Image button.
        /// </summary>
        public bool ToolBarLoadImageEnabled
        {
            get { return toolBarLoadImageEnabled_; }
            // Each of these setters re-evaluates all toolbar controls, so a change also picks up
            // the current live and edit state.
            set { toolBarLoadImageEnabled_ = value; updateToolBarButtons(); }
        }

        /// <summary>
        /// Gets or sets the enabled state of the Save Image button.
        /// </summary>
        public bool ToolBarSaveImageEnabled
        {
            get { return toolBarSaveImageEnabled_; }
            set { toolBarSaveImageEnabled_ = value; updateToolBarButtons(); }
        }

        /// <summary>
        /// Gets or sets the enabled state of the LiveVideo button.
        /// </summary>
        public bool ToolBarLiveVideoEnabled
        {
            get { return toolBarLiveVideoEnabled_; }
            set { toolBarLiveVideoEnabled_ = value; updateToolBarButtons(); }
        }

        /// <summary>
        /// Gets or sets whether graphics are shown or not.
        /// </summary>
        public bool ShowGraphics
        {
            // Passes straight through to the inner display and holds no copy.
            get { return internalDisplay_.ShowGraphics; }
            set { internalDisplay_.ShowGraphics = value; }
        }

        /// <summary>
        /// Bind a action (e.g. Button click) to the start event of the Edit Graphic.
        /// </summary>
        /// <param name="acceptObject">Accept Object (e.g. button)</param>
        /// <param name="acceptProperty">Not Used (can be used for state type objects).</param>
        /// <param name="acceptEvent">Event to listen to for accept (e.g. "click").</param>
        public void BindRegionAcceptChanges(object acceptObject, string acceptProperty, string acceptEvent)
        {
            // Delegates to the display's AcceptChanges command; SetAlignCamera calls this with the
            // toolbar Accept button and the "Click" event name.
            getInternalDisplay().Edit.AcceptChanges.Bind(acceptObject,acceptProperty,acceptEvent);
        }
        /// <summary>
        /// Unbind the acceptChanges event.  Since multiple changes are allowed, we need to specifically unbind
        /// all the objects.
        /// </summary>
        /// <param name="acceptObject">Accept Object (e.g. button)</param>
        /// <param name="acceptProperty">Not Used (can be used for state type objects).</param>
        /// <param name="acceptEvent">Event to listen to for accept (e.g. "click").</param>
        public void UnBindRegionAcceptChanges(object acceptObject, string acceptProperty, string acceptEvent)
        {
            // Must be given the same object, property and event that were bound, or the earlier
            // binding stays in place.
            getInternalDisplay().Edit.AcceptChanges.Unbind(acceptObject, acceptProperty, acceptEvent);
        }
        /// <summary>
        /// Bind a action (e.g. Button click) to the start event of the Edit Graphic.
        /// </summary>
        /// <param name="cancelObject">Cancel Object (e.g. button)</param>
        /// <param name="cancelProperty">Not Used (can be used for state type objects).</param>
        /// <param name="cancelEvent">Event to listen to for accept (e.g. "click").</param>
        public void BindRegionCancelChanges(object cancelObject, string cancelProperty, string cancelEvent)
        {
            // Delegates to the display's CancelChanges command, used by SetAlignCamera for the
            // toolbar Cancel button.
            getInternalDisplay().Edit.CancelChanges.Bind(cancelObject, cancelProperty, cancelEvent);
        }
        /// <summary>
        /// Unbind the CancelChanges event.  Since multiple changes are allowed, we need to specifically unbind
        /// all the objects.
        /// </summary>
        /// <param name="cancelObject">Cancel Object (e.g. button)</param>
        /// <param name="cancelProperty">Not Used (can be used for state type objects).</param>
        /// <param name="cancelEvent">Event to listen to for cancel (e.g. "click").</param>
        public void UnBindRegionCancelChanges(object cancelObject, string cancelProperty, string cancelEvent)
        {
            // Counterpart of BindRegionCancelChanges, called by SetAlignCamera before it rebinds
            // for a new camera.
            getInternalDisplay().Edit.CancelChanges.Unbind(cancelObject, cancelProperty, cancelEvent);
        }


        /// <summary>
        /// Connects the AlignCameraDisplay to a AlignCamera.  Until a camera is connected the display will
        /// be blank.
        /// </summary>
        /// <param name="alignCamera">An AlignCamera.</param>
        public void SetAlignCamera(IAlignCamera alignCamera)
        {
            // Order matters here: the old bindings are removed first, then the display is attached
            // to the new camera, and only then are the buttons bound again. Each bind and unbind
            // swallows its own failure. Any other exception makes the method disconnect the
            // camera.
            try
            {
                // Disconnect old events first.
                if (alignCamera_ != null)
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

                // Only a concrete AlignCamera is wired to the sensor. Any other IAlignCamera is
                // stored and bound, but the display gets no InSight source from it.
                AlignCamera tempCam = alignCamera as AlignCamera;
                // Connect the Display to the AlignCam and Connect the Sensor to the display.
                if (tempCam != null)
                {
                    // The camera keeps a reference back to this display; DisconnectAlignCamera
                    // passes null to undo it.
                    tempCam.setDisplay(this);
                    // Points the display at the camera's InSight sensor, so it shows that sensor's
                    // images and results.
                    internalDisplay_.InSight = tempCam.GetImpl(false, true).InSightSensor.InSight;                    
                }

                // A null argument clears the field and skips rebinding the Accept and Cancel
                // buttons.
                alignCamera_ = alignCamera;
                if (alignCamera != null)
                {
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
            }
            catch
            {
                // Disconnects whatever camera alignCamera_ holds at this point, which is the old
                // one if the failure came before the assignment above.
                DisconnectAlignCamera();
            }
        }

        /// <summary>
        /// Disconnect the AlignCamera from the AlignCameraDisplay.
        /// </summary>
        public void DisconnectAlignCamera()
        {
            // Acts only for an AlignCamera: the display drops its sensor, the camera's
            // back-reference is cleared, and then the field is cleared. Exceptions are swallowed,
            // so a failure partway leaves the earlier steps done and the field still set.
            try
            {
                AlignCamera tempCam = alignCamera_ as AlignCamera;
                if (tempCam != null)
                {
                    internalDisplay_.Disconnect();
                    tempCam.setDisplay(null);
                    alignCamera_ = null;
                }
            }
            catch { }
        }

        // TOOLBAR COMMANDS

        /// <summary>
        /// Zoom Image to Fit Display Window.
        /// </summary>
        public void ZoomFit()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => ZoomFit()));
            }
            else
            {
                // FitWithMagnify lets the display choose the scale itself; Zoom switches back to
                // UserChoice.
                internalDisplay_.ImageZoomMode = CvsDisplayZoom.FitWithMagnify;
            }
        }

        /// <summary>
        /// Zoom with out changing the Zoom Mode.
        /// </summary>
        /// <param name="zoomFactor"></param>
        public void Zoom(double zoomFactor)
        {
            // Multiplies the current ImageScale, so factors compound. From a scale of 1.0, ZoomIn
            // then ZoomOut gives 1.0 × 1.25 × 0.75 = 0.9375, not 1.0.
            if(this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => Zoom(zoomFactor)));
            }
            else
            {
                zoomFactor_ = zoomFactor; // Note this isn't exactly right...should be object factor * user's change
                // UserChoice is set before the scale so the display keeps the value set on the
                // next line instead of fitting the image again.
                internalDisplay_.ImageZoomMode = CvsDisplayZoom.UserChoice;
                internalDisplay_.ImageScale = internalDisplay_.ImageScale * zoomFactor;
            }
        }

        /// <summary>
        /// Zoom In a set zoom factor (used to change the scale by 25%).
        /// </summary>
        public void ZoomIn()
        {
            Zoom(1.25);
        }

        /// <summary>
        /// Zoom Out a set zoom factor (used to change the scale by 75%).
        /// </summary>
        public void ZoomOut()
        {
            // 0.75 shrinks the scale by a quarter; it is not the inverse of ZoomIn, which would
            // need 0.8 (1 / 1.25).
            Zoom(0.75); 
        }

        /// <summary>
        /// Rotate the display 90 degrees CCW.
        /// </summary>
        public void RotateImageCCW()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => RotateImageCCW()));
            }
            else
            {
                try
                {
                    // Steps one quarter turn: Normal, Rotate90, Rotate180, Rotate270, then back to
                    // Normal through the default branch. RotateImageCW walks the same cycle in
                    // reverse, so one call of each restores the orientation.
                    switch (internalDisplay_.ImageOrientation)
                    {
                        case CvsImageOrientation.Normal:
                            internalDisplay_.ImageOrientation = CvsImageOrientation.Rotate90;
                            break;
                        case CvsImageOrientation.Rotate90:
                            internalDisplay_.ImageOrientation = CvsImageOrientation.Rotate180;
                            break;
                        case CvsImageOrientation.Rotate180:
                            internalDisplay_.ImageOrientation = CvsImageOrientation.Rotate270;
                            break;
                        default:
                            internalDisplay_.ImageOrientation = CvsImageOrientation.Normal;
                            break;
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Rotate the display 90 degrees CW.
        /// </summary>
        public void RotateImageCW()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => RotateImageCW()));
            }
            else
            {
                try
                {
                    // Reverse cycle: Normal, Rotate270, Rotate180, Rotate90, then back to Normal
                    // through the default branch. A failure to set the orientation is swallowed.
                    switch (internalDisplay_.ImageOrientation)
                    {
                        case CvsImageOrientation.Normal:
                            internalDisplay_.ImageOrientation = CvsImageOrientation.Rotate270;
                            break;
                        case CvsImageOrientation.Rotate270:
                            internalDisplay_.ImageOrientation = CvsImageOrientation.Rotate180;
                            break;
                        case CvsImageOrientation.Rotate180:
                            internalDisplay_.ImageOrientation = CvsImageOrientation.Rotate90;
                            break;
                        default:
                            internalDisplay_.ImageOrientation = CvsImageOrientation.Normal;
                            break;
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Load an image to use offline.
        /// </summary>
        /// <returns>
        /// Returns false if no camera is connected or loading failed.
        /// </returns>
        public bool LoadImage()
        {
            // Cancelling the dialog returns true, since only the OK path and exceptions return
            // false. With no AlignCamera, or when GetImpl returns null, the method returns false
            // after the user has already picked a file.
            try
            {
                using (OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog())
                {
                    // Index 1 preselects bmp files; the second entry lists every file.
                    dlg.Filter = "bmp files (*.bmp)|*.bmp|All files (*.*)|*.*";
                    dlg.FilterIndex = 1;
                    dlg.RestoreDirectory = true;
                    if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        AlignCamera tempCam = alignCamera_ as AlignCamera;
                        if (tempCam == null)
                            return false;
                        if (tempCam.GetImpl(false, false) == null)
                            return false;
                        // GetImpl is called twice: first only to check for null, then with
                        // different flags to send the chosen file to the sensor.
                        tempCam.GetImpl(true, true).SendImageToInsight(dlg.FileName);
                    }
                    // else they said cancel: do nothing
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Save the image (either raw or display) to a specified file
        /// </summary>
        /// <returns>
        /// Returns false if no camera is connected or saving failed.
        /// </returns>
        public bool SaveImage()
        {
            // The filter the user picks decides what is saved. Entry 1 writes the camera's
            // full-resolution image through the camera and needs an AlignCamera. Entry 2 writes
            // the display's bitmap, graphics included, and works without one. Cancelling returns
            // true, as in LoadImage.
            try
            {
                using (SaveFileDialog dlg = new System.Windows.Forms.SaveFileDialog())
                {
                    dlg.Filter = "Full resolution raw image (*.bmp)|*.bmp|Display resolution image with graphics (*.bmp)|*.bmp";
                    dlg.FilterIndex = 1;
                    dlg.RestoreDirectory = true;
                    if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // FilterIndex is 1-based, matching the order of the two entries in the
                        // filter string.
                        int filterIndex = dlg.FilterIndex;
                        switch (filterIndex)
                        {
                            case 1:
                                {
                                    AlignCamera tempCam = alignCamera_ as AlignCamera;
                                    if (tempCam == null)
                                        return false;
                                    tempCam.GetImpl(true, false).SaveImage(dlg.FileName);
                                }
                                break;
                            case 2:
                                {
                                    internalDisplay_.SaveBitmap(dlg.FileName);
                                }
                                break;
                            default:
                                return false;
                        }
                    }
                    // else they said cancel: do nothing
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Start Live Acquisition.  This will continously grab images and run inspections on the specified camera.
        /// </summary>
        public void StartLiveAcquisition()
        {
            // isLive_ is set only after the camera call succeeds, so an exception leaves it
            // unchanged. With no AlignCamera nothing happens, and no error reaches the caller in
            // either case.
            try
            {
                AlignCamera tempCam = alignCamera_ as AlignCamera;
                if (tempCam != null)
                {
                    tempCam.setLiveAcquisitionState(true);
                    isLive_ = true;
                }
            }
            catch { }
        }

        /// <summary>
        /// Stop Live Acquisition.  Camera will go to an idle state.
        /// </summary>
        public void StopLiveAcquisition()
        {
            try
            {
                AlignCamera tempCam = alignCamera_ as AlignCamera;
                if (tempCam != null)
                {
                    // The flag is cleared before the camera call, so it reads not-live even if
                    // stopping throws.
                    isLive_ = false;
                    tempCam.setLiveAcquisitionState(false);
                }
            }
            catch { }
        }
     
        #endregion // AlignCameraDisplay Members

        #region HelperFunctions       

        // Private helper function to enable the center cross hair.
        private void enableCross(bool enable)
        {
            // Every call first removes all application graphics, so toggling or redrawing never
            // stacks lines. It then draws two red lines spanning the acquired image. For a 640×480
            // image the center is (320, 240), the horizontal line runs from (0, 240) to (640,
            // 240), and the vertical line from (320, 0) to (320, 480).
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => enableCross(enable)));
            }
            else
            {
                // First clear any plotted paths.
                internalDisplay_.DisplayApplicationGraphics(null);

                if (!enable)
                    return;

                // Without a sensor, results or image there is nothing to size the cross from, so
                // the display stays cleared.
                if (internalDisplay_?.InSight?.Results?.Image == null)
                    return;

                // Set up paths
                float width = internalDisplay_.InSight.Results.Image.AcquiredWidth;
                float height = internalDisplay_.InSight.Results.Image.AcquiredHeight;
                PointF topleft = new PointF(0, 0);
                PointF center = new PointF(width / 2.0f, height / 2.0f);
                PointF botright = new PointF(width, height);

                // Width and height of the span; with topleft at the origin this equals (width,
                // height), so right and bottom land on the image edges.
                PointF whs = new PointF(botright.X - topleft.X, botright.Y - topleft.Y);
                PointF left = new PointF(topleft.X, center.Y);
                PointF right = new PointF(topleft.X + whs.X, center.Y);
                PointF top = new PointF(center.X, topleft.Y);
                PointF bottom = new PointF(center.X, topleft.Y + whs.Y);

                // Each CvsImageLocation is given the Y coordinate first and then X, for both ends
                // of each line.
                CvsGraphic[] graphics = {
                                            new CvsGraphicLine(CvsCellLocation.Invalid, new CvsImageLocation(left.Y,left.X),new CvsImageLocation(right.Y,right.X),"") { Color=Color.Red },
                                            new CvsGraphicLine(CvsCellLocation.Invalid, new CvsImageLocation(top.Y,top.X),new CvsImageLocation(bottom.Y, bottom.X),"") { Color=Color.Red }
                                           };
                internalDisplay_.DisplayApplicationGraphics(graphics);
            }
        }

        /// <summary>
        /// Collapsing the top panel hides the toolbar and gives its height to the lower panel
        /// holding the image.
        /// </summary>
        private void setToolBarVisibility(bool visible)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => setToolBarVisibility(visible)));
            }
            else
            {
                MainContainer.Panel1Collapsed = !visible;
            }
        }
        /// <summary>
        /// Collapsing the lower split panel hides the status bar and lets the image panel take its
        /// height.
        /// </summary>
        private void setStatusBarVisibility(bool visible)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => setStatusBarVisibility(visible)));
            }
            else
            {
                DisplayContainer.Panel2Collapsed = !visible;
            }
        }
        /// <summary>
        /// Recomputes every toolbar state from all the flags at once, so it can be called after any
        /// of them changes. Example: with Live checked, the load flag true and no editing, Load is
        /// disabled. While editing, Live itself is disabled too, and the Accept/Cancel panel shows
        /// only if UseAcceptCancelToolbarButtons is true.
        /// </summary>
        private void updateToolBarButtons()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => updateToolBarButtons()));
            }
            else
            {
                // Reads the checkbox rather than isLive_, so a toggle whose acquisition failed to
                // start still disables load and save.
                bool live = chkBoxLive.Checked;
                btnLoadImage.Enabled = !live && toolBarLoadImageEnabled_ && !isEditingGraphics_;
                btnSaveImage.Enabled = !live && toolBarSaveImageEnabled_ && !isEditingGraphics_;
                chkBoxLive.Enabled = toolBarLiveVideoEnabled_ && !isEditingGraphics_;
                toolbarPanelAcceptCancel.Visible = isEditingGraphics_ && useAcceptCancelButtons_;
            }
        }

        // Internal function:  needed internally to access the CvsInSightDisplay object itself.
        internal CvsInSightDisplay getInternalDisplay()
        {
            return internalDisplay_;
        }

        /// <summary>
        /// Uses BeginInvoke, unlike the other helpers, so a caller on another thread does not wait.
        /// Selected gives a single border and a light gray status bar; unselected removes the
        /// border and goes back to dim gray.
        /// </summary>
        internal void setSelectBorder(bool select)
        {
            if(this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(() => setSelectBorder(select)));
            }
            else
            {
                BorderStyle = select ? System.Windows.Forms.BorderStyle.FixedSingle : System.Windows.Forms.BorderStyle.None;
                lblDisplayStatusBar.BackColor = select ? Color.LightGray : Color.DimGray;
                DisplayContainer.Panel2.BackColor = select ? Color.LightGray : Color.DimGray;
            }
            
        }

        /// <summary>
        /// Read-only view of isLive_, which reflects the last successful start or stop rather than
        /// the checkbox.
        /// </summary>
        internal bool isLiveMode { get { return isLive_; } }
        #endregion


        #region Private/Protected Methods

        /// <summary>
        /// General override method to cleanup the AlignCameraDisplay.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the base class disposes child
            // controls, including the display, through the Controls collection.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            MainContainer = new System.Windows.Forms.SplitContainer();
            toolbarPanel = new System.Windows.Forms.Panel();
            btnLoadImage = new System.Windows.Forms.Button();
            btnZoomOut = new System.Windows.Forms.Button();
            btnZoomIn = new System.Windows.Forms.Button();
            chkBoxFOVCenterCross = new System.Windows.Forms.CheckBox();
            btnSaveImage = new System.Windows.Forms.Button();
            btnRotateCW = new System.Windows.Forms.Button();
            btnRotateCCW = new System.Windows.Forms.Button();
            btnZoomFit = new System.Windows.Forms.Button();
            chkBoxLive = new System.Windows.Forms.CheckBox();
            btnUnlocked = new System.Windows.Forms.Button();
            toolbarPanelAcceptCancel = new System.Windows.Forms.Panel();
            toolbarbuttonAccept = new System.Windows.Forms.Button();
            toolbarButtonCancel = new System.Windows.Forms.Button();
            DisplayContainer = new System.Windows.Forms.SplitContainer();
            lblDisplayStatusBar = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)MainContainer).BeginInit();
            MainContainer.Panel1.SuspendLayout();
            MainContainer.Panel2.SuspendLayout();
            MainContainer.SuspendLayout();
            toolbarPanel.SuspendLayout();
            toolbarPanelAcceptCancel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(DisplayContainer)).BeginInit();
            DisplayContainer.Panel2.SuspendLayout();
            DisplayContainer.SuspendLayout();
            SuspendLayout();
            // 
            // MainContainer
            // 
            MainContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            MainContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            MainContainer.IsSplitterFixed = true;
            MainContainer.Location = new System.Drawing.Point(0, 0);
            MainContainer.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            MainContainer.Name = "MainContainer";
            MainContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // MainContainer.Panel1
            // 
            MainContainer.Panel1.BackColor = System.Drawing.Color.LightGray;
            MainContainer.Panel1.Controls.Add(toolbarPanel);
            MainContainer.Panel1.Controls.Add(toolbarPanelAcceptCancel);
            // 
            // MainContainer.Panel2
            // 
            MainContainer.Panel2.Controls.Add(DisplayContainer);
            MainContainer.Size = new System.Drawing.Size(1269, 1112);
            MainContainer.SplitterDistance = 44;
            MainContainer.SplitterWidth = 6;
            MainContainer.TabIndex = 0;
            // 
            // toolbarPanel
            // 
            toolbarPanel.BackColor = System.Drawing.Color.LightGray;
            toolbarPanel.Controls.Add(btnLoadImage);
            toolbarPanel.Controls.Add(btnZoomOut);
            toolbarPanel.Controls.Add(btnZoomIn);
            toolbarPanel.Controls.Add(chkBoxFOVCenterCross);
            toolbarPanel.Controls.Add(btnSaveImage);
            toolbarPanel.Controls.Add(btnRotateCW);
            toolbarPanel.Controls.Add(btnRotateCCW);
            toolbarPanel.Controls.Add(btnZoomFit);
            toolbarPanel.Controls.Add(chkBoxLive);
            toolbarPanel.Controls.Add(btnUnlocked);
            toolbarPanel.Dock = System.Windows.Forms.DockStyle.Left;
            toolbarPanel.Location = new System.Drawing.Point(0, 0);
            toolbarPanel.Margin = new System.Windows.Forms.Padding(0);
            toolbarPanel.Name = "toolbarPanel";
            toolbarPanel.Size = new System.Drawing.Size(606, 44);
            toolbarPanel.TabIndex = 5;
            // 
            // btnLoadImage
            // 
            btnLoadImage.BackColor = System.Drawing.Color.LightGray;
            btnLoadImage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnLoadImage.ForeColor = System.Drawing.Color.LightGray;
            btnLoadImage.Image = Resources.appbar_folder_open_64x64;
            btnLoadImage.Location = new System.Drawing.Point(198, 3);
            btnLoadImage.Margin = new System.Windows.Forms.Padding(6);
            btnLoadImage.Name = "btnLoadImage";
            btnLoadImage.Size = new System.Drawing.Size(58, 60);
            btnLoadImage.TabIndex = 19;
            btnLoadImage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnLoadImage.UseVisualStyleBackColor = false;
            btnLoadImage.Click += new EventHandler(BtnLoadImage_Click);
            // 
            // btnZoomOut
            // 
            btnZoomOut.BackColor = System.Drawing.Color.LightGray;
            btnZoomOut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnZoomOut.ForeColor = System.Drawing.Color.LightGray;
            btnZoomOut.Image = Resources.appbar_magnify_minus_64x64;
            btnZoomOut.Location = new System.Drawing.Point(132, 3);
            btnZoomOut.Margin = new System.Windows.Forms.Padding(6);
            btnZoomOut.Name = "btnZoomOut";
            btnZoomOut.Size = new System.Drawing.Size(58, 60);
            btnZoomOut.TabIndex = 18;
            btnZoomOut.UseVisualStyleBackColor = false;
            btnZoomOut.Click += new EventHandler(btnZoomOut_Click);
            // 
            // btnZoomIn
            // 
            btnZoomIn.BackColor = System.Drawing.Color.LightGray;
            btnZoomIn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnZoomIn.ForeColor = System.Drawing.Color.LightGray;
            btnZoomIn.Image = Resources.appbar_magnify_add_64x64;
            btnZoomIn.Location = new System.Drawing.Point(66, 3);
            btnZoomIn.Margin = new System.Windows.Forms.Padding(6);
            btnZoomIn.Name = "btnZoomIn";
            btnZoomIn.Size = new System.Drawing.Size(58, 60);
            btnZoomIn.TabIndex = 17;
            btnZoomIn.UseVisualStyleBackColor = false;
            btnZoomIn.Click += new EventHandler(btnZoomIn_Click);
            // 
            // chkBoxFOVCenterCross
            // 
            chkBoxFOVCenterCross.Appearance = System.Windows.Forms.Appearance.Button;
            chkBoxFOVCenterCross.BackColor = System.Drawing.Color.LightGray;
            chkBoxFOVCenterCross.FlatAppearance.CheckedBackColor = System.Drawing.Color.DimGray;
            chkBoxFOVCenterCross.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            chkBoxFOVCenterCross.ForeColor = System.Drawing.Color.LightGray;
            chkBoxFOVCenterCross.Image = Resources.appbar_border_inner_64x64;
            chkBoxFOVCenterCross.Location = new System.Drawing.Point(528, 3);
            chkBoxFOVCenterCross.Margin = new System.Windows.Forms.Padding(6);
            chkBoxFOVCenterCross.Name = "chkBoxFOVCenterCross";
            chkBoxFOVCenterCross.Size = new System.Drawing.Size(58, 60);
            chkBoxFOVCenterCross.TabIndex = 16;
            chkBoxFOVCenterCross.UseVisualStyleBackColor = false;
            chkBoxFOVCenterCross.CheckedChanged += new EventHandler(chkBoxFOVCenterCross_CheckedChanged);
            // 
            // btnSaveImage
            // 
            btnSaveImage.BackColor = System.Drawing.Color.LightGray;
            btnSaveImage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnSaveImage.ForeColor = System.Drawing.Color.LightGray;
            btnSaveImage.Image = Resources.appbar_save_64x64;
            btnSaveImage.Location = new System.Drawing.Point(264, 3);
            btnSaveImage.Margin = new System.Windows.Forms.Padding(6);
            btnSaveImage.Name = "btnSaveImage";
            btnSaveImage.Size = new System.Drawing.Size(58, 60);
            btnSaveImage.TabIndex = 6;
            btnSaveImage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnSaveImage.UseVisualStyleBackColor = false;
            btnSaveImage.Click += new EventHandler(btnSaveImage_Click);
            // 
            // btnRotateCW
            // 
            btnRotateCW.BackColor = System.Drawing.Color.LightGray;
            btnRotateCW.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnRotateCW.ForeColor = System.Drawing.Color.LightGray;
            btnRotateCW.Image = Resources.appbar_transform_rotate_right_64x64;
            btnRotateCW.Location = new System.Drawing.Point(396, 3);
            btnRotateCW.Margin = new System.Windows.Forms.Padding(6);
            btnRotateCW.Name = "btnRotateCW";
            btnRotateCW.Size = new System.Drawing.Size(58, 60);
            btnRotateCW.TabIndex = 6;
            btnRotateCW.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnRotateCW.UseVisualStyleBackColor = false;
            btnRotateCW.Click += new EventHandler(btnRotateCW_Click);
            // 
            // btnRotateCCW
            // 
            btnRotateCCW.BackColor = System.Drawing.Color.LightGray;
            btnRotateCCW.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnRotateCCW.ForeColor = System.Drawing.Color.LightGray;
            btnRotateCCW.Image = Resources.appbar_transform_rotate_left_64x64;
            btnRotateCCW.Location = new System.Drawing.Point(330, 3);
            btnRotateCCW.Margin = new System.Windows.Forms.Padding(6);
            btnRotateCCW.Name = "btnRotateCCW";
            btnRotateCCW.Size = new System.Drawing.Size(58, 60);
            btnRotateCCW.TabIndex = 6;
            btnRotateCCW.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnRotateCCW.UseVisualStyleBackColor = false;
            btnRotateCCW.Click += new EventHandler(btnRotateCCW_Click);
            // 
            // btnZoomFit
            // 
            btnZoomFit.BackColor = System.Drawing.Color.LightGray;
            btnZoomFit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnZoomFit.ForeColor = System.Drawing.Color.LightGray;
            btnZoomFit.Image = Resources.appbar_magnify_64x64;
            btnZoomFit.Location = new System.Drawing.Point(0, 3);
            btnZoomFit.Margin = new System.Windows.Forms.Padding(6);
            btnZoomFit.Name = "btnZoomFit";
            btnZoomFit.Size = new System.Drawing.Size(58, 60);
            btnZoomFit.TabIndex = 5;
            btnZoomFit.UseVisualStyleBackColor = false;
            btnZoomFit.Click += new EventHandler(btnZoomFit_Click);
            // 
            // chkBoxLive
            // 
            chkBoxLive.Appearance = System.Windows.Forms.Appearance.Button;
            chkBoxLive.BackColor = System.Drawing.Color.LightGray;
            chkBoxLive.FlatAppearance.CheckedBackColor = System.Drawing.Color.DimGray;
            chkBoxLive.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            chkBoxLive.ForeColor = System.Drawing.Color.LightGray;
            chkBoxLive.Image = Resources.appbar_video_basic_64x64;
            chkBoxLive.Location = new System.Drawing.Point(462, 3);
            chkBoxLive.Margin = new System.Windows.Forms.Padding(6);
            chkBoxLive.Name = "chkBoxLive";
            chkBoxLive.Size = new System.Drawing.Size(58, 60);
            chkBoxLive.TabIndex = 1;
            chkBoxLive.UseVisualStyleBackColor = false;
            chkBoxLive.CheckedChanged += new EventHandler(chkBoxLive_CheckedChanged);
            // 
            // btnUnlocked
            // 
            btnUnlocked.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            btnUnlocked.BackColor = System.Drawing.Color.LightGray;
            btnUnlocked.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnUnlocked.ForeColor = System.Drawing.Color.LightGray;
            btnUnlocked.Location = new System.Drawing.Point(459, 3);
            btnUnlocked.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            btnUnlocked.Name = "btnUnlocked";
            btnUnlocked.Size = new System.Drawing.Size(74, 60);
            btnUnlocked.TabIndex = 3;
            btnUnlocked.UseVisualStyleBackColor = false;
            btnUnlocked.Visible = false;
            // 
            // toolbarPanelAcceptCancel
            // 
            toolbarPanelAcceptCancel.BackColor = System.Drawing.Color.LightGray;
            toolbarPanelAcceptCancel.Controls.Add(toolbarbuttonAccept);
            toolbarPanelAcceptCancel.Controls.Add(toolbarButtonCancel);
            toolbarPanelAcceptCancel.Dock = System.Windows.Forms.DockStyle.Right;
            toolbarPanelAcceptCancel.Location = new System.Drawing.Point(1146, 0);
            toolbarPanelAcceptCancel.Margin = new System.Windows.Forms.Padding(0);
            toolbarPanelAcceptCancel.Name = "toolbarPanelAcceptCancel";
            toolbarPanelAcceptCancel.Size = new System.Drawing.Size(123, 44);
            toolbarPanelAcceptCancel.TabIndex = 22;
            toolbarPanelAcceptCancel.Visible = false;
            // 
            // toolbarbuttonAccept
            // 
            toolbarbuttonAccept.BackColor = System.Drawing.Color.LightGray;
            toolbarbuttonAccept.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            toolbarbuttonAccept.ForeColor = System.Drawing.Color.LightGray;
            toolbarbuttonAccept.Image = Resources.appbar_check_64x64;
            toolbarbuttonAccept.Location = new System.Drawing.Point(64, 3);
            toolbarbuttonAccept.Margin = new System.Windows.Forms.Padding(6);
            toolbarbuttonAccept.Name = "toolbarbuttonAccept";
            toolbarbuttonAccept.Size = new System.Drawing.Size(58, 60);
            toolbarbuttonAccept.TabIndex = 17;
            toolbarbuttonAccept.UseVisualStyleBackColor = false;
            // 
            // toolbarButtonCancel
            // 
            toolbarButtonCancel.BackColor = System.Drawing.Color.LightGray;
            toolbarButtonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            toolbarButtonCancel.ForeColor = System.Drawing.Color.LightGray;
            toolbarButtonCancel.Image = Resources.appbar_close_64x64;
            toolbarButtonCancel.Location = new System.Drawing.Point(0, 3);
            toolbarButtonCancel.Margin = new System.Windows.Forms.Padding(6);
            toolbarButtonCancel.Name = "toolbarButtonCancel";
            toolbarButtonCancel.Size = new System.Drawing.Size(58, 60);
            toolbarButtonCancel.TabIndex = 5;
            toolbarButtonCancel.UseVisualStyleBackColor = false;
            // 
            // DisplayContainer
            // 
            DisplayContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            DisplayContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            DisplayContainer.IsSplitterFixed = true;
            DisplayContainer.Location = new System.Drawing.Point(0, 0);
            DisplayContainer.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            DisplayContainer.Name = "DisplayContainer";
            DisplayContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // DisplayContainer.Panel1
            // 
            DisplayContainer.Panel1.BackColor = System.Drawing.Color.DarkBlue;
            // 
            // DisplayContainer.Panel2
            // 
            DisplayContainer.Panel2.BackColor = System.Drawing.Color.DimGray;
            DisplayContainer.Panel2.Controls.Add(lblDisplayStatusBar);
            DisplayContainer.Size = new System.Drawing.Size(1269, 1062);
            DisplayContainer.SplitterDistance = 1027;
            DisplayContainer.SplitterWidth = 6;
            DisplayContainer.TabIndex = 1;
            // 
            // lblDisplayStatusBar
            // 
            lblDisplayStatusBar.BackColor = System.Drawing.Color.DarkGray;
            lblDisplayStatusBar.Dock = System.Windows.Forms.DockStyle.Fill;
            lblDisplayStatusBar.Location = new System.Drawing.Point(0, 0);
            lblDisplayStatusBar.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblDisplayStatusBar.Name = "lblDisplayStatusBar";
            lblDisplayStatusBar.Size = new System.Drawing.Size(1269, 29);
            lblDisplayStatusBar.TabIndex = 0;
            lblDisplayStatusBar.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // AlignCameraDisplay
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(MainContainer);
            DoubleBuffered = true;
            Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            Name = "AlignCameraDisplay";
            Size = new System.Drawing.Size(1269, 1112);
            MainContainer.Panel1.ResumeLayout(false);
            MainContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)MainContainer).EndInit();
            MainContainer.ResumeLayout(false);
            toolbarPanel.ResumeLayout(false);
            toolbarPanelAcceptCancel.ResumeLayout(false);
            DisplayContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(DisplayContainer)).EndInit();
            DisplayContainer.ResumeLayout(false);
            ResumeLayout(false);

        }
        #endregion
    }
}
