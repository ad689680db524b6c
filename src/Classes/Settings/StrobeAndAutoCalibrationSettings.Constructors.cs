/*
 * Builds strobe and auto-calibration settings from one camera, connecting it if needed.
 * GetImpl(false, true) yields null instead of throwing when the camera stays unreachable, and the
 * camera's ID is stored after chaining.
 */
using Cognex.AlignSensorClasses;

namespace Cognex.AlignmentSDK.Classes.Settings
{
    public partial class StrobeSettings
    {
        internal StrobeSettings(AlignCamera camera) : this(camera.GetImpl(false, true))
        {
            cameraID_ = camera.CameraID;
        }
    }

    public partial class AutoCalibrationSettings
    {
        /// <summary>
        /// The cast throws InvalidCastException when the camera object is not a ClassInSight.
        /// </summary>
        internal AutoCalibrationSettings(AlignCamera camera) : this((ClassInSight)camera.GetImpl(false, true))
        {
            cameraID_ = camera.CameraID;
        }

        internal AutoCalibrationSettings(ClassInSight internalCamera) : this(new JAutoCalibration(internalCamera.AutoCalibrationSetting))
        {
        }
    }
}
