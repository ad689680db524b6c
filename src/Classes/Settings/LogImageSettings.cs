using System;
using Cognex.AlignmentSDK.Interfaces.Settings;
using Cognex.AlignSensorClasses;
using Cognex.AlignmentSDK.Enumerations;

namespace Cognex.AlignmentSDK.Classes.Settings
{
    /// <summary>
    /// Class encapsulating the settings to Log images to an FTP server
    /// </summary>
    public class LogImageSettings : IAlignSystemSettings
    {
        #region Public Static Methods
        /// <summary>
        /// Returns the default settings
        /// </summary>
        /// <returns></returns>
        public static LogImageSettings DefaultSettings()
        {
            // Defaults are whatever a new JLogImageFtp holds. This wrapper adds nothing of its own
            // beyond a version of 1.
            return new LogImageSettings(new JLogImageFtp());
        }
        #endregion

        #region Object Private Methods
        /// <summary>
        /// Keeps the given object as the backing store, so every property reads and writes it and
        /// GetImpl hands the same object back. It must not be null. Nothing checks it here, and
        /// each property would then throw NullReferenceException.
        /// </summary>
        internal LogImageSettings(JLogImageFtp logImageFTP)
        {
            // The version is fixed at 1 and has no setter.
            version_ = 1;
            this.logImageFTPSettingsInternal_ = logImageFTP;
            this.version_ = 1;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Gets or sets whether the system will log images to an FTP server
        /// </summary>
        public Boolean Enabled
        {
            get
            {
                return this.logImageFTPSettingsInternal_.Enabled;
            }
            set
            {
                // Setters write straight through to the backing object. Nothing is buffered or
                // validated in this class.
                this.logImageFTPSettingsInternal_.Enabled = value;
            }
        }
        /// <summary>
        /// Gets or sets the hostname of the FTP server
        /// </summary>
        public String Hostname
        {
            get
            {
                return this.logImageFTPSettingsInternal_.Hostname;
            }
            set
            {
                this.logImageFTPSettingsInternal_.Hostname = value;
            }
        }
        /// <summary>
        /// Gets or sets the username used to log into the FTP server
        /// </summary>
        public String UserName
        {
            get
            {
                return this.logImageFTPSettingsInternal_.UserName;
            }
            set
            {
                this.logImageFTPSettingsInternal_.UserName = value;
            }
        }
        /// <summary>
        /// Gets or sets the password used to log into the FTP server
        /// </summary>
        public String Password
        {
            get
            {
                return this.logImageFTPSettingsInternal_.Password;
            }
            set
            {
                this.logImageFTPSettingsInternal_.Password = value;
            }
        }
        /// <summary>
        /// Gets or sets the FTP server's port
        /// </summary>
        public Int32 Port
        {
            get
            {
                return this.logImageFTPSettingsInternal_.Port;
            }
            set
            {
                // Any Int32 is passed through, including zero, negative values and values above
                // 65535. No range check is made here.
                this.logImageFTPSettingsInternal_.Port = value;
            }
        }
        /// <summary>
        /// Gets or sets whether the system will log failed inspections
        /// </summary>
        public Boolean LogFailImages
        {
            get
            {
                return this.logImageFTPSettingsInternal_.LogFailImages;
            }
            set
            {
                this.logImageFTPSettingsInternal_.LogFailImages = value;
            }
        }
        /// <summary>
        /// Gets or sets whether the system will log production images
        /// </summary>
        public Boolean LogProductionImages
        {
            get
            {
                return this.logImageFTPSettingsInternal_.LogProductionImages;
            }
            set
            {
                this.logImageFTPSettingsInternal_.LogProductionImages = value;
            }
        }
        /// <summary>
        /// Gets or sets whether the system will log train images
        /// </summary>
        public Boolean LogTrainImages
        {
            get
            {
                return this.logImageFTPSettingsInternal_.LogTrainImages;
            }
            set
            {
                this.logImageFTPSettingsInternal_.LogTrainImages = value;
            }
        }
        /// <summary>
        /// Gets or sets whether the system will save graphics
        /// </summary>
        public Boolean Graphics
        {
            get
            {
                return this.logImageFTPSettingsInternal_.LogGraphics;
            }
            set
            {
                this.logImageFTPSettingsInternal_.LogGraphics = value;
            }
        }
        /// <summary>
        /// Gets or sets the image resolutions to save
        /// </summary>
        public LogImageFTPSettingsImageResolutions ImageResolution
        {
            get
            {
                // The internal and public resolution types differ, so both directions go through
                // the LogImageFTPSettingsImageResolutionsConverter overloads, which are picked by
                // argument type.
                return EnumerationConverters.LogImageFTPSettingsImageResolutionsConverter(this.logImageFTPSettingsInternal_.ImageResolution);
            }
            set
            {
                this.logImageFTPSettingsInternal_.ImageResolution = EnumerationConverters.LogImageFTPSettingsImageResolutionsConverter(value);
            }
        }
        /// <summary>
        /// Gets or sets whether the date is used in the image file name
        /// </summary>
        public Boolean UseDateInFileName
        {
            get
            {
                return this.logImageFTPSettingsInternal_.UseDateInFileName;
            }
            set
            {
                this.logImageFTPSettingsInternal_.UseDateInFileName = value;
            }
        }
        /// <summary>
        /// Gets or sets whether the time is used in the image file name
        /// </summary>
        public Boolean UseTimeInFileName
        {
            get
            {
                return this.logImageFTPSettingsInternal_.UseTimeInFileName;
            }
            set
            {
                this.logImageFTPSettingsInternal_.UseTimeInFileName = value;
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

        #region Object Internal Methods
        /// <summary>
        /// Hands out the field this wrapper reads and writes, for code that works with the internal
        /// type.
        /// </summary>
        internal JLogImageFtp GetImpl()
        {
            return this.logImageFTPSettingsInternal_;
        }
        #endregion

        #region Object Private Variables
        private JLogImageFtp logImageFTPSettingsInternal_;
        private int version_;
        #endregion
    }
}
