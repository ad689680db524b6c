/*
 * Per-camera contract: network info plus an ID, the attached display, and factories for feature
 * and exposure-setting objects.
 */
using Cognex.AlignmentSDK.Enumerations;

namespace Cognex.AlignmentSDK.Interfaces
{
    public interface IAlignCamera : ICameraNetworkInfo
    {
        int CameraID { get; }
        IAlignCameraDisplay ConnectedDisplay { get; }

        IAlignCameraFeature GetFeature(int featureID);
        IAlignCameraExposureSetting GetExposureSetting(ExposureSettingTypes type, int exposureSettingID);
    }
}
