using System.Collections.Generic;

using Cognex.AlignSensorClasses;
using Cognex.AlignmentSDK.Enumerations;
using Cognex.AlignmentSDK.Interfaces;
using Cognex.AlignmentSDK.Interfaces.Settings;
using System;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Linq;
namespace Cognex.AlignmentSDK.Classes.Settings
{
    /// <summary>
    /// Mount settings for Robotic use
    /// </summary>
    public class RobotMountedSettingsCollection : List<RobotMountedSettings>, IAlignSystemSettings, IAlignCameraSettings
    {
        private int version_;

        /// <summary>
        /// Internal Constructor, you cannot create the robot mounted settings
        /// </summary>
        /// <param name="cameras">a list of alignment cameras</param>
        internal RobotMountedSettingsCollection(List<IAlignCamera> cameras)
        {
            // The version is set before the null check, so a collection built from null cameras is
            // empty but still reports version 1.
            version_ = 1;

            // A null camera list gives an empty collection rather than an exception.
            if (cameras == null)
            {
                return;
            }

            foreach (IAlignCamera c in cameras)
            {
                Add(new RobotMountedSettings(c));
            }
        }

        /// <summary>
        /// Get a list of camera IDs
        /// </summary>
        /// <returns>A list of Camera IDs</returns>
        public List<int> GetCameraIDs()
        {
            // The IDs come back in list order and repeat if entries repeat. An empty collection
            // gives an empty list.
            return this.Select(cam => cam.CameraID).ToList();
        }

        /// <summary>
        /// Gets the robotMountedSettings based on camera
        /// </summary>
        /// <param name="cameraID">the ID of the camera</param>
        public RobotMountedSettings GetStrobeSettingsForCameraID(int cameraID)
        {
            // FindIndex returns the first match only, so if two entries share an ID, the later
            // ones can never be read or replaced through this method.
            int index = FindIndex(cam => cam.CameraID == cameraID);
            if (index == -1)
            {
                // A missing ID throws instead of returning null, so callers get an error rather
                // than a null result. On an empty collection this always throws.
                throw new ArgumentOutOfRangeException("cameraID");
            }

            return this[index];
        }

        /// <summary>
        /// Sets the RobotMounted settings for the given camera id, this allows for you to make
        /// sure your calibration has the correct settings
        /// </summary>
        /// <param name="robotMountedSettings">The robotMounted settings</param>
        /// <param name="cameraID">The camera id for the robotmounted settings</param>
        public void SetStrobeSettingsForCameraID(RobotMountedSettings robotMountedSettings, int cameraID)
        {
            // FindIndex returns the first match only, so if two entries share an ID, the later
            // ones can never be replaced through this method.
            int index = FindIndex(cam => cam.CameraID == cameraID);
            if (index == -1)
            {
                throw new ArgumentOutOfRangeException("cameraID");
            }

            // The stored entry's own camera ID is kept and the ID inside the passed settings is
            // ignored, so a replacement can never move an entry to another camera or create a
            // second entry with the same ID.
            int originalCameraID = this[index].CameraID;
            // A new RobotMountedSettings is built from the argument instead of storing the
            // caller's object in the list.
            this[index] = new RobotMountedSettings(robotMountedSettings, originalCameraID);
        }

        public int Version
        {
            get { return version_; }
        }
    }

    /// <summary>
    /// Contains camera strobe settings
    /// </summary>
    public class StrobeSettingsCollection : List<StrobeSettings>, IAlignSystemSettings, IAlignCameraSettings
    {
        private int version_;

        /// <summary>
        /// Constructor, you cannot create strobesettings
        /// </summary>
        /// <param name="cameras">a list of alignment cameras</param>
        internal StrobeSettingsCollection(List<IAlignCamera> cameras)
        {
            // The version is set before the null check, so a collection built from null cameras is
            // empty but still reports version 1.
            version_ = 1;

            if (cameras == null)
            {
                return;
            }

            foreach (IAlignCamera c in cameras)
            {
                Add(new StrobeSettings(c));
            }
        }

        /// <summary>
        /// Get a list of camera IDs
        /// </summary>
        /// <returns>A list of Camera IDs</returns>
        public List<int> GetCameraIDs()
        {
            return this.Select(cam => cam.CameraID).ToList();
        }

        /// <summary>
        /// Gets the strobe settings based on camera
        /// </summary>
        /// <param name="cameraID">the ID of the camera</param>
        public StrobeSettings GetStrobeSettingsForCameraID(int cameraID)
        {
            int index = FindIndex(cam => cam.CameraID == cameraID);
            if (index == -1)
            {
                throw new ArgumentOutOfRangeException("cameraID");
            }

            return this[index];
        }

        /// <summary>
        /// Sets the strobe settings for the given camera id, this allows for you to make
        /// sure your calibration has the correct settings
        /// </summary>
        /// <param name="strobeSettings">The strobe settings</param>
        /// <param name="cameraID">The camera id for the strobesettings</param>
        public void SetStrobeSettingsForCameraID(StrobeSettings strobeSettings, int cameraID)
        {
            int index = FindIndex(cam => cam.CameraID == cameraID);
            if (index == -1)
            {
                throw new ArgumentOutOfRangeException("cameraID");
            }

            // The stored entry's own camera ID is kept and the ID inside the passed settings is
            // ignored, so a replacement can never move an entry to another camera or create a
            // second entry with the same ID.
            int originalCameraID = this[index].CameraID;
            // The copy constructor reads other.strobeSettings_, so a null strobeSettings throws a
            // NullReferenceException here, after the ID lookup has already succeeded.
            this[index] = new StrobeSettings(strobeSettings, originalCameraID);
        }

        public int Version
        {
            get { return version_; }
        }
    }

    /// <summary>
    /// Settings to control the strobes used to acquire camera images
    /// </summary>
    public partial class StrobeSettings : IAlignSystemSettings, IAlignCameraSettings
    {
        private Cognex.AlignSensorClasses.StrobeSettings strobeSettings_;
        private int cameraID_;
        private int version_;

        /// <summary>
        /// Creates the default settings
        /// </summary>
        public static StrobeSettings DefaultSettings()
        {
            return new StrobeSettings();
        }

        /// <summary>
        /// Private constructor only used internally to create a default object
        /// </summary>
        private StrobeSettings()
        {
            // A CameraID of -1 means no camera is assigned. Only the copy constructor sets a real
            // ID.
            cameraID_ = -1;
            version_ = 1;
            // These are the same arguments used for a null camera at 229, so the default object
            // and a camera-less object start out alike.
            strobeSettings_ = new Cognex.AlignSensorClasses.StrobeSettings(false, Cognex.AlignSensorClasses.StrobeSettings.StrobeEdgeMode.RisingEdge, true);

            cameraID_ = -1;
            version_ = 1;
        }

        /// <summary>
        /// Internal constructor for creating a copy of the StrobeSettings with the setable value of CameraID
        /// </summary>
        internal StrobeSettings(StrobeSettings other, int cameraID)
        {
            cameraID_ = -1;
            version_ = 1;
            strobeSettings_ =
                new Cognex.AlignSensorClasses.StrobeSettings(other.strobeSettings_);

            // The ID is taken from the argument, not from other, which lets the collection
            // re-stamp a replacement with the slot's ID.
            cameraID_ = cameraID;
            // The version is carried over from the source rather than reset to 1.
            version_ = other.version_;
        }

        /// <summary>
        /// Internal constructor, you cannot create strobe settings
        /// </summary>
        /// <param name="camera">a alignment camera</param>
        internal StrobeSettings(IAlignCamera camera)
            : this((AlignCamera) camera)
        {
        }

        /// <summary>
        /// Internal constructor, you cannot create strobe settings
        /// </summary>
        /// <param name="internalCamera">a sensor camera</param>
        internal StrobeSettings(Cognex.AlignSensorClasses.Interfaces.IInSight internalCamera)
        {
            // CameraID stays -1 here whether or not a camera is given. Building from a camera does
            // not assign its ID.
            cameraID_ = -1;
            version_ = 1;

            // A null camera falls back to the default strobe arguments instead of throwing.
            if (internalCamera == null)
            {
                strobeSettings_ =
                    new Cognex.AlignSensorClasses.StrobeSettings(false, Cognex.AlignSensorClasses.StrobeSettings.StrobeEdgeMode.RisingEdge, true);
            }
            else
            {
                strobeSettings_ =
                    new Cognex.AlignSensorClasses.StrobeSettings(internalCamera);
            }

            version_ = 1;
        }

        /// <summary>
        /// Whether the strobe is enabled or not
        /// </summary>
        public bool Enabled
        {
            get { return strobeSettings_.Enabled; }
            set
            {
                strobeSettings_.Enabled = value;
            }
        }

        /// <summary>
        /// Tells you whether strobing hardware is supported on this camera or not
        /// </summary>
        public bool Supported
        {
            get { return strobeSettings_.Supported; }
        }

        /// <summary>
        /// AlignSDK enumerator counterpart to
        /// Cognex.AlignSensorClasses.StrobeSettings.StrobeEdgeMode.
        /// Determines whether strobing fires on rising or falling edge of video signal
        /// </summary>
        public Cognex.AlignmentSDK.Enumerations.StrobeEdgeMode EdgeMode
        {
            get { return strobeSettings_.EdgeMode.As<Cognex.AlignmentSDK.Enumerations.StrobeEdgeMode>(); }
            set
            {
                strobeSettings_.EdgeMode = value.As<Cognex.AlignSensorClasses.StrobeSettings.StrobeEdgeMode>();
            }
        }

        public int CameraID
        {
            get { return cameraID_; }
        }

        public int Version
        {
            get { return version_; }
        }
    }

    /// <summary>
    /// Settings to control the auto calibration process
    /// </summary>
    public partial class AutoCalibrationSettings : IAlignSystemSettings, IAlignCameraSettings
    {
        private Cognex.AlignSensorClasses.JAutoCalibration autoCalibrationInternal_;
        private int cameraID_;
        private int version_;

        /// <summary>
        /// Creates the default settings
        /// </summary>
        public static AutoCalibrationSettings DefaultSettings()
        {
            // The defaults are whatever a freshly constructed JAutoCalibration holds. CameraID
            // stays -1.
            return new AutoCalibrationSettings(new Cognex.AlignSensorClasses.JAutoCalibration());
        }

        /// <summary>
        /// Internal constructor, you cannot create autocalibration settings
        /// </summary>
        /// <param name="camera">a alignment camera</param>
        internal AutoCalibrationSettings(IAlignCamera camera)
            : this((AlignCamera) camera)
        {
        }

        /// <summary>
        /// Internal constructor, you cannot create autocalibration settings
        /// </summary>
        /// <param name="autoCalibration">A reference to a 5700 type auto calibration settings object.</param>
        internal AutoCalibrationSettings(Cognex.AlignSensorClasses.JAutoCalibration autoCalibration)
        {
            cameraID_ = -1;
            version_ = 1;

            // Unlike the copy constructor, no new JAutoCalibration is built here, so the passed
            // object is what the property setters act on.
            autoCalibrationInternal_ = autoCalibration;

            version_ = 1;
        }

        /// <summary>
        /// Internal constructor for creating a copy of the autocalibration settings with the setable value of CameraID
        /// </summary>
        internal AutoCalibrationSettings(AutoCalibrationSettings other, int cameraID)
        {
            cameraID_ = -1;
            version_ = 1;
            // A new JAutoCalibration is built from the source's internal object. A null other
            // throws a NullReferenceException on this line.
            autoCalibrationInternal_ =
                new Cognex.AlignSensorClasses.JAutoCalibration(other.autoCalibrationInternal_);

            cameraID_ = cameraID;
            // The version is carried over from the source rather than reset to 1.
            version_ = other.version_;
        }

        /// <summary>
        /// Internal constructor, you cannot create autocalibration settings
        /// </summary>
        /// <param name="internalCamera">a sensor camera</param>
        internal AutoCalibrationSettings(Cognex.AlignSensorClasses.Interfaces.IInSight internalCamera)
            : this((Cognex.AlignSensorClasses.ClassInSight) internalCamera)
        {
        }

        /// <summary>
        /// Number of steps in X-direction
        /// </summary>
        public int NumStepsX
        {
            get { return autoCalibrationInternal_.NumStepsX; }
            set
            {
                autoCalibrationInternal_.NumStepsX = value;
            }
        }

        /// <summary>
        /// Number of steps in Y-direction
        /// </summary>
        public int NumStepsY
        {
            get { return autoCalibrationInternal_.NumStepsY; }
            set
            {
                autoCalibrationInternal_.NumStepsY = value;
            }
        }

        /// <summary>
        /// Calibration target movement in X anbd Y direction will be defined by the part size
        /// </summary>
        public bool AutoStepSize
        {
            get { return autoCalibrationInternal_.AutoStepSize; }
            set
            {
                autoCalibrationInternal_.AutoStepSize = value;
            }
        }

        /// <summary>
        /// Minimum in X direction of the area occupied by calibration target. (true for AutoStepSize)
        /// </summary>
        public double MovingRangeMinX
        {
            get { return autoCalibrationInternal_.MovingRangeMinX; }
            set
            {
                // Nothing here checks a value against its paired maximum or minimum. Each value
                // goes straight to the internal object, and the same holds for the other ranges
                // and the angles.
                autoCalibrationInternal_.MovingRangeMinX = value;
            }
        }

        /// <summary>
        /// Maximum in X direction of the area occupied by calibration target. (true for AutoStepSize)
        /// </summary>
        public double MovingRangeMaxX
        {
            get { return autoCalibrationInternal_.MovingRangeMaxX; }
            set
            {
                autoCalibrationInternal_.MovingRangeMaxX = value;
            }
        }

        /// <summary>
        /// Minimum in Y direction of the area occupied by calibration target. (true for AutoStepSize)
        /// </summary>
        public double MovingRangeMinY
        {
            get { return autoCalibrationInternal_.MovingRangeMinY; }
            set
            {
                autoCalibrationInternal_.MovingRangeMinY = value;
            }
        }

        /// <summary>
        /// Maximum in Y direction of the area occupied by calibration target. (true for AutoStepSize)
        /// </summary>
        public double MovingRangeMaxY
        {
            get { return autoCalibrationInternal_.MovingRangeMaxY; }
            set
            {
                autoCalibrationInternal_.MovingRangeMaxY = value;
            }
        }

        /// <summary>
        /// Determines the number of steps in the rotation
        /// </summary>
        public int NumStepsRotation
        {
            get { return autoCalibrationInternal_.NumStepsRotation; }
            set
            {
                autoCalibrationInternal_.NumStepsRotation = value;
            }
        }

        /// <summary>
        /// Minimum angle for the rotation movement
        /// </summary>
        public double AngleMin
        {
            get { return autoCalibrationInternal_.AngleMin; }
            set
            {
                autoCalibrationInternal_.AngleMin = value;
            }
        }

        /// <summary>
        /// Maximum angle for the rotation movement
        /// </summary>
        public double AngleMax
        {
            get { return autoCalibrationInternal_.AngleMax; }
            set
            {
                autoCalibrationInternal_.AngleMax = value;
            }
        }

        /// <summary>
        /// Cantilever compensation. This should only be used when cantilever cameras are used on a robot with 4 degrees of freedom
        /// </summary>
        public bool CantileverCompensation
        {
            get { return autoCalibrationInternal_.CantileverCompensation; }
            set
            {
                autoCalibrationInternal_.CantileverCompensation = value;
            }
        }

        public int CameraID
        {
            get { return cameraID_; }
        }

        public int Version
        {
            get { return version_; }
        }

        /// <summary>
        /// Returns the underlying internal object.
        /// Do not use outside of AlignController.
        /// </summary>
        /// <returns>The underlying 5700 style camera object</returns>
        internal Cognex.AlignSensorClasses.JAutoCalibration GetImpl()
        {
            // This returns the held field itself, not a new object.
            return autoCalibrationInternal_;
        }
    }

    /// <summary>
    /// Settings for the Network
    /// </summary>
    public class NetworkSettings : IAlignSystemSettings
    {
        private string gateway_;
        private int version_;

        /// <summary>
        /// Creates the default settings
        /// </summary>
        public static NetworkSettings DefaultSettings()
        {
            return new NetworkSettings();
        }

        /// <summary>
        /// Internal constructor used to create a default object
        /// </summary>
        internal NetworkSettings()
        {
            // This matches the fallback used when no master camera gateway is found.
            gateway_ = "";

            version_ = 1;
        }

        internal NetworkSettings(AlignSystem alignSystem)
        {
            // Any null link in the chain gives an empty gateway instead of a
            // NullReferenceException. For example, a system whose MasterCamera is null yields "".
            gateway_ = alignSystem?.GetImpl()?.MasterCamera?.DefaultGateway ?? "";

            version_ = 1;
        }

        /// <summary>
        /// Network Gateway aka the DefaultGateway
        /// </summary>
        public string Gateway
        {
            get { return gateway_; }
            set
            {
                gateway_ = value;
            }
        }

        public int Version
        {
            get { return version_; }
        }
    }

    /// <summary>
    /// Settings for FTP
    /// </summary>
    public class FTPSettings : IAlignSystemSettings
    {
        private bool passiveTransfer;
        private int version_;

        /// <summary>
        /// Creates the default settings
        /// </summary>
        public static FTPSettings DefaultSettings()
        {
            return new FTPSettings();
        }

        /// <summary>
        /// Internal constructor used to create a default object
        /// </summary>
        internal FTPSettings()
        {
            // passiveTransfer is left at its default of false, the same value the system
            // constructor falls back to.
            version_ = 1;
        }

        internal FTPSettings(AlignSystem alignSystem)
        {
            // Any null link in the chain gives false instead of a NullReferenceException, so
            // passive transfer is off unless the master camera reports it.
            passiveTransfer = alignSystem?.GetImpl()?.MasterCamera?.PassiveTransfer ?? false;

            version_ = 1;
        }

        public bool PassiveTransfer
        {
            get { return passiveTransfer; }
            set
            {
                passiveTransfer = value;
            }
        }

        public int Version
        {
            get { return version_; }
        }
    }
}
