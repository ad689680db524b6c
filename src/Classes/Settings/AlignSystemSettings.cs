using System;
using Cognex.AlignmentSDK.Interfaces.Settings;
using Cognex.AlignSensorClasses;
using Cognex.AlignmentSDK.Enumerations;

namespace Cognex.AlignmentSDK.Classes.Settings
{
    /// <summary>
    /// Class to encapsulate the align system settings
    /// </summary>
    public partial class AlignSystemSettings : IAlignSystemSettings
    {
        #region Public Static Methods
        /// <summary>
        /// Returns default settings
        /// </summary>
        /// <returns></returns>
        public static AlignSystemSettings DefaultSettings()
        {
            // Builds through the parameterless constructor, not from a connected system.
            return new AlignSystemSettings();
        }
        #endregion

        #region Object Private Methods
        /// <summary>
        /// Fails fast on a null sensor, since every sub-settings object below is built from it.
        /// alignSystem may be null. The network and FTP settings get it as passed, and the
        /// per-camera collections then get null for the camera list.
        /// </summary>
        private AlignSystemSettings(JSensor alignSystemSettingsInternal, AlignSystem alignSystem)
        {
            version_ = 1;
            if (alignSystemSettingsInternal == null)
            {
                throw new ArgumentNullException("alignSystemSettingsInternal");
            }
            // Works on a new JSensor built from the argument rather than on the argument itself.
            // This must come before the lines below, which wrap members of alignSystemSettings_
            // and would otherwise meet a null field.
            alignSystemSettings_ = new JSensor(alignSystemSettingsInternal);

            networkSettings_ = new NetworkSettings(alignSystem);
            ftpSettings_ = new FTPSettings(alignSystem);
            // RecipeServer and ImageLogging keep the JobServer and LogImageFtp members of
            // alignSystemSettings_ as their backing objects, so edits made through them land in
            // that JSensor.
            jobServerSettings_ = new RecipeServerSettings(alignSystemSettings_.JobServer);
            logImageSettings_ = new LogImageSettings(alignSystemSettings_.LogImageFtp);
            logDataFTPSettings_ = new LogDataFTPSettings(alignSystemSettings_.LogDataFtp);
            sntpSettings_ = new SNTPSettings(alignSystemSettings_.SNTPSettings);

            // The PLC settings take the whole JSensor rather than a single member.
            plcSettings_ = new PLCSettings(alignSystemSettings_, false);

            // The null-conditional operator lets a null system reach these constructors as a null
            // camera list instead of throwing here.
            strobeSettingsCollection_ = new StrobeSettingsCollection(alignSystem?.Cameras);
            autoCalibrationSettingsCollection_ = new AutoCalibrationSettingsCollection(alignSystem?.Cameras);
            robotMountedSettingsCollection_ = new RobotMountedSettingsCollection(alignSystem?.Cameras);
            displayImageResolutionSettingsCollection_ = new DisplayImageResolutionSettingsCollection(alignSystem?.Cameras);
        }
        #endregion

        #region Object Internal Methods
        /// <summary>
        /// Any IAlignSystem that is not an AlignSystem fails the cast with InvalidCastException.
        /// Null passes the cast unchanged.
        /// </summary>
        public AlignSystemSettings(Interfaces.IAlignSystem alignSystem) :
            this((AlignSystem)alignSystem)
        {
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Gets or sets whether the system will run uncalibrated ignoring any calibration-specific actions
        /// </summary>
        public Boolean RunUncalibrated
        {
            get
            {
                return this.alignSystemSettings_.RunUncalibrated;
            }
            set
            {
                this.alignSystemSettings_.RunUncalibrated = value;
            }
        }
        /// <summary>
        /// Gets or sets whether the system calculates offsets and rotations relative to a points-fixed coordinate system, or a points-moveable coordinate system, where the latter is translated and rotated to align with offsets returned by a fixture
        /// </summary>
        public Boolean UseMoveableOrigin
        {
            get
            {
                return this.alignSystemSettings_.UseMovableOrigin;
            }
            set
            {
                this.alignSystemSettings_.UseMovableOrigin = value;
            }
        }
        /// <summary>
        /// Gets or sets whether the system is using shuttled cameras
        /// </summary>
        public Boolean UseShuttledCameras
        {
            get
            {
                return this.alignSystemSettings_.UseShuttledCameras;
            }
            set
            {
                this.alignSystemSettings_.UseShuttledCameras = value;
            }
        }
        /// <summary>
        /// Gets or sets the network settings for the system
        /// </summary>
        public NetworkSettings Network
        {
            get
            {
                return this.networkSettings_;
            }
            set
            {
                // Replacing a sub-settings object only swaps this field. Nothing in
                // alignSystemSettings_ is updated, and null is accepted.
                this.networkSettings_ = value;
            }
        }
        /// <summary>
        /// Gets or sets the FTP server settings
        /// </summary>
        public FTPSettings FTP
        {
            get
            {
                return this.ftpSettings_;
            }
            set
            {
                this.ftpSettings_ = value;
            }
        }
        /// <summary>
        /// Gets or sets the recipe server settings
        /// </summary>
        public RecipeServerSettings RecipeServer
        {
            get
            {
                return this.jobServerSettings_;
            }
            set
            {
                // The JobServer member of alignSystemSettings_ keeps the object the previous
                // wrapper held, so the two can diverge after this assignment.
                this.jobServerSettings_ = value;
            }
        }
        /// <summary>
        /// Gets or sets the image logging settings
        /// </summary>
        public LogImageSettings ImageLogging
        {
            get
            {
                return this.logImageSettings_;
            }
            set
            {
                this.logImageSettings_ = value;
            }
        }
        /// <summary>
        /// Gets or sets the data logging settings
        /// </summary>
        public LogDataFTPSettings DataLogging
        {
            get
            {
                return this.logDataFTPSettings_;
            }
            set
            {
                this.logDataFTPSettings_ = value;
            }
        }
        /// <summary>
        /// Gets or sets the SNTP settings
        /// </summary>
        public SNTPSettings SNTP
        {
            get
            {
                return this.sntpSettings_;
            }
            set
            {
                this.sntpSettings_ = value;
            }
        }
        /// <summary>
        /// Gets or sets the PLC settings
        /// </summary>
        public PLCSettings PLC
        {
            get
            {
                return this.plcSettings_;
            }
            set
            {
                this.plcSettings_ = value;
            }
        }
        /// <summary>
        /// Gets the collection of strobe settings
        /// </summary>
        public StrobeSettingsCollection Strobe
        {
            get
            {
                // The per-camera collections have no setter. They stay fixed to the cameras of the
                // system passed in at construction.
                return this.strobeSettingsCollection_;
            }
        }
        /// <summary>
        /// Gets the collection of auto calibration settings
        /// </summary>
        public AutoCalibrationSettingsCollection AutoCalibration
        {
            get
            {
                return this.autoCalibrationSettingsCollection_;
            }
        }
        /// <summary>
        /// Gets the collection of robot mounted settings
        /// </summary>
        public RobotMountedSettingsCollection RobotMounted
        {
            get
            {
                return this.robotMountedSettingsCollection_;
            }
        }
        /// <summary>
        /// Gets the collection of display image resolution settings
        /// </summary>
        public DisplayImageResolutionSettingsCollection DisplayImageResolution
        {
            get
            {
                return this.displayImageResolutionSettingsCollection_;
            }
        }
        /// <summary>
        /// Gets the settings version
        /// </summary>
        public int Version
        {
            get
            {
                return this.version_;
            }
        }
        #endregion

        #region Object Private Variables
        private JSensor alignSystemSettings_;
        private PLCSettings plcSettings_;
        private NetworkSettings networkSettings_;
        private FTPSettings ftpSettings_;
        private RecipeServerSettings jobServerSettings_;
        private LogImageSettings logImageSettings_;
        private LogDataFTPSettings logDataFTPSettings_;
        private SNTPSettings sntpSettings_;
        StrobeSettingsCollection strobeSettingsCollection_;
        AutoCalibrationSettingsCollection autoCalibrationSettingsCollection_;
        RobotMountedSettingsCollection robotMountedSettingsCollection_;
        DisplayImageResolutionSettingsCollection displayImageResolutionSettingsCollection_;
        private int version_;
        #endregion
    }
}
