// Stand-in for the services of the camera vendor's align-sensor library: the sensor manager that
// finds the cameras on the stand-in network and groups them into sensors, and the restore service.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Cognex.AlignSensorClasses.Interfaces;
using Cognex.InSight;
using Cognex.InSight.Net;
using Newtonsoft.Json;

namespace Cognex.AlignSensorClasses.SensorManager
{
    public class ChangeHostSensorNetworkSettingsResult
    {
        public bool Success { get; set; }
        public bool ManualPowerCycleRequired { get; set; }
    }
}

namespace Cognex.AlignSensorClasses.Services
{
    public class FileService : IFileService { }
    public class CvsNativeClientService : INativeClientService { }
    public class MacAddressListLoaderService : IMacAddressListLoaderService { }
    public class ModelListLoaderService : IModelListLoaderService { }
    public class ApplicationSettings : IApplicationSettings { }

    public class CameraWhiteListService : ICameraWhiteListService
    {
        public CameraWhiteListService(IMacAddressListLoaderService loader) { }
    }

    public class CameraModelService : ICameraModelService
    {
        public CameraModelService(IModelListLoaderService loader) { }
    }

    public class SensorManager : ISensorManager
    {
        public class ChangeHostSensorNetworkSettingsResult : global::Cognex.AlignSensorClasses.SensorManager.ChangeHostSensorNetworkSettingsResult
        {
        }

        public SensorManager(IPlcProtocolConfigurator plcProtocolConfigurator, IApplicationSettings applicationSettings, IFileService fileService,
                             INativeClientService nativeClientService, ICameraWhiteListService cameraWhiteListService, ICameraModelService cameraModelService)
        {
        }

        public event EventHandler RefreshReady;

        public List<IAlignmentSensor> Sensors { get; } = new List<IAlignmentSensor>();
        public List<CvsHostSensor> UnusedHosts { get; } = new List<CvsHostSensor>();
        public List<CvsHostSensor> MisconfiguredHosts { get; } = new List<CvsHostSensor>();

        /// <summary>
        /// Groups the member cameras into sensors, lists the others as unused or misconfigured,
        /// then raises RefreshReady.
        /// </summary>
        public void Refresh()
        {
            var devices = StandInWorld.Current.Devices;
            Sensors.Clear();
            UnusedHosts.Clear();
            MisconfiguredHosts.Clear();
            foreach (var device in devices.Where(d => d.Member == null))
                (device.IsMisconfigured ? MisconfiguredHosts : UnusedHosts).Add(device.Host);
            foreach (var system in devices.Where(d => d.Member != null).GroupBy(d => d.Member.MasterMAC))
                Sensors.Add(ClassSensor.Load(system.ToList()));
            RefreshReady?.Invoke(this, EventArgs.Empty);
        }

        public IHostSensor GetHostFromUnusedHostList(string ipAddress)
        {
            return UnusedHosts.FirstOrDefault(h => h.IPAddress.ToString() == ipAddress);
        }

        public IHostSensor GetHostFromMisconfiguredHostList(string ipAddress)
        {
            return MisconfiguredHosts.FirstOrDefault(h => h.IPAddress.ToString() == ipAddress);
        }

        public bool InUnusedHostList(string ipAddress)
        {
            return GetHostFromUnusedHostList(ipAddress) != null;
        }

        public bool InMisconfiguredHostList(string ipAddress)
        {
            return GetHostFromMisconfiguredHostList(ipAddress) != null;
        }

        /// <summary>
        /// Writes new network settings to a free camera. A misconfigured camera takes them only
        /// after a manual power cycle.
        /// </summary>
        public void ChangeHostSensorNetworkSettings(IHostSensor host, string name, IPAddress ipAddress, IPAddress subnetMask, out bool manualPowerCycleRequired,
                                                    string domainName, IPAddress dns, IPAddress gateway, bool dhcp)
        {
            var device = ((CvsHostSensor)host).Device;
            if (StandInWorld.Current.Devices.Any(d => d != device && d.IPAddress == ipAddress.ToString()))
                throw new InvalidOperationException(ipAddress + " is already used by another camera");
            manualPowerCycleRequired = device.IsMisconfigured;
            device.Name = name;
            device.IPAddress = ipAddress.ToString();
            device.SubnetMask = subnetMask.ToString();
            device.Domain = domainName ?? "";
            device.DNS = dns.ToString();
            device.Gateway = gateway.ToString();
            device.DHCP = dhcp;
        }

        public Task<ChangeHostSensorNetworkSettingsResult> ChangeHostSensorNetworkSettingsAsync(IHostSensor host, string name, IPAddress ipAddress, IPAddress subnetMask,
                                                                                                string domainName, IPAddress dns, IPAddress gateway, bool dhcp)
        {
            return Task.Run(() =>
            {
                ChangeHostSensorNetworkSettings(host, name, ipAddress, subnetMask, out bool manualPowerCycleRequired, domainName, dns, gateway, dhcp);
                return new ChangeHostSensorNetworkSettingsResult { Success = true, ManualPowerCycleRequired = manualPowerCycleRequired };
            });
        }

        public void AddSensor(IAlignmentSensor sensor)
        {
            Sensors.Add(sensor);
        }

        public void RemoveSensor(IAlignmentSensor sensor)
        {
            Sensors.Remove(sensor);
        }
    }

    public class RestoreService : IRestoreService
    {
        private readonly ISensorManager sensorManager_;

        public RestoreService(ISensorManager sensorManager)
        {
            sensorManager_ = sensorManager;
        }

        /// <summary>
        /// Reads the backup in the folder into the sensor. A sensor without cameras takes the
        /// backup's cameras from the free ones, found by MAC address.
        /// </summary>
        public void RestoreSensor(IAlignmentSensor sensor, string directory, Func<bool> confirm, Func<bool> overwriteIPAddress)
        {
            var backup = JsonConvert.DeserializeObject<SystemBackup>(File.ReadAllText(Path.Combine(directory, SystemBackup.FileName)));
            var classSensor = (ClassSensor)sensor;
            if (classSensor.InSights.Count == 0)
            {
                classSensor.Name = backup.Name;
                classSensor.Description = backup.Description;
                foreach (var camera in backup.Cameras.OrderBy(c => c.CameraID))
                {
                    var host = sensorManager_.UnusedHosts.FirstOrDefault(h => h.MacAddress == camera.MAC);
                    if (host != null)
                        classSensor.AddCamera(new ClassInSight(host.Device, camera.CameraID) { IsMaster = camera.IsMaster });
                }
            }
            classSensor.Restore(backup, overwriteIPAddress);
        }
    }
}

namespace Cognex.AlignSensorClasses.Wrappers
{
    public class CvsHostSensorWrapper
    {
        public CvsHostSensorWrapper(CvsHostSensor host)
        {
            Host = host;
        }

        internal CvsHostSensor Host { get; }
    }
}

namespace AlignSensorClasses.Wrappers
{
    public class InSightSensorWrapper
    {
        public InSightSensorWrapper(Cognex.InSight.CvsInSight inSight)
        {
            InSight = inSight;
        }

        public Cognex.InSight.CvsInSight InSight { get; }

        public Cognex.InSight.Sensor.CvsSensor Sensor { get { return InSight.Sensor; } }

        public event EventHandler ResultsChanged
        {
            add { InSight.ResultsChanged += value; }
            remove { InSight.ResultsChanged -= value; }
        }
    }
}
