using System;
using System.Collections.Generic;
using System.Linq;
using Cognex.AlignmentSDK.Interfaces.Settings;
using Cognex.AlignmentSDK.Interfaces;
using Cognex.InSight;
using Cognex.InSight.Sensor;
using Cognex.AlignmentSDK.Enumerations;


namespace Cognex.AlignmentSDK.Classes.Settings
{
    /// <summary>
    /// Collection of DisplayImageResolutionSettings for each AlignCamera in this AlignSystem.
    /// </summary>
    public class DisplayImageResolutionSettingsCollection : List<DisplayImageResolutionSettings>, IAlignSystemSettings, IAlignCameraSettings
    {
        /// <summary>
        /// Version stays 1 here; nothing in this class changes it.
        /// </summary>
        private int version_ = 1;

        /// <summary>
        /// Default Constructor.  Associates a DisplayImageResolutionSettings with each AlignCamera defined in cameras
        /// </summary>
        internal DisplayImageResolutionSettingsCollection(List<IAlignCamera> cameras)
        {
            // A null list gives an empty collection instead of an exception.
            if (cameras is null)
            {
                return;
            }
            // Entries keep the order of cameras, so GetCameraIDs returns IDs in that same order.
            foreach (IAlignCamera c in cameras)
            {
                // Each entry reads the resolution from its camera now, so one camera that is
                // unreachable or is not an AlignCamera makes the whole constructor throw.
                this.Add(new DisplayImageResolutionSettings(c));
            }
        }

        /// <summary>
        /// Retrieves the cameraID associated with each contained DisplayImageResolutionSettings.
        /// </summary>
        public List<int> GetCameraIDs()
        {
            return (from cam in this select cam.CameraID).ToList();
        }

        /// <summary>
        /// Retrieves the DisplayImageResolutionSettings associated with cameraID.
        /// </summary>
        /// <param name="cameraID">CameraID to use to retrieve DisplayImageResolutionSettings</param>
        public DisplayImageResolutionSettings GetDisplayImageResolutionSettingsForCameraID(int cameraID)
        {
            // With duplicate CameraIDs, only the first match is found.
            var indexOfCam = FindIndex(cam => cam.CameraID == cameraID);
            if (indexOfCam == -1)
            {
                throw new ArgumentOutOfRangeException("cameraID");
            }
            return this[indexOfCam];
        }

        /// <summary>
        /// Sets cameraID's DisplayImageResolutionSettings to displayImageResolutionSettings.
        /// </summary>
        /// <param name="displayImageResolutionSettings">DisplayImageResolutionSettings to associated 
        /// with cameraID</param>
        /// <param name="cameraID">CameraID to associate displayImageResolutionSettings with.</param>
        /// <exception cref="ArgumentOutOfRangeException">If cameraID is not found</exception>
        public void SetDisplayImageResolutionSettingsForCameraID(DisplayImageResolutionSettings displayImageResolutionSettings, int cameraID)
        {
            var indexOfCam = FindIndex(cam => cam.CameraID == cameraID);
            if (indexOfCam == -1)
            {
                throw new ArgumentOutOfRangeException("cameraID");
            }
            // The stored entry is a new copy that keeps the existing CameraID. The CameraID of the
            // passed object is ignored, and later changes to that object do not reach the
            // collection.
            int id = this[indexOfCam].CameraID;
            this[indexOfCam] = new DisplayImageResolutionSettings(displayImageResolutionSettings, id);
        }

        /// <inheritdoc />
        public int Version
        {
            get { return this.version_; }
        }
    }

    /// <summary>
    /// Settings for an AlignCamera's display image resolution.
    /// </summary>
    public class DisplayImageResolutionSettings : IAlignSystemSettings, IAlignCameraSettings
    {
        /// <summary>
        /// -1 marks settings built by DefaultSettings that belong to no camera.
        /// </summary>
        private int cameraID_ = -1;
        private DisplayImageResolutions displayImageResolution_;
        private int version_ = 1;

        /// <summary>
        /// Default Constructor.  Use ApplyToSystem to apply the change to the System.
        /// </summary>
        public static DisplayImageResolutionSettings DefaultSettings()
        {
            return new DisplayImageResolutionSettings();
        }

        /// <summary>
        /// Leaves CameraID at -1 and DisplayImageResolution at the enum's default value.
        /// </summary>
        private DisplayImageResolutionSettings() { }

        /// <summary>
        /// Constructor.  Sets each DisplayImageResolutionSettings relevant property with the AlignCamera's existing settings.
        /// </summary>
        /// <param name="camera">Must be an AlignCamera.  Used to retrieve current DisplayImageResolutionSettings setting.</param>
        internal DisplayImageResolutionSettings(IAlignCamera camera)
            : this((AlignCamera)camera)
        { }

        /// <summary>
        /// Constructor.  Sets each DisplayImageResolutionSettings relevant property with the AlignCamera's existing settings.
        /// </summary>
        /// <param name="camera">AlignCamera used to retrieve the current display image resolution.</param>
        internal DisplayImageResolutionSettings(AlignCamera camera)
        {
            if (camera is null) { throw new ArgumentNullException("camera"); }

            cameraID_ = camera.CameraID;
            // Reads the live sensor settings over the camera connection, so this needs the camera
            // to be reachable.
            CvsSettings impl = camera?.GetImpl(true)?.InSightSensor?.InSight.Sensor?.GetSettings();
            if (impl is null) { throw new NullReferenceException(string.Concat("Unable to access the AlignCamera's [", camera?.IPAddress?.ToString(), "] internal DisplayImageResolution")); }
            // The sensor's online image resolution is mapped onto the SDK's
            // DisplayImageResolutions enumeration.
            displayImageResolution_ = EnumerationConverters.DisplayImageResolutionsConverter(impl.OnlineImageResolution);
        }

        /// <summary>
        /// Copies the resolution and Version from other but takes the ID from the caller. Throws
        /// NullReferenceException if other is null.
        /// </summary>
        internal DisplayImageResolutionSettings(DisplayImageResolutionSettings other, int cameraID)
        {
            cameraID_ = cameraID;
            displayImageResolution_ = other.DisplayImageResolution;
            version_ = other.Version;
        }

        /// <summary>
        /// Read-Only.  CameraID associated with this DisplayImageResolutionSettings.
        /// </summary>
        public int CameraID { get { return cameraID_; } }
        /// <summary>
        /// Scale for the displayed image.
        /// </summary>
        public DisplayImageResolutions DisplayImageResolution { get { return displayImageResolution_; } set { displayImageResolution_ = value; } }
        /// <inheritdoc />
        public int Version { get { return this.version_; } }
    }
}
