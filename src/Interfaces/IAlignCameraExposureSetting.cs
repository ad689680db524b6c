/*
 * Read-only exposure values for one setting of one camera. AlignCamera.GetExposureSetting fills
 * them once, at call time.
 */
using Cognex.AlignmentSDK.Enumerations;

namespace Cognex.AlignmentSDK.Interfaces
{
    public interface IAlignCameraExposureSetting
    {
        ExposureSettingTypes ExposureType { get; }
        int ExposureSettingID { get; }
        float ExposureTime { get; }
        bool LightEnable { get; }
        float LightIntensity { get; }
        int CameraID { get; }
    }
}
