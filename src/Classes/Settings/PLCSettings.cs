using System;
using Cognex.AlignmentSDK.Enumerations;
using Cognex.AlignSensorClasses;
using Cognex.AlignmentSDK.Interfaces;
using Cognex.AlignmentSDK.Interfaces.Settings;

namespace Cognex.AlignmentSDK.Classes.Settings
{
    /// <summary>
    /// Object for getting and setting an alignsystem's settings for the plc.
    /// </summary>
    public partial class PLCSettings : IAlignSystemSettings
    {
        /// <summary>
        /// The data structure being used to get and set the AlignSystem's settings.
        /// </summary>
        private JSensor alignSystemSettings_;

        /// <summary>
        /// The SLTP/SLMP PLC Settings object.
        /// </summary>
        private PLCSettings_SLMP slmpSettings_; 
        
        private PLCSettings_TCP tcpSettings_;

        /// <summary>
        /// Method used to get an PLCSettings object which contains the default settings for the PLCSettings class.
        /// </summary>
        /// <returns></returns>
        public static PLCSettings DefaultSettings()
        {
            return new PLCSettings();
        }

        /// <summary>
        /// With copy true (the default), a new JSensor is built from the given one and edited
        /// instead of it. With copy false, the caller's sensor is edited directly.
        /// </summary>
        internal PLCSettings(JSensor alignSystemSettingsInternal, bool copy = true)
        {
            version_ = 1;
            // Checked before the copy so that neither sub-object is built over a null sensor.
            if (alignSystemSettingsInternal == null)
                throw new ArgumentNullException("PLCSettings could not be constructed");

            if (copy)
                alignSystemSettings_ = new JSensor(alignSystemSettingsInternal);
            else
                alignSystemSettings_ = alignSystemSettingsInternal;

            // Both sub-objects are built after the copy decision, so they work on the same sensor
            // as CurrentProtocol. SLMP gets the sensor's SlmpConfiguration, and TCP gets the
            // sensor itself.
            slmpSettings_ = new PLCSettings_SLMP(alignSystemSettings_.SlmpConfiguration);
            tcpSettings_ = new PLCSettings_TCP(alignSystemSettings_);

            version_ = 1;
        }

        /// <summary>
        /// Constructor to create an PLCSettings class from the implementation align system.
        /// </summary>
        /// <param name="alignSystem">The implementation of the align system to use to construct the PLCSettings object.</param>
        public PLCSettings(IAlignSystem alignSystem) : this((AlignSystem)alignSystem) { }

        /// <summary>
        /// For the ComProtocol used to communicate with the PLC.
        /// </summary>
        public PLCProtocol CurrentProtocol
        {
            get
            {
                // Unlike ControllerType, this cast is unchecked. An unknown stored number comes
                // back as an undefined PLCProtocol value instead of throwing.
                return (PLCProtocol)alignSystemSettings_.CommunicationProtocol.ComProtocol;
            }
            set
            {
                alignSystemSettings_.CommunicationProtocol.ComProtocol = (int)value;
            }
        }

        /// <summary>
        /// Get/Set the SLMP Settings Object
        /// </summary>
        public PLCSettings_SLMP SLMP
        {
            get { return slmpSettings_; }
            set { slmpSettings_ = value;}
        }

        public PLCSettings_TCP TCP
        {
            get { return tcpSettings_; }
            set { tcpSettings_ = value; }
        }

        /// <summary>
        /// The version number for the DataStore used to store the AlignSystemSettings structure.
        /// </summary>
        private int version_;

        /// <summary>
        /// The version number for the DataStore used to store the AlignSystemSettings structure.
        /// </summary>
        public int Version
        {
            get { return version_; }
        }
    }
}
