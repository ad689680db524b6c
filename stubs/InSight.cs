// Stand-in for the camera vendor's native client library (Cognex.InSight namespaces): the
// connection to a camera device, its results, its sensor settings and the network monitor.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using Cognex.AlignSensorClasses.Interfaces;

namespace Cognex.InSight
{
    public class CvsSensorAlreadyConnectedException : Exception
    {
        public CvsSensorAlreadyConnectedException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// A connection to one camera device. A device takes one connection at a time.
    /// </summary>
    public class CvsInSight
    {
        internal CameraDevice Device { get; private set; }

        public event EventHandler ResultsChanged;

        public bool Connected { get { return Device != null && Device.Owner == this; } }

        public CvsResults Results { get { return new CvsResults(Device); } }

        public Cognex.InSight.Sensor.CvsSensor Sensor { get { return new Cognex.InSight.Sensor.CvsSensor(Device); } }

        internal void Connect(CameraDevice device)
        {
            if (device.Owner != null && device.Owner != this)
                throw new CvsSensorAlreadyConnectedException(string.Format("The camera {0} ({1}) is already connected", device.Name, device.IPAddress));
            device.Owner = this;
            Device = device;
        }

        internal void Disconnect()
        {
            if (Device != null && Device.Owner == this)
                Device.Owner = null;
        }

        internal void OnResultsChanged()
        {
            ResultsChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class CvsResults
    {
        private readonly CameraDevice device_;

        internal CvsResults(CameraDevice device)
        {
            device_ = device;
        }

        public CvsImage Image { get { return device_?.Image == null ? null : new CvsImage(device_.Image); } }
    }

    public class CvsImage
    {
        internal CvsImage(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        internal Bitmap Bitmap { get; }

        public int AcquiredWidth { get { return Bitmap.Width; } }

        public int AcquiredHeight { get { return Bitmap.Height; } }
    }
}

namespace Cognex.InSight.Sensor
{
    public enum CvsImageResolution
    {
        Optimized,
        Full,
        Half,
        Quarter,
        Eighth
    }

    public class CvsSettings
    {
        public bool OnlineImageResolutionSupported { get; set; }
        public CvsImageResolution OnlineImageResolution { get; set; }
        public CvsImageResolution LiveAcquisitionResolution { get; set; }
    }

    public class CvsSntpData
    {
        public string SntpServer { get; set; }
    }

    public class CvsSensor
    {
        private readonly CameraDevice device_;

        internal CvsSensor(CameraDevice device)
        {
            device_ = device;
        }

        public CvsSettings GetSettings()
        {
            return new CvsSettings { OnlineImageResolution = device_.Store.Resolution, LiveAcquisitionResolution = device_.Store.Resolution };
        }

        public void SetSettings(CvsSettings settings)
        {
            device_.Store.Resolution = settings.OnlineImageResolution;
        }

        /// <summary>
        /// The server in use is the configured one while SNTP is enabled on the system.
        /// </summary>
        public CvsSntpData GetSntpCurrentData()
        {
            var sntp = device_.System?.Settings.SNTPSettings;
            return new CvsSntpData { SntpServer = (sntp != null && sntp.Enabled) ? sntp.HostName : "" };
        }
    }
}

namespace Cognex.InSight.Net
{
    [Flags]
    public enum CvsNetworkMonitorScope
    {
        None = 0
    }

    /// <summary>
    /// A camera found on the network. The object, and its address object, stay the same for as
    /// long as the camera keeps its address.
    /// </summary>
    public class CvsHostSensor : IHostSensor
    {
        private IPAddress ipAddress_;

        internal CvsHostSensor(CameraDevice device)
        {
            Device = device;
        }

        internal CameraDevice Device { get; }

        public string Name { get { return Device.Name; } }

        public IPAddress IPAddress
        {
            get
            {
                if (ipAddress_ == null || ipAddress_.ToString() != Device.IPAddress)
                    ipAddress_ = IPAddress.Parse(Device.IPAddress);
                return ipAddress_;
            }
        }

        public IPAddress SubnetMask { get { return IPAddress.Parse(Device.SubnetMask); } }

        public IPAddress DefaultGateway { get { return IPAddress.Parse(Device.Gateway); } }

        public IPAddress DnsServer { get { return IPAddress.Parse(Device.DNS); } }

        public string DomainName { get { return Device.Domain; } }

        public bool IsDhcpEnabled { get { return Device.DHCP; } }

        public string MacAddress { get { return Device.MAC; } }
    }

    /// <summary>
    /// Lists the cameras on the network; Refresh raises HostsChanged while enabled.
    /// </summary>
    public class CvsNetworkMonitor
    {
        public event EventHandler HostsChanged;

        public CvsNetworkMonitorScope Scope { get; set; }

        public bool Enabled { get; set; }

        public int PingInterval { get; set; }

        public CvsHostSensor[] Hosts { get { return StandInWorld.Current.Devices.Select(d => d.Host).ToArray(); } }

        public void Refresh()
        {
            if (Enabled)
                HostsChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
