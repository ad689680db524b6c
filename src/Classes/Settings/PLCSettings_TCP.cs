using System;
using Cognex.AlignmentSDK.Enumerations;
using Cognex.AlignSensorClasses;
using Cognex.AlignmentSDK.Interfaces.Settings;

namespace Cognex.AlignmentSDK.Classes.Settings
{
    /// <summary>
    /// Object used for getting and setting the alignsystem settings for a TCP plc controller protocol.
    /// </summary>
    public class PLCSettings_TCP : IAlignSystemSettings
    {

        /// <summary>
        /// The data structure being used to get and set the TCP PLC Settings.
        /// </summary>
        private JSensor alignSystemSettings_;

        /// <summary>
        /// Method used to get an PLCSettings_TCP object which contains the default settings for the TCP class.
        /// </summary>
        /// <returns></returns>
        public static PLCSettings_TCP DefaultSettings()
        {
            // Each call wraps a newly built JSensor. Only its PLCPort and MessageLengthHeader
            // fields are exposed through this class.
            return new PLCSettings_TCP(new JSensor());
        }

        /// <summary>
        /// Internal constructor to create an PLCSettings_TCP object.
        /// </summary>
        /// <param name="alignSystemSettings">The protected data structure that is used to construct the PLCSettings_TCP object.</param>
        internal PLCSettings_TCP(JSensor alignSystemSettings)
        {
            version_ = 1;
            // The whole JSensor is held, but only two fields are used. PLCSettings passes the same
            // sensor that backs its CurrentProtocol.
            alignSystemSettings_ = alignSystemSettings;
            version_ = 1;
        }

        /// <summary>
        /// Used to specify the port number on the sensor that the TCP client will communicate with over Ethernet.
        /// </summary>
        public int Port
        {
            // Stored in the sensor's PLCPort field. No range check is done here.
            get { return alignSystemSettings_.PLCPort; }
            set { alignSystemSettings_.PLCPort = value; }
        }
        
        /// <summary>
        /// Used to specify if there is a 5 byte header on the controller job communications with the sensor.
        /// </summary>
        public bool MessageLengthHeader
        {
            get { return alignSystemSettings_.MessageLengthHeader; }
            // When true, the 5 byte header is expected on controller job messages. The flag lives
            // on the shared JSensor.
            set { alignSystemSettings_.MessageLengthHeader = value; }
        }
        
        /// <summary>
        /// The version number for the DataStore used to store the JTCPConfiguration structure.
        /// </summary>
        private int version_;

        /// <summary>
        /// The version number for the DataStore used to store the JTCPConfiguration structure.
        /// </summary>
        public int Version
        {
            get { return version_; }
        }
    }
}
