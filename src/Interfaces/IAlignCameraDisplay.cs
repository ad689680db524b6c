/*
 * Contract for a control that shows one camera. It covers toolbar, status-bar, graphics and
 * crosshair switches, zoom and rotation, image load and save, live video, and tying another
 * object's event to accepting or cancelling a region edit.
 */
using System;

namespace Cognex.AlignmentSDK.Interfaces
{
    public interface IAlignCameraDisplay
    {
        event EventHandler Click;

        bool FOVCenterCrossEnabled { get; set; }
        bool UseAcceptCancelToolbarButtons { get; set; }
        IAlignCamera ConnectedAlignCamera { get; }
        bool ToolBarVisibility { get; set; }
        bool StatusBarVisibility { get; set; }
        bool ToolBarLoadImageEnabled { get; set; }
        bool ToolBarSaveImageEnabled { get; set; }
        bool ToolBarLiveVideoEnabled { get; set; }
        bool ShowGraphics { get; set; }

        /// <summary>
        /// The target's property and event are named by strings, so renaming them on the target is
        /// not caught at compile time. Each Bind has an UnBind that takes the same arguments.
        /// </summary>
        void BindRegionAcceptChanges(object acceptObject, string acceptProperty, string acceptEvent);
        void UnBindRegionAcceptChanges(object acceptObject, string acceptProperty, string acceptEvent);
        void BindRegionCancelChanges(object cancelObject, string cancelProperty, string cancelEvent);
        void UnBindRegionCancelChanges(object cancelObject, string cancelProperty, string cancelEvent);
        /// <summary>
        /// AlignCamera calls StopLiveAcquisition and DisconnectAlignCamera when a reboot starts,
        /// and SetAlignCamera with itself when the reboot completes.
        /// </summary>
        void SetAlignCamera(IAlignCamera alignCamera);
        void DisconnectAlignCamera();
        void ZoomFit();
        void Zoom(double zoomFactor);
        void ZoomIn();
        void ZoomOut();
        void RotateImageCCW();
        void RotateImageCW();
        bool LoadImage();
        bool SaveImage();
        void StartLiveAcquisition();
        void StopLiveAcquisition();
    }
}
