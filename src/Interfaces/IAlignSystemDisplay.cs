/*
 * Contract for a control that shows every camera of one align system. GetSubDisplay and
 * GetSubDisplays hand out the per-camera IAlignCameraDisplay controls. The zoom, rotation, image,
 * live-video and region-binding members share their names and signatures with IAlignCameraDisplay.
 * Status bar, graphics and crosshair are set through methods here rather than properties.
 */
using System.Collections.Generic;

namespace Cognex.AlignmentSDK.Interfaces
{
    public interface IAlignSystemDisplay
    {
        IAlignSystem ConnectedAlignSystem { get; }
        bool ToolBarVisibility { get; set; }
        bool UseAcceptCancelToolbarButtons { get; set; }
        bool ToolBarLoadImageEnabled { get; set; }
        bool ToolBarSaveImageEnabled { get; set; }
        bool ToolBarLiveVideoEnabled { get; set; }

        /// <summary>
        /// Property and event are named by strings, so a rename on the target is not caught at
        /// compile time.
        /// </summary>
        void BindRegionAcceptChanges(object acceptObject, string acceptProperty, string acceptEvent);
        void UnBindRegionAcceptChanges(object acceptObject, string acceptProperty, string acceptEvent);
        void BindRegionCancelChanges(object cancelObject, string cancelProperty, string cancelEvent);
        void UnBindRegionCancelChanges(object cancelObject, string cancelProperty, string cancelEvent);
        void SetAlignSystem(IAlignSystem alignSystem);
        void DisconnectAlignSystem();
        /// <summary>
        /// This takes the camera and returns the display showing it. GetSubDisplays returns all of
        /// them as a read-only list.
        /// </summary>
        IAlignCameraDisplay GetSubDisplay(IAlignCamera camera);
        IReadOnlyList<IAlignCameraDisplay> GetSubDisplays();
        void RotateImageCCW();
        void RotateImageCW();
        bool LoadImage();
        bool SaveImage();
        void StartLiveAcquisition();
        void StopLiveAcquisition();
        void Zoom(double zoomFactor);
        void ZoomFit();
        void ZoomIn();
        void ZoomOut();
        void SetStatusBarVisibility(bool visible);
        void SetShowGraphics(bool value);
        void SetFOVCenterCrossEnabled(bool value);
    }
}
