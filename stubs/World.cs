// Stand-in for the camera network and the camera devices (hardware that cannot be had here).
// The network is the JSON list of cameras that STANDIN_CAMERAS names, or cameras.json beside
// this assembly. All state lives in memory, one world per file path, for the life of the process.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Cognex.AlignSensorClasses;
using Cognex.Alignment.AlignSensorClasses.Interfaces;
using Cognex.InSight.Net;
using Newtonsoft.Json;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Cognex.AlignmentSDK.Tests")]

namespace Cognex.InSight
{
    internal class StandInWorld
    {
        internal const string MinimumFirmware = "6.0.0";
        private static readonly Dictionary<string, StandInWorld> worlds_ = new Dictionary<string, StandInWorld>();

        internal List<CameraDevice> Devices { get; private set; }

        internal static StandInWorld Current
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("STANDIN_CAMERAS");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cameras.json");
                path = Path.GetFullPath(path);
                lock (worlds_)
                {
                    if (!worlds_.TryGetValue(path, out StandInWorld world))
                    {
                        world = new StandInWorld { Devices = JsonConvert.DeserializeObject<List<CameraDevice>>(File.ReadAllText(path)) };
                        foreach (var device in world.Devices)
                            device.Host = new CvsHostSensor(device);
                        worlds_[path] = world;
                    }
                    return world;
                }
            }
        }

        internal CameraDevice Find(string ipAddress)
        {
            return Devices.FirstOrDefault(d => d.IPAddress == ipAddress);
        }

        /// <summary>
        /// A camera is misconfigured when no interface of this machine shares a subnet with it,
        /// seen from both sides.
        /// </summary>
        internal static bool IsMisconfigured(CameraDevice device)
        {
            if (!IPAddress.TryParse(device.IPAddress, out IPAddress ip) || !IPAddress.TryParse(device.SubnetMask, out IPAddress mask))
                return true;
            foreach (var ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                foreach (var ua in ni.GetIPProperties().UnicastAddresses)
                {
                    if (ua.Address.AddressFamily != AddressFamily.InterNetwork)
                        continue;
                    IPAddress hostMask = ua.IPv4Mask;
                    if (hostMask == null || hostMask.Equals(IPAddress.Any))
                        hostMask = IPAddress.IsLoopback(ua.Address) ? IPAddress.Parse("255.0.0.0") : IPAddress.Broadcast;
                    if (SameSubnet(ip, ua.Address, hostMask) && SameSubnet(ua.Address, ip, mask))
                        return false;
                }
            }
            return true;
        }

        private static bool SameSubnet(IPAddress a, IPAddress b, IPAddress mask)
        {
            byte[] x = a.GetAddressBytes(), y = b.GetAddressBytes(), m = mask.GetAddressBytes();
            for (int i = 0; i < 4; i++)
                if ((x[i] & m[i]) != (y[i] & m[i]))
                    return false;
            return true;
        }
    }

    /// <summary>
    /// One camera: its network settings from the JSON file and everything it stores.
    /// </summary>
    internal class CameraDevice
    {
        public string Name { get; set; }
        public string IPAddress { get; set; }
        public string SubnetMask { get; set; }
        public string Gateway { get; set; } = "0.0.0.0";
        public string DNS { get; set; } = "0.0.0.0";
        public string Domain { get; set; } = "";
        public bool DHCP { get; set; }
        public string MAC { get; set; }
        public string Firmware { get; set; } = StandInWorld.MinimumFirmware;
        public int RecipeCapacity { get; set; } = 10;
        public int Width { get; set; } = 640;
        public int Height { get; set; } = 480;

        [JsonIgnore] internal CvsHostSensor Host;
        [JsonIgnore] internal CvsInSight Owner;
        [JsonIgnore] internal Membership Member;
        [JsonIgnore] internal SystemStore System;
        [JsonIgnore] internal CameraStore Store = new CameraStore();
        [JsonIgnore] internal Bitmap Image;
        [JsonIgnore] internal Dictionary<int, TargetInfo> Results = new Dictionary<int, TargetInfo>();
        [JsonIgnore] internal Dictionary<int, byte[,]> TrainedPatterns = new Dictionary<int, byte[,]>();

        internal bool IsMisconfigured { get { return StandInWorld.IsMisconfigured(this); } }
    }

    /// <summary>The align-system membership a camera keeps.</summary>
    internal class Membership
    {
        public string SystemName { get; set; }
        public string Description { get; set; }
        public int CameraID { get; set; }
        public bool IsMaster { get; set; }
        public string MasterMAC { get; set; }
    }

    /// <summary>What the master camera of a system keeps for the whole system.</summary>
    internal class SystemStore
    {
        public List<ClassRecipe> Recipes { get; set; } = new List<ClassRecipe>();
        public string SelectedRecipe { get; set; }
        public JSensor Settings { get; set; } = new JSensor();
        public bool ResetRequired { get; set; }
        public bool RecipesOnJobServer { get; set; }
        public List<string> RootFolders { get; set; } = new List<string>();
    }

    /// <summary>What each camera keeps for itself and a backup carries.</summary>
    internal class CameraStore
    {
        public Dictionary<string, double> Cells { get; set; } = new Dictionary<string, double>();
        public bool PassiveTransfer { get; set; }
        public bool RobotMounted { get; set; }
        public bool StrobeEnabled { get; set; }
        public bool StrobeFallingEdge { get; set; }
        public JAutoCalibration AutoCalibration { get; set; } = new JAutoCalibration();
        public Cognex.InSight.Sensor.CvsImageResolution Resolution { get; set; } = Cognex.InSight.Sensor.CvsImageResolution.Full;
        public bool Online { get; set; } = true;
        public bool CustomCalibration { get; set; }
    }
}
