using System;
using Cognex.AlignSensorClasses;
using Cognex.AlignmentSDK.Interfaces.Settings;
using Cognex.AlignmentSDK.Interfaces;

namespace Cognex.AlignmentSDK.Classes.Settings
{
    /// <summary>
    /// Configuration for the Log FTP settings.
    /// </summary>
    public class LogDataFTPSettings : IAlignSystemSettings
    {
        /// <summary>
        /// All properties read and write through this wrapped object, including UserName and
        /// Password. GetImpl returns this same instance.
        /// </summary>
        private JLogDataFtp logDataFTPSettingsInternal_;
        private int version_ = 1;

        /// <summary>
        /// Default Constructor.  Initializes with some default settings.  Use ApplyToSystem to apply the changes to the System.
        /// </summary>
        public static LogDataFTPSettings DefaultSettings()
        {
            // The starting values, including Port, are whatever a new JLogDataFtp holds. Nothing
            // changes on a camera until the settings are applied.
            return new LogDataFTPSettings(new JLogDataFtp());
        }

        /// <summary>
        /// Constructor.  Wraps the AlignSensorClasses log data FTP settings.
        /// </summary>
        /// <param name="logDataFTP">The AlignSensorClasses log data FTP settings to wrap.</param>
        internal LogDataFTPSettings(JLogDataFtp logDataFTP)
        {
            // The reference is stored as given, without checking for null and without copying, so
            // outside changes to logDataFTP show through these properties.
            logDataFTPSettingsInternal_ = logDataFTP;
        }

        /// <summary>
        /// Whether to Enable the FTP Client.
        /// </summary>
        public bool Enabled { get { return logDataFTPSettingsInternal_.Enabled; } set { logDataFTPSettingsInternal_.Enabled = value; } }
        /// <summary>
        /// FTP Hostname to connect to.
        /// </summary>
        public string Hostname { get { return logDataFTPSettingsInternal_.Hostname; } set { logDataFTPSettingsInternal_.Hostname = value; } }
        /// <summary>
        /// Username to connect with.
        /// </summary>
        public string UserName { get { return logDataFTPSettingsInternal_.UserName; } set { logDataFTPSettingsInternal_.UserName = value; } }
        /// <summary>
        /// Password to connect with.
        /// </summary>
        public string Password { get { return logDataFTPSettingsInternal_.Password; } set { logDataFTPSettingsInternal_.Password = value; } }
        /// <summary>
        /// Port to connect to.
        /// </summary>
        public int Port { get { return logDataFTPSettingsInternal_.Port; } set { logDataFTPSettingsInternal_.Port = value; } }
        /// <inheritdoc />
        public int Version { get { return version_; } }
        /// <summary>
        /// Internal Implementation access
        /// </summary>
        internal JLogDataFtp GetImpl() { return logDataFTPSettingsInternal_; }
    }
}
