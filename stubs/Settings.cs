// Stand-in for the settings classes of the camera vendor's align-sensor library: plain data
// holders with the members the library's callers use, copied by value.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cognex.AlignSensorClasses.Interfaces;

namespace Cognex.AlignSensorClasses
{
    internal static class Copy
    {
        /// <summary>Copies every settable property of a settings object onto another of its type.</summary>
        internal static void Properties<T>(T source, T target)
        {
            foreach (var property in typeof(T).GetProperties())
                if (property.CanWrite)
                    property.SetValue(target, property.GetValue(source));
        }
    }

    public class JCommunicationProtocol
    {
        public int ComProtocol { get; set; }
    }

    public class JJobServer
    {
        public bool Enabled { get; set; }
        public string Hostname { get; set; } = "";
        public string Directory { get; set; } = "/recipes";
        public string UserName { get; set; } = "";
        public string Password { get; set; } = "";
        public int Port { get; set; } = 21;

        public void SetJobServerSettings(JJobServer other)
        {
            Copy.Properties(other, this);
        }
    }

    public class JLogImageFtp
    {
        public bool Enabled { get; set; }
        public string Hostname { get; set; } = "";
        public string UserName { get; set; } = "";
        public string Password { get; set; } = "";
        public int Port { get; set; } = 21;
        public bool LogFailImages { get; set; }
        public bool LogProductionImages { get; set; }
        public bool LogTrainImages { get; set; }
        public bool LogGraphics { get; set; }
        public string ImageResolution { get; set; } = "Full";
        public bool UseDateInFileName { get; set; }
        public bool UseTimeInFileName { get; set; }

        public void SetLogImageFtpSettings(JLogImageFtp other, bool apply)
        {
            Copy.Properties(other, this);
        }
    }

    public class JLogDataFtp
    {
        public bool Enabled { get; set; }
        public string Hostname { get; set; } = "";
        public string UserName { get; set; } = "";
        public string Password { get; set; } = "";
        public int Port { get; set; } = 21;

        public void SetLogDataFtpSettings(JLogDataFtp other, bool apply)
        {
            Copy.Properties(other, this);
        }
    }

    public class JSNTPSettings
    {
        public bool AdjustForDayTimeSavings { get; set; }
        public bool Enabled { get; set; }
        public string HostName { get; set; } = "";
        public int TimeZoneID { get; set; } = 1;
        public int UpdateFrequency { get; set; } = 60;
        public bool UseDHCP { get; set; }

        public void SetFrom(JSNTPSettings other)
        {
            Copy.Properties(other, this);
        }
    }

    public class JSlmpConfiguration
    {
        public int ControllerType { get; set; } = 1;
        public string PlcIP { get; set; } = "";
        public int HostPort { get; set; } = 5000;
        public int PollInterval { get; set; } = 100;
        public int Timeout { get; set; } = -1;
        public int NetworkNumber { get; set; }
        public int PcNumber { get; set; } = 255;
        public int ModuleIONumber { get; set; } = 1023;
        public string ControlDBRegister { get; set; } = "D";
        public int ControlDBOffset { get; set; }
        public int ControlDBSize { get; set; } = 16;
        public string InputDBRegister { get; set; } = "D";
        public int InputDBOffset { get; set; } = 100;
        public int InputDBSize { get; set; } = 16;
        public string OutputDBRegister { get; set; } = "D";
        public int OutputDBOffset { get; set; } = 200;
        public int OutputDBSize { get; set; } = 16;
        public string StatusDBRegister { get; set; } = "D";
        public int StatusDBOffset { get; set; } = 300;
        public int StatusDBSize { get; set; } = 16;
        public string StringCmdRegister { get; set; } = "D";
        public int StringCmdOffset { get; set; } = 400;
        public int StringCmdSize { get; set; } = 16;
        public string StringResultRegister { get; set; } = "D";
        public int StringResultOffset { get; set; } = 500;
        public int StringResultSize { get; set; } = 16;

        public void SetSlmpConfiguration(JSlmpConfiguration other)
        {
            Copy.Properties(other, this);
        }
    }

    public class JAutoCalibration
    {
        public JAutoCalibration()
        {
        }

        public JAutoCalibration(JAutoCalibration other)
        {
            SetAutoCalibrationSettings(other);
        }

        public int NumStepsX { get; set; } = 3;
        public int NumStepsY { get; set; } = 3;
        public bool AutoStepSize { get; set; } = true;
        public double MovingRangeMinX { get; set; } = -5;
        public double MovingRangeMaxX { get; set; } = 5;
        public double MovingRangeMinY { get; set; } = -5;
        public double MovingRangeMaxY { get; set; } = 5;
        public int NumStepsRotation { get; set; } = 3;
        public double AngleMin { get; set; } = -2;
        public double AngleMax { get; set; } = 2;
        public bool CantileverCompensation { get; set; }

        public void SetAutoCalibrationSettings(JAutoCalibration other)
        {
            Copy.Properties(other, this);
        }
    }

    /// <summary>
    /// The settings of a whole system, copied by value.
    /// </summary>
    public class JSensor
    {
        public JSensor()
        {
        }

        public JSensor(JSensor other)
        {
            RunUncalibrated = other.RunUncalibrated;
            UseMovableOrigin = other.UseMovableOrigin;
            UseShuttledCameras = other.UseShuttledCameras;
            JobServer.SetJobServerSettings(other.JobServer);
            LogImageFtp.SetLogImageFtpSettings(other.LogImageFtp, false);
            LogDataFtp.SetLogDataFtpSettings(other.LogDataFtp, false);
            SNTPSettings.SetFrom(other.SNTPSettings);
            SlmpConfiguration.SetSlmpConfiguration(other.SlmpConfiguration);
            CommunicationProtocol.ComProtocol = other.CommunicationProtocol.ComProtocol;
            PLCPort = other.PLCPort;
            MessageLengthHeader = other.MessageLengthHeader;
        }

        public JSensor(ClassSensor sensor) : this(sensor.PendingSettings)
        {
        }

        public bool RunUncalibrated { get; set; }
        public bool UseMovableOrigin { get; set; }
        public bool UseShuttledCameras { get; set; }
        public JJobServer JobServer { get; set; } = new JJobServer();
        public JLogImageFtp LogImageFtp { get; set; } = new JLogImageFtp();
        public JLogDataFtp LogDataFtp { get; set; } = new JLogDataFtp();
        public JSNTPSettings SNTPSettings { get; set; } = new JSNTPSettings();
        public JSlmpConfiguration SlmpConfiguration { get; set; } = new JSlmpConfiguration();
        public JCommunicationProtocol CommunicationProtocol { get; set; } = new JCommunicationProtocol();
        public int PLCPort { get; set; } = 3000;
        public bool MessageLengthHeader { get; set; }
    }

    public class StrobeSettings
    {
        public enum StrobeEdgeMode
        {
            RisingEdge,
            FallingEdge
        }

        private readonly Cognex.InSight.CameraStore store_;
        private bool enabled_;
        private StrobeEdgeMode edgeMode_;

        public StrobeSettings(bool enabled, StrobeEdgeMode edgeMode, bool supported)
        {
            enabled_ = enabled;
            edgeMode_ = edgeMode;
            Supported = supported;
        }

        public StrobeSettings(StrobeSettings other) : this(other.Enabled, other.EdgeMode, other.Supported)
        {
        }

        public StrobeSettings(IInSight inSight) : this(((ClassInSight)inSight).StrobeSettings)
        {
        }

        /// <summary>The strobe of a camera itself: reads and writes go to the camera.</summary>
        internal StrobeSettings(Cognex.InSight.CameraStore store)
        {
            store_ = store;
            Supported = true;
        }

        public bool Supported { get; set; }

        public bool Enabled
        {
            get { return store_ != null ? store_.StrobeEnabled : enabled_; }
            set { if (store_ != null) store_.StrobeEnabled = value; else enabled_ = value; }
        }

        public StrobeEdgeMode EdgeMode
        {
            get { return store_ != null ? (store_.StrobeFallingEdge ? StrobeEdgeMode.FallingEdge : StrobeEdgeMode.RisingEdge) : edgeMode_; }
            set { if (store_ != null) store_.StrobeFallingEdge = value == StrobeEdgeMode.FallingEdge; else edgeMode_ = value; }
        }
    }

    public class ClassCustomCalibration
    {
        private readonly Cognex.InSight.CameraStore store_;

        internal ClassCustomCalibration(Cognex.InSight.CameraStore store)
        {
            store_ = store;
        }

        public bool Enabled
        {
            get { return store_.CustomCalibration; }
            set { store_.CustomCalibration = value; }
        }
    }

    /// <summary>
    /// The time zones a camera offers: this machine's list; a zone's ID is its position plus one.
    /// </summary>
    public class ClassTimeZones
    {
        private static readonly ReadOnlyCollection<TimeZoneInfo> zones_ = TimeZoneInfo.GetSystemTimeZones();

        public IEnumerable<string> GetTimeZones()
        {
            foreach (var zone in zones_)
                yield return zone.DisplayName;
        }

        public int GetTimeZoneIndex(int timeZoneID)
        {
            return (timeZoneID >= 1 && timeZoneID <= zones_.Count) ? timeZoneID - 1 : -1;
        }

        public int GetTimeZoneId(int index)
        {
            if (index < 0 || index >= zones_.Count)
                throw new ArgumentOutOfRangeException("index");
            return index + 1;
        }
    }
}

namespace Cognex.AlignSensorClasses.ViewModels.SensorConfiguration
{
    /// <summary>
    /// The table of PLC controllers for the SLMP protocol and the registers each one offers.
    /// </summary>
    public class SlmpControllerViewModel
    {
        public int ID { get; private set; }
        public string Name { get; private set; }
        public ObservableCollection<string> ControlBlockRegisters { get; private set; }
        public ObservableCollection<string> StatusBlockRegisters { get; private set; }
        public ObservableCollection<string> InputBlockRegisters { get; private set; }
        public ObservableCollection<string> OutputBlockRegisters { get; private set; }
        public ObservableCollection<string> StringCmdRegisters { get; private set; }
        public ObservableCollection<string> StringResultRegisters { get; private set; }

        public static List<SlmpControllerViewModel> GetData()
        {
            return new List<SlmpControllerViewModel>
            {
                Create(1, "Q Series", "D", "W", "R"),
                Create(2, "L Series", "D", "W", "R", "ZR"),
                Create(3, "iQ-R Series", "D", "W", "ZR")
            };
        }

        private static SlmpControllerViewModel Create(int id, string name, params string[] registers)
        {
            return new SlmpControllerViewModel
            {
                ID = id,
                Name = name,
                ControlBlockRegisters = new ObservableCollection<string>(registers),
                StatusBlockRegisters = new ObservableCollection<string>(registers),
                InputBlockRegisters = new ObservableCollection<string>(registers),
                OutputBlockRegisters = new ObservableCollection<string>(registers),
                StringCmdRegisters = new ObservableCollection<string>(registers),
                StringResultRegisters = new ObservableCollection<string>(registers)
            };
        }
    }
}
