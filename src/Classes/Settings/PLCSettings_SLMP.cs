using System;
using System.Collections.Generic;
using Cognex.AlignSensorClasses;
using Cognex.AlignSensorClasses.ViewModels.SensorConfiguration;
using Cognex.AlignmentSDK.Enumerations;
using Cognex.AlignmentSDK.Interfaces.Settings;

namespace Cognex.AlignmentSDK.Classes.Settings
{
    /// <summary>
    /// Object used for getting and setting the alignsystem settings for a SLTP/SLMP plc controller protocol.
    /// </summary>
    public class PLCSettings_SLMP : IAlignSystemSettings
    {
        /// <summary>
        /// The data structure being used to get and set the SLTP/SLMP PLC Settings.
        /// </summary>
        private JSlmpConfiguration slmpSettingsInternal_;

        /// <summary>
        /// Method used to get an PLCSettings_SLMP object which contains the default settings for the SLTP/SLMP class.
        /// </summary>
        /// <returns></returns>
        public static PLCSettings_SLMP DefaultSettings()
        {
            // Each call wraps a newly built configuration, so callers get an independent object
            // whose values are the JSlmpConfiguration defaults.
            return new PLCSettings_SLMP(new JSlmpConfiguration());
        }

        /// <summary>
        /// Used to retrieve the different types of plc controllers that are supported by the alignsystem.
        /// </summary>
        /// <returns></returns>
        public static List<PLCSettings_SLMP> PLCTypes()
        {
            List<PLCSettings_SLMP> plcContollerTypes = new List<PLCSettings_SLMP>();

            // Result order follows SlmpControllerViewModel.GetData(). An empty controller list
            // gives an empty result.
            var availablePLCTypes = SlmpControllerViewModel.GetData();

            foreach (SlmpControllerViewModel plcController in availablePLCTypes)
            {
                // Only ControllerType is set on each entry. Every other field keeps the
                // configuration default, so these entries describe a controller choice rather than
                // a usable connection.
                plcContollerTypes.Add(new PLCSettings_SLMP(new JSlmpConfiguration() { ControllerType = plcController.ID }));
            }

            return plcContollerTypes;
        }

        /// <summary>
        /// Internal constructor to create an PLCSettings_SLMP object.
        /// </summary>
        /// <param name="slmpSettingsInternal">The protected data structure that is used to construct the PLCSettings_SLMP object.</param>
        internal PLCSettings_SLMP(JSlmpConfiguration slmpSettingsInternal)
        {
            version_ = 1;
            // The configuration is stored as given, with no validation or defaults applied. Every
            // property below reads and writes it directly.
            slmpSettingsInternal_ = slmpSettingsInternal;
            version_ = 1;
        }

        /// <summary>
        /// Used to specify which of the different PLC contollers to use.
        /// </summary>
        public PLCContollerTypes ControllerType
        {
            get
            {
                // Stored as a plain int, so the value may be one that PLCContollerTypes has no
                // member for.
                int value = slmpSettingsInternal_.ControllerType;
                // Enum.IsDefined accepts only exact member values. An unknown id is reported here
                // as InvalidCastException instead of returning an out-of-range enum.
                if (!Enum.IsDefined(typeof(PLCContollerTypes), value))
                    throw new InvalidCastException(string.Format("Cannot cast from integer value {0} to {1}", value,
                        "PLCContollerTypes"));
                return (PLCContollerTypes)value;
            }
            set
            {
                // The setter does not check the value. Anything cast to PLCContollerTypes is
                // stored, and an undefined value only fails on the next read, which ControllerName
                // and every Get...BlockRegisters method also go through.
                slmpSettingsInternal_.ControllerType = (int)value;
            }
        }

        /// <summary>
        /// Friendly Controller Name
        /// </summary>
        public string ControllerName
        {
            get
            {
                // Reads through ControllerType, so an undefined stored id throws rather than
                // reaching "Unknown". The fallback applies only when GetDescription returns null
                // for a defined member.
                return ControllerType.GetDescription() ?? "Unknown";
            }
        }

        /// <summary>
        /// The IP address of the PLC that the sensor will be communicating with over Ethernet.
        /// </summary>
        public string PlcIP
        {
            get { return slmpSettingsInternal_.PlcIP; }
            set { slmpSettingsInternal_.PlcIP = value; }
        }

        /// <summary>
        /// The port number on the PLC that the sensor will be communicating with over Ethernet.
        /// </summary>
        public int HostPort
        {
            get { return slmpSettingsInternal_.HostPort; }
            set { slmpSettingsInternal_.HostPort = value; }
        }

        /// <summary>
        /// The time in milliseconds between sensor attempts to communicating with the PLC.
        /// </summary>
        public int PollInterval
        {
            get { return slmpSettingsInternal_.PollInterval; }
            set { slmpSettingsInternal_.PollInterval = value; }
        }

        /// <summary>
        /// Sets the idle tcp connection timeout (in milliseconds) for a tcp/ip connection between the sensor and sltp client.  A value of -1 indicates no timeout.
        /// </summary>
        public int Timeout
        {
            get { return slmpSettingsInternal_.Timeout; }
            set { slmpSettingsInternal_.Timeout = value; }
        }

        /// <summary>
        /// The PLC's network number 
        /// </summary>
        public int NetworkNumber
        {
            get { return slmpSettingsInternal_.NetworkNumber; }
            set { slmpSettingsInternal_.NetworkNumber = value; }
        }

        /// <summary>
        /// The PLC's PC number
        /// </summary>
        public int PcNumber
        {
            get { return slmpSettingsInternal_.PcNumber; }
            set { slmpSettingsInternal_.PcNumber = value; }
        }

        /// <summary>
        /// The module's I/O number
        /// </summary>
        public int ModuleIONumber
        {
            get { return slmpSettingsInternal_.ModuleIONumber; }
            set { slmpSettingsInternal_.ModuleIONumber = value; }
        }

        /// <summary>
        /// For Control DB
        /// </summary>
        public SlmpRegister ControlDBRegister
        {
            get
            {
                SlmpRegister result;
                // The register is stored as text. Enum.TryParse matches member names
                // case-sensitively and also accepts numeric strings, even ones with no defined
                // member. Null or empty text fails and throws.
                if (!Enum.TryParse(slmpSettingsInternal_.ControlDBRegister, out result))
                    throw new Exception("Unable to parse to SlmpRegister");
                return result;
            }
            // The SDK enum is mapped to the library's SlmpRegister with As<> and then formatted by
            // PlcProtocolConfigurator. The getter parses that text back into the SDK enum, so the
            // names on both sides must match for a value to read back.
            set { slmpSettingsInternal_.ControlDBRegister = PlcProtocolConfigurator.SLMPRegisterToString(value.As<Cognex.AlignSensorClasses.Enums.SlmpRegister>()); }
        }

        /// <summary>
        /// For Control DB
        /// </summary>
        public int ControlDBOffset
        {
            get { return slmpSettingsInternal_.ControlDBOffset; }
            set { slmpSettingsInternal_.ControlDBOffset = value; }
        }

        /// <summary>
        /// For Control DB
        /// </summary>
        public int ControlDBSize
        {
            get { return slmpSettingsInternal_.ControlDBSize; }
            set { slmpSettingsInternal_.ControlDBSize = value; }
        }

        /// <summary>
        /// For Input DB
        /// </summary>
        public SlmpRegister InputDBRegister
        {
            get
            {
                SlmpRegister result;
                // Same text round trip and failure rule as ControlDBRegister.
                if (!Enum.TryParse(slmpSettingsInternal_.InputDBRegister, out result))
                    throw new Exception("Unable to parse to SlmpRegister");
                return result;
            }
            set { slmpSettingsInternal_.InputDBRegister = PlcProtocolConfigurator.SLMPRegisterToString(value.As<Cognex.AlignSensorClasses.Enums.SlmpRegister>()); }
        }

        /// <summary>
        /// For Input DB
        /// </summary>
        public int InputDBOffset
        {
            get { return slmpSettingsInternal_.InputDBOffset; }
            set { slmpSettingsInternal_.InputDBOffset = value; }
        }

        /// <summary>
        /// For Input DB
        /// </summary>
        public int InputDBSize
        {
            get { return slmpSettingsInternal_.InputDBSize; }
            set { slmpSettingsInternal_.InputDBSize = value; }
        }

        /// <summary>
        /// For Output DB
        /// </summary>
        public SlmpRegister OutputDBRegister
        {
            get
            {
                SlmpRegister result;
                // Same text round trip and failure rule as ControlDBRegister.
                if (!Enum.TryParse(slmpSettingsInternal_.OutputDBRegister, out result))
                    throw new Exception("Unable to parse to SlmpRegister");
                return result;
            }
            set { slmpSettingsInternal_.OutputDBRegister = PlcProtocolConfigurator.SLMPRegisterToString(value.As<Cognex.AlignSensorClasses.Enums.SlmpRegister>()); }
        }

        /// <summary>
        /// For Output DB
        /// </summary>
        public int OutputDBOffset
        {
            get { return slmpSettingsInternal_.OutputDBOffset; }
            set { slmpSettingsInternal_.OutputDBOffset = value; }
        }

        /// <summary>
        /// For Output DB
        /// </summary>
        public int OutputDBSize
        {
            get { return slmpSettingsInternal_.OutputDBSize; }
            set { slmpSettingsInternal_.OutputDBSize = value; }
        }

        /// <summary>
        /// For Status DB
        /// </summary>
        public SlmpRegister StatusDBRegister
        {
            get
            {
                SlmpRegister result;
                // Same text round trip and failure rule as ControlDBRegister.
                if (!Enum.TryParse(slmpSettingsInternal_.StatusDBRegister, out result))
                    throw new Exception("Unable to parse to SlmpRegister");
                return result;
            }
            set { slmpSettingsInternal_.StatusDBRegister = PlcProtocolConfigurator.SLMPRegisterToString(value.As<Cognex.AlignSensorClasses.Enums.SlmpRegister>()); }
        }

        /// <summary>
        /// For Status DB
        /// </summary>
        public int StatusDBOffset
        {
            get { return slmpSettingsInternal_.StatusDBOffset; }
            set { slmpSettingsInternal_.StatusDBOffset = value; }
        }

        /// <summary>
        /// For Status DB
        /// </summary>
        public int StatusDBSize
        {
            get { return slmpSettingsInternal_.StatusDBSize; }
            set { slmpSettingsInternal_.StatusDBSize = value; }
        }


        /// <summary>
        /// For String Command DB
        /// </summary>
        public SlmpRegister StringCommandDBRegister
        {
            get
            {
                SlmpRegister result;
                // Backed by the configuration's StringCmd fields. The property name says
                // StringCommandDB, but the storage is StringCmdRegister, StringCmdOffset and
                // StringCmdSize.
                if (!Enum.TryParse(slmpSettingsInternal_.StringCmdRegister, out result))
                    throw new Exception("Unable to parse to SlmpRegister");
                return result;
            }
            set { slmpSettingsInternal_.StringCmdRegister = PlcProtocolConfigurator.SLMPRegisterToString(value.As<Cognex.AlignSensorClasses.Enums.SlmpRegister>()); }
        }

        /// <summary>
        /// For String Command DB
        /// </summary>
        public int StringCommandDBOffset
        {
            get { return slmpSettingsInternal_.StringCmdOffset; }
            set { slmpSettingsInternal_.StringCmdOffset = value; }
        }

        /// <summary>
        /// For String Command DB
        /// </summary>
        public int StringCommandDBSize
        {
            get { return slmpSettingsInternal_.StringCmdSize; }
            set { slmpSettingsInternal_.StringCmdSize = value; }
        }

        /// <summary>
        /// For String Result DB
        /// </summary>
        public SlmpRegister StringResultDBRegister
        {
            get
            {
                SlmpRegister result;
                // Backed by the configuration's StringResult fields, with the same text round trip
                // as ControlDBRegister.
                if (!Enum.TryParse(slmpSettingsInternal_.StringResultRegister, out result))
                    throw new Exception("Unable to parse to SlmpRegister");
                return result;
            }
            set { slmpSettingsInternal_.StringResultRegister = PlcProtocolConfigurator.SLMPRegisterToString(value.As<Cognex.AlignSensorClasses.Enums.SlmpRegister>()); }
        }

        /// <summary>
        /// For String Result DB
        /// </summary>
        public int StringResultDBOffset
        {
            get { return slmpSettingsInternal_.StringResultOffset; }
            set { slmpSettingsInternal_.StringResultOffset = value; }
        }

        /// <summary>
        /// For String Result DB
        /// </summary>
        public int StringResultDBSize
        {
            get { return slmpSettingsInternal_.StringResultSize; }
            set { slmpSettingsInternal_.StringResultSize = value; }
        }


        /// <summary>
        /// The version number for the DataStore used to store the JSLTPConfiguration structure.
        /// </summary>
        private int version_;

        /// <summary>
        /// The version number for the DataStore used to store the JSLTPConfiguration structure.
        /// </summary>
        public int Version
        {
            // Always 1, because the constructor sets it and there is no setter.
            get { return version_; }
        }

        /// <summary>
        /// Return all the SlmpRegisters that we support for the ControlBlock
        /// </summary>
        /// <returns></returns>
        public List<SlmpRegister> GetControlBlockRegisters()
        {
            // Goes through the ControllerType getter, so an undefined stored id throws
            // InvalidCastException before any lookup happens.
            SlmpControllerViewModel controller = GetControllerModelInternal((int) ControllerType);
            return GetAvailableSLMPRegisters(controller.ControlBlockRegisters);
        }

        /// <summary>
        /// Return all the SlmpRegisters that we support for the StatusBlock
        /// </summary>
        /// <returns></returns>
        public List<SlmpRegister> GetStatusBlockRegisters()
        {
            SlmpControllerViewModel controller = GetControllerModelInternal((int)ControllerType);

            return GetAvailableSLMPRegisters(controller.StatusBlockRegisters);
        }

        /// <summary>
        /// Return all the SlmpRegisters that we support for the InputBlock
        /// </summary>
        /// <returns></returns>
        public List<SlmpRegister> GetInputBlockRegisters()
        {
            SlmpControllerViewModel controller = GetControllerModelInternal((int)ControllerType);

            return GetAvailableSLMPRegisters(controller.InputBlockRegisters);
        }

        /// <summary>
        /// Return all the SlmpRegisters that we support for the OutputBlock
        /// </summary>
        /// <returns></returns>
        public List<SlmpRegister> GetOutputBlockRegisters()
        {
            SlmpControllerViewModel controller = GetControllerModelInternal((int)ControllerType);

            return GetAvailableSLMPRegisters(controller.OutputBlockRegisters);
        }

        /// <summary>
        /// Return all the SlmpRegisters that we support for the StringCommandBlock
        /// </summary>
        /// <returns></returns>
        public List<SlmpRegister> GetStringCommandBlockRegisters()
        {
            SlmpControllerViewModel controller = GetControllerModelInternal((int)ControllerType);

            return GetAvailableSLMPRegisters(controller.StringCmdRegisters);
        }

        /// <summary>
        /// Return all the SlmpRegisters that we support for the StringResultBlock
        /// </summary>
        /// <returns></returns>
        public List<SlmpRegister> GetStringResultBlockRegisters()
        {
            SlmpControllerViewModel controller = GetControllerModelInternal((int)ControllerType);

            return GetAvailableSLMPRegisters(controller.StringResultRegisters);
        }

        /// <summary>
        /// Internal method to return the datastructure used to used to get and set the PLCSettings_SLMP class.
        /// </summary>
        /// <returns>Returns the protected datastructure that the PLCSettings_SLMP class uses to get and set.</returns>
        internal JSlmpConfiguration GetImpl()
        {
            // Gives internal callers the configuration these properties read and write.
            return slmpSettingsInternal_;
        }

        /// <summary>
        /// Gets the internal SlmpController object so that we can access the allowable registers
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        internal static SlmpControllerViewModel GetControllerModelInternal(int id)
        {
            // GetData is called on every lookup, so each Get...BlockRegisters call rescans the
            // full controller list.
            var availablePLCTypes = SlmpControllerViewModel.GetData();

            foreach (SlmpControllerViewModel plcController in availablePLCTypes)
            {
                // The first controller with a matching ID wins if ids repeat.
                if (plcController.ID == id)
                    return plcController;
            }
            // Reached when no controller carries this id.
            return null;
        }

        /// <summary>
        /// Used internally to take the available Slmp registers from the Slmp Controller and converts them to the list we use for the sensor
        /// </summary>
        /// <param name="registersInternal"></param>
        /// <returns></returns>
        internal static List<SlmpRegister> GetAvailableSLMPRegisters(System.Collections.ObjectModel.ObservableCollection<string> registersInternal)
        {
            List<SlmpRegister> result = new List<SlmpRegister>();

            // Source order and duplicates are kept. An empty collection gives an empty list.
            foreach (string registerStr in registersInternal)
            {
                // A null entry aborts the whole conversion. No partial list is returned.
                if (registerStr == null)
                    throw new NullReferenceException("Implementation register was null");

                SlmpRegister reg;
                // Each name must parse into the SDK SlmpRegister. An unknown name throws
                // NotImplementedException, so a register added on the controller side needs a
                // matching SDK member before these methods can return it.
                if (Enum.TryParse(registerStr, out reg))
                    result.Add(reg);
                else
                    throw new NotImplementedException(registerStr + " cannot be converted to an SlmpRegister");
            }
            return result;
        }
    }
}
