using System;
using Cognex.AlignmentSDK.Interfaces.Settings;
using Cognex.AlignSensorClasses;

namespace Cognex.AlignmentSDK.Classes.Settings
{
    /// <summary>
    /// Class encapsulating the settings to configure the Recipe Management Server
    /// </summary>
    public class RecipeServerSettings : IAlignSystemSettings
    {
        #region Public Static Methods
        /// <summary>
        /// Returns the default settings
        /// </summary>
        /// <returns></returns>
        public static RecipeServerSettings DefaultSettings()
        {
            // Defaults come from a new JJobServer, and Version starts at 1.
            return new RecipeServerSettings(new JJobServer());
        }
        #endregion

        #region Object Private Methods
        /// <summary>
        /// Wraps the given JJobServer as the backing store for every property. A null argument is
        /// not rejected here, but each property would then throw NullReferenceException.
        /// AlignSystemSettings passes the JobServer member of its own JSensor, so edits made here
        /// change that JSensor.
        /// </summary>
        internal RecipeServerSettings(JJobServer jobServer)
        {
            version_ = 1;
            this.jobServerSettingsInternal_ = jobServer;
            this.version_ = 1;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Gets or sets the directory on the server used to store recipes
        /// </summary>
        public String Directory
        {
            get
            {
                return this.jobServerSettingsInternal_.Directory;
            }
            set
            {
                this.jobServerSettingsInternal_.Directory = value;
            }
        }
        /// <summary>
        /// Gets or sets whether the system will use the Recipe Management Server
        /// </summary>
        public Boolean Enabled
        {
            get
            {
                return this.jobServerSettingsInternal_.Enabled;
            }
            set
            {
                this.jobServerSettingsInternal_.Enabled = value;
            }
        }
        /// <summary>
        /// Gets or sets the hostname of the server
        /// </summary>
        public String Hostname
        {
            get
            {
                return this.jobServerSettingsInternal_.Hostname;
            }
            set
            {
                this.jobServerSettingsInternal_.Hostname = value;
            }
        }
        /// <summary>
        /// Gets or sets the username to use to log into the server
        /// </summary>
        public String UserName
        {
            get
            {
                return this.jobServerSettingsInternal_.UserName;
            }
            set
            {
                this.jobServerSettingsInternal_.UserName = value;
            }
        }
        /// <summary>
        /// Gets or sets the password to use to log into the server
        /// </summary>
        public String Password
        {
            get
            {
                return this.jobServerSettingsInternal_.Password;
            }
            set
            {
                this.jobServerSettingsInternal_.Password = value;
            }
        }
        /// <summary>
        /// Gets or sets the server's port
        /// </summary>
        public Int32 Port
        {
            get
            {
                return this.jobServerSettingsInternal_.Port;
            }
            set
            {
                // No range check is made, so any Int32 reaches the backing object.
                this.jobServerSettingsInternal_.Port = value;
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
        /// Returns the field the properties read and write.
        /// </summary>
        internal JJobServer GetImpl()
        {
            return this.jobServerSettingsInternal_;
        }
        #endregion

        #region Object Private Variables
        private JJobServer jobServerSettingsInternal_;
        private int version_;
        #endregion
    }
}
