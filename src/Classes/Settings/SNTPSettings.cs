using System;
using System.Collections.Generic;
using System.Linq;
using Cognex.AlignmentSDK.Interfaces;
using Cognex.AlignmentSDK.Interfaces.Settings;
using Cognex.AlignSensorClasses;
using Cognex.InSight.Sensor;

namespace Cognex.AlignmentSDK.Classes.Settings
{
    /// <summary>
    /// Settings for the SNTP Servers.
    /// </summary>
    public class SNTPSettings : IAlignSystemSettings
    {
        /// <summary>
        /// Every property reads and writes through this wrapped object, and GetImpl hands out the
        /// same instance, so changes made through either are seen by both.
        /// </summary>
        private JSNTPSettings sntpSettingsInternal_;
        private int version_ = 1;

        /// <summary>
        /// Default Constructor. Initializes with some default settings.  Use ApplyToSystem to apply the changes to the System.
        /// </summary>
        public static SNTPSettings DefaultSettings()
        {
            // The starting values are whatever a new JSNTPSettings holds.
            return new SNTPSettings(new JSNTPSettings());
        }

        #region static functions to query the camera for values to set UI dropdowns
        /// <summary>
        /// Helper function to query an AlignCamera's Timezone information
        /// </summary>
        /// <param name="alignSystem">An AlignSystem with at least one AlignCamera present.</param>
        /// <returns>A list of all supported timezones.</returns>
        public static List<string> GetAllTimeZones(IAlignSystem alignSystem)
        {
            // Every public helper below checks the system the same way and then queries only
            // Cameras[0]. The other cameras are never consulted.
            if (alignSystem is null)
            {
                throw new NullReferenceException("alignSystem");
            }
            if (alignSystem?.Cameras.Count <= 0)
            {
                throw new IndexOutOfRangeException("alignSystem has no AlignCamera");
            }
            // The "is var" pattern always matches, so alignCam is assigned and stays in scope for
            // the call below. The throw happens only when Cameras[0] is null or not an
            // AlignCamera.
            if (((alignSystem?.Cameras[0]) as AlignCamera) is var alignCam && alignCam is null)
            {
                throw new Exception("Unable to access alignSystem's cameras");
            }

            return GetAllTimeZones(alignCam);
        }


        private static List<string> GetAllTimeZones(IAlignCamera alignCamera)
        {
            if (alignCamera is null)
            {
                throw new NullReferenceException("alignCamera");
            }

            var alignCam = alignCamera as AlignCamera;
            if (alignCam is null)
            {
                throw new NullReferenceException("alignCamera is not an AlignCamera");
            }

            // The camera object must be a ClassInSight, because TimeZones is read from it.
            var camera = alignCam.GetImpl(true) as ClassInSight;
            if (camera is null)
            {
                throw new NullReferenceException("Unable to access camera");
            }
            var timezones = camera.TimeZones.GetTimeZones();

            // ToList returns a new list, so callers may change it without touching the camera's
            // time zone collection.
            return timezones.ToList();
        }

        /// <summary>
        /// Helper function to query an AlignCamera's timezones.
        /// </summary>
        /// <param name="alignSystem">An AlignSystem with at least one AlignCamera present. </param>
        /// <param name="timeZoneID">timeZoneID to retrieve.</param>
        /// <returns>The human-readable timezone name.</returns>
        public static string GetTimeZone(IAlignSystem alignSystem, int timeZoneID)
        {
            if (alignSystem is null)
            {
                throw new NullReferenceException("alignSystem");
            }
            if (alignSystem?.Cameras.Count <= 0)
            {
                throw new IndexOutOfRangeException("alignSystem has no AlignCamera");
            }
            if (((alignSystem?.Cameras[0]) as AlignCamera) is var alignCam && alignCam is null)
            {
                throw new Exception("Unable to access alignSystem's cameras");
            }

            return GetTimeZone(alignCam, timeZoneID);
        }

        private static string GetTimeZone(IAlignCamera alignCamera, int timeZoneID)
        {
            if (alignCamera is null)
            {
                throw new NullReferenceException("alignCamera");
            }

            var alignCam = alignCamera as AlignCamera;
            if (alignCam is null)
            {
                throw new NullReferenceException("alignCamera is not an AlignCamera");
            }

            var camera = alignCam.GetImpl(true) as ClassInSight;
            if (camera is null)
            {
                throw new NullReferenceException("Unable to access camera");
            }

            // GetTimeZoneIndex already throws for an unknown ID, so the check below only catches
            // an index past the end of the name list. The name list is queried from the camera
            // again here.
            var index = GetTimeZoneIndex(alignCamera, timeZoneID);
            var allTimeZones = GetAllTimeZones(alignCamera);
            if (index >= allTimeZones.Count || index < 0)
            {
                throw new IndexOutOfRangeException("index out of range. GetAllTimeZones has no item at index " + index);
            }
            return allTimeZones[index];
        }

        /// <summary>
        /// Helper function to query an AlignCamera's  index of timezone.
        /// </summary>
        /// <param name="alignSystem">An AlignSystem with at least one AlignCamera present.</param>
        /// <param name="timeZoneID">timeZoneID to looked for in Timezone collection.</param>
        /// <returns>Index of timeZoneID found in timezone collection</returns>
        public static int GetTimeZoneIndex(IAlignSystem alignSystem, int timeZoneID)
        {
            if (alignSystem is null)
            {
                throw new NullReferenceException("alignSystem");
            }
            if (alignSystem?.Cameras.Count <= 0)
            {
                throw new IndexOutOfRangeException("alignSystem has no AlignCamera");
            }
            if (((alignSystem?.Cameras[0]) as AlignCamera) is var alignCam && alignCam is null)
            {
                throw new Exception("Unable to access alignSystem's cameras");
            }

            return GetTimeZoneIndex(alignCam, timeZoneID);
        }


        private static int GetTimeZoneIndex(IAlignCamera alignCamera, int timeZoneID)
        {
            if (alignCamera is null)
            {
                throw new NullReferenceException("alignCamera");
            }

            var alignCam = alignCamera as AlignCamera;
            if (alignCam is null)
            {
                throw new NullReferenceException("alignCamera is not an AlignCamera");
            }

            if (alignCam.GetImpl(true) is not ClassInSight camera)
            {
                throw new NullReferenceException("Unable to access camera");
            }

            // A negative result means the camera does not know timeZoneID.
            int indexOfTimeZoneID = camera.TimeZones.GetTimeZoneIndex(timeZoneID);
            if (indexOfTimeZoneID < 0)
            {
                throw new IndexOutOfRangeException("index out of range. timeZoneID not found");
            }
            return indexOfTimeZoneID;

        }

        /// <summary>
        /// Helper function to query an AlignCamera's timezone ID.
        /// </summary>
        /// <param name="alignSystem">An AlignSystem with at least one AlignCamera present.</param>
        /// <param name="index">Index of timezone to search for.</param>
        /// <returns>The timezone ID</returns>
        public static int GetTimeZoneID(IAlignSystem alignSystem, int index)
        {
            if (alignSystem is null)
            {
                throw new NullReferenceException("alignSystem");
            }
            if (alignSystem?.Cameras.Count <= 0)
            {
                throw new IndexOutOfRangeException("alignSystem has no AlignCamera");
            }
            if (((alignSystem?.Cameras[0]) as AlignCamera) is var alignCam && alignCam is null)
            {
                throw new Exception("Unable to access alignSystem's cameras");
            }

            return GetTimeZoneID(alignCam, index);
        }


        private static int GetTimeZoneID(IAlignCamera alignCamera, int index)
        {
            if (alignCamera is null)
            {
                throw new NullReferenceException("alignCamera");
            }

            var alignCam = alignCamera as AlignCamera;
            if (alignCam is null)
            {
                throw new Exception("Unable to access alignCamera");
            }
            // Unlike the other helpers, this one does not cast the camera object to ClassInSight
            // before reading TimeZones.
            var timeZones = alignCam.GetImpl(true).TimeZones;
            if (timeZones is null)
            {
                throw new Exception("Unable to retrieve time zones from alignCamera");
            }
            return timeZones.GetTimeZoneId(index);
        }

        /// <summary>
        /// Helper function to query an AlignCamera's timezones.
        /// </summary>
        /// <param name="alignSystem">An AlignSystem with at least one AlignCamera present.</param>
        /// <param name="timeZone">The human-readable timezone to retrieve the ID for.</param>
        /// <returns>The timezone ID.</returns>
        public static int GetTimeZoneID(IAlignSystem alignSystem, string timeZone)
        {
            // The names and the ID are each fetched from Cameras[0] by separate calls.
            var timeZones = GetAllTimeZones(alignSystem);
            // The match is exact and case-sensitive. An unknown name gives -1, which is passed on
            // as it is.
            var indexOfTimeZone = timeZones.IndexOf(timeZone);
            return GetTimeZoneID(alignSystem, indexOfTimeZone);
        }


        private static int GetTimeZoneID(IAlignCamera alignCamera, string timeZone)
        {

            var timeZones = GetAllTimeZones(alignCamera);
            var indexOfTimeZone = timeZones.IndexOf(timeZone);
            return GetTimeZoneID(alignCamera, indexOfTimeZone);
        }

        /// <summary>
        /// Helper function to retrieve the SNTP server the camera is currently using when executing SNTP resolution.
        /// </summary>
        /// <param name="alignSystem">An AlignSystem with at least one AlignCamera present.</param>
        /// <returns>The SNTP Server</returns>
        public static string GetLocatedSNTPServer(IAlignSystem alignSystem)
        {
            if (alignSystem is null)
            {
                throw new NullReferenceException("alignSystem");
            }
            if (alignSystem?.Cameras.Count <= 0)
            {
                throw new IndexOutOfRangeException("alignSystem has no AlignCamera");
            }
            if (((alignSystem?.Cameras[0]) as AlignCamera) is var alignCam && alignCam is null)
            {
                throw new Exception("Unable to access alignSystem's cameras");
            }
            return GetLocatedSNTPServer(alignCam);
        }


        private static string GetLocatedSNTPServer(IAlignCamera alignCamera)
        {

            if (alignCamera is null)
            {
                throw new NullReferenceException("alignCamera");
            }

            var alignCam = alignCamera as AlignCamera;
            if (alignCam is null)
            {
                throw new Exception("Unable to access alignCamera");
            }

            // Reports what the device is using now, read from its current SNTP data and not from
            // any SNTPSettings instance. Nothing in this chain is checked for null.
            return alignCam.GetImpl(true).InSightSensor.Sensor.GetSntpCurrentData().SntpServer;
        }
        #endregion


        /// <summary>
        /// Creates a Settings wrapper around the AlignSensorClasses SNTP Settings
        /// </summary>
        /// <param name="sntpSettingsInternal">The AlignSensorClasses SNTP Settings to wrap.</param>
        internal SNTPSettings(JSNTPSettings sntpSettingsInternal)
        {
            // Stores the reference as given, without checking for null and without copying.
            sntpSettingsInternal_ = sntpSettingsInternal;
        }

        /// <summary>
        /// Whether to Enable the Daylight Savings offset.  If true, the timezone configured
        /// will autodetect daylight savings.
        /// </summary>
        public bool AdjustForDayTimeSavings { get { return sntpSettingsInternal_.AdjustForDayTimeSavings; } set { sntpSettingsInternal_.AdjustForDayTimeSavings = value; } }
        /// <summary>
        /// Whether to Enable SNTP Client.
        /// </summary>
        public bool Enabled { get { return sntpSettingsInternal_.Enabled; } set { sntpSettingsInternal_.Enabled = value; } }
        /// <summary>
        /// SNTP Hostname.
        /// </summary>
        public string Hostname { get { return sntpSettingsInternal_.HostName; } set { sntpSettingsInternal_.HostName = value; } }
        /// <summary>
        /// TimezoneID (from GetTimeZoneID)
        /// </summary>
        public int TimeZoneID { get { return sntpSettingsInternal_.TimeZoneID; } set { sntpSettingsInternal_.TimeZoneID = value; } }
        /// <summary>
        /// How often the camera should send a time request to the SNTP server.
        /// </summary>
        public int UpdateFrequency { get { return sntpSettingsInternal_.UpdateFrequency; } set { sntpSettingsInternal_.UpdateFrequency = value; } }
        /// <summary>
        /// Whether to Enable DHCP, meaning the DHCP server will set the SNTP server.
        /// </summary>
        internal bool UseDHCP { get { return sntpSettingsInternal_.UseDHCP; } set { sntpSettingsInternal_.UseDHCP = value; } }
        /// <inheritdoc />
        public int Version { get { return version_; } }
        /// <summary>
        /// Internal Implementation access
        /// </summary>
        internal JSNTPSettings GetImpl() { return sntpSettingsInternal_; }
    }
}
