/*
 * Holds one camera's robot-mounted flag together with that camera's ID and a settings version. The
 * flag is copied into a private field, either from the camera's JCamera or from another
 * RobotMountedSettings, so setting IsRobotMounted changes only this object and not the camera it
 * came from.
 */
using System;
using Cognex.AlignmentSDK.Interfaces.Settings;
using Cognex.AlignmentSDK.Enumerations;
using Cognex.AlignSensorClasses;
using Cognex.InSight;

namespace Cognex.AlignmentSDK.Classes.Settings
{
    /// <summary>
    /// Settings detailing whether the system's cameras are mounted on the robot
    /// </summary>
    public class RobotMountedSettings : IAlignSystemSettings, IAlignCameraSettings
    {
        #region Public Static Methods
        /// <summary>
        /// Returns the default settings
        /// </summary>
        /// <returns></returns>
        public static RobotMountedSettings DefaultSettings()
        {
            return new RobotMountedSettings();
        }
        #endregion

        #region Object Private Methods
        private RobotMountedSettings()
        {
            // A camera ID of -1 means the settings are not tied to any camera, which is what
            // DefaultSettings returns.
            cameraID_ = -1;
            version_ = 1;
        }
        #endregion

        #region Object Internal Methods
        /// <summary>
        /// The cast to AlignCamera throws InvalidCastException if the interface is implemented by
        /// another class.
        /// </summary>
        internal RobotMountedSettings(Interfaces.IAlignCamera camera) : this((AlignCamera)camera)
        {
        }
        internal RobotMountedSettings(AlignCamera camera)
        {
            this.cameraID_ = -1;
            this.version_ = 1;

            this.cameraID_ = camera.CameraID;

            // The flag is read once at construction, so later changes on the camera are not seen
            // here.
            JCamera cd = camera.GetImpl(false, true);

            this.isRobotMounted_ = cd.IsRobotMounted;
            this.version_ = 1;
        }
        /// <summary>
        /// Copies another camera's settings under a new ID: for example, settings for camera 0 with
        /// IsRobotMounted true and cameraID 2 give camera 2 with IsRobotMounted true and the other
        /// object's version.
        /// </summary>
        internal RobotMountedSettings(RobotMountedSettings other, int cameraID)
        {
            this.cameraID_ = -1;
            this.version_ = 1;

            this.cameraID_ = cameraID;
            this.isRobotMounted_ = other.IsRobotMounted;
            this.version_ = other.Version;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Gets the camera id
        /// </summary>
        public int CameraID
        {
            get
            {
                return this.cameraID_;
            }
        }
        /// <summary>
        /// Gets or sets whether the camera moves with the robot
        /// </summary>
        public Boolean IsRobotMounted
        {
            get
            {
                return this.isRobotMounted_;
            }
            set
            {
                this.isRobotMounted_ = value;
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
        int cameraID_;
        Boolean isRobotMounted_;
        private int version_;
        #endregion
    }
}
