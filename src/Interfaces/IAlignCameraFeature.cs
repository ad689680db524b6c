/*
 * One feature of one camera: its type, its pattern setting and two edge settings, training,
 * acquire-and-run, and the last result. Setters and actions return bool, and EditRegionCompleted
 * reports finished region edits.
 */
using System;
using Cognex.AlignmentSDK.Enumerations;

namespace Cognex.AlignmentSDK.Interfaces
{
    public interface IAlignCameraFeature
    {
        event EventHandler<IEditRegionCompletedInfo> EditRegionCompleted;

        int ExposureSettingID { get; }
        int FeatureID { get; }
        int CameraID { get; }

        FeatureTypes GetFeatureType();
        bool SetFeatureType(FeatureTypes newFeatureType);
        IAlignCameraFeaturePatternSetting GetPatternSetting();
        IAlignCameraFeatureEdgeSetting GetEdge0Setting();
        IAlignCameraFeatureEdgeSetting GetEdge1Setting();
        bool Train();
        bool AcquireAndRun();
        IAlignCameraFeatureResult GetResult();
    }
}
