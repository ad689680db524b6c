// Stand-in for the align-system classes of the camera vendor's align-sensor library: a sensor
// (align system) of one or two cameras, built from the membership that the cameras keep, with
// its recipes and settings stored on the master camera.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cognex.Alignment.AlignSensorClasses.Enums;
using Cognex.AlignSensorClasses.Enums;
using Cognex.AlignSensorClasses.Exceptions;
using Cognex.AlignSensorClasses.Interfaces;
using Cognex.InSight;
using Newtonsoft.Json;

namespace Cognex.AlignSensorClasses
{
    public class ClassRecipe
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public int CalibrationIndex { get; set; }
        public RecipeConfigurations Configuration { get; set; }
        public string CustomConfigurationPath { get; set; }
        /// <summary>Feature type by "cameraID.featureID"; the configuration decides the keys.</summary>
        public Dictionary<string, FeatureType> Features { get; set; } = new Dictionary<string, FeatureType>();

        internal ClassRecipe Copy()
        {
            return JsonConvert.DeserializeObject<ClassRecipe>(JsonConvert.SerializeObject(this));
        }

        internal void Configure(RecipeConfigurations configuration, int cameraCount)
        {
            Configuration = configuration;
            Features.Clear();
            int features;
            switch (configuration)
            {
                case RecipeConfigurations.OneCamera_TwoFeatures:
                case RecipeConfigurations.OneCamera_ShuttlingCamera:
                case RecipeConfigurations.OneCamera_ShuttlingPart:
                case RecipeConfigurations.TwoCameras_TwoFeaturesPerCamera:
                    features = 2;
                    break;
                case RecipeConfigurations.OneCamera_ThreeFeatures:
                    features = 3;
                    break;
                case RecipeConfigurations.OneCamera_FourFeatures:
                    features = 4;
                    break;
                default:
                    features = 1;
                    break;
            }
            for (int camera = 1; camera <= cameraCount; camera++)
                for (int feature = 1; feature <= features; feature++)
                    Features[camera + "." + feature] = FeatureType.Pattern;
        }
    }

    public static class FirmwareUpdateService
    {
        public static void CheckFirmware(IInSight inSight, bool throwIfInvalid)
        {
            if (new Version(inSight.Firmware) < new Version(StandInWorld.MinimumFirmware) && throwIfInvalid)
                throw new InvalidFirmwareException(string.Format("The firmware {0} of {1} is older than {2}", inSight.Firmware, inSight.IPAddress, StandInWorld.MinimumFirmware));
        }
    }

    public class PlcProtocolConfigurator : IPlcProtocolConfigurator
    {
        public PlcProtocolConfigurator(INativeClientService nativeClientService)
        {
        }

        public static string SLMPRegisterToString(SlmpRegister register)
        {
            return register.ToString();
        }
    }

    /// <summary>
    /// An align system. Its recipes, system settings and reset flag are kept by the master camera;
    /// setting changes wait in PendingSettings until UpdateSettings applies them.
    /// </summary>
    public class ClassSensor : IAlignmentSensor
    {
        private Cognex.InSight.SystemStore store_ = new Cognex.InSight.SystemStore();

        public ClassSensor(IPlcProtocolConfigurator plcProtocolConfigurator, IApplicationSettings applicationSettings, IFileService fileService,
                           INativeClientService nativeClientService, ICameraWhiteListService cameraWhiteListService, ICameraModelService cameraModelService)
        {
            Name = "";
            Description = "";
        }

        /// <summary>Builds the sensor of the system that the given member cameras hold.</summary>
        internal static ClassSensor Load(List<CameraDevice> members)
        {
            var master = members.First(m => m.Member.IsMaster);
            var sensor = new ClassSensor(null, null, null, null, null, null) { Name = master.Member.SystemName, Description = master.Member.Description };
            sensor.store_ = master.System;
            sensor.PendingSettings = new JSensor(master.System.Settings);
            foreach (var member in members.OrderBy(m => m.Member.CameraID))
                sensor.AddCamera(new ClassInSight(member, member.Member.CameraID) { IsMaster = member.Member.IsMaster });
            return sensor;
        }

        public event EventHandler RecipeLoaded;
        public event EventHandler BackupFailed;

        public string Name { get; set; }
        public string Description { get; set; }
        public List<IInSight> InSights { get; } = new List<IInSight>();
        public IInSight MasterCamera { get { return InSights.FirstOrDefault(i => i.IsMaster) ?? InSights.FirstOrDefault(); } }
        public int FreeCameraID { get { int id = 1; while (InSights.Any(i => ((ClassInSight)i).CameraID == id)) id++; return id; } }
        /// <summary>A sensor counts as connected while none of its cameras is disconnected.</summary>
        public bool IsConnected { get { return InSights.All(i => i.IsConnected); } }
        public bool IsSystemResetRequired { get { return store_.ResetRequired; } }
        public List<ClassRecipe> Recipes { get { return store_.Recipes; } }
        public ClassRecipe SelectedRecipe { get { return Recipes.FirstOrDefault(r => r.Name == store_.SelectedRecipe); } }
        internal JSensor PendingSettings { get; private set; } = new JSensor();
        private int Capacity { get { return ((ClassInSight)MasterCamera)?.Device.RecipeCapacity ?? 0; } }

        public bool RunUncalibrated { get { return PendingSettings.RunUncalibrated; } set { PendingSettings.RunUncalibrated = value; } }
        public bool UseMovableOrigin { get { return PendingSettings.UseMovableOrigin; } set { PendingSettings.UseMovableOrigin = value; } }
        public bool UseShuttledCameras { get { return PendingSettings.UseShuttledCameras; } set { PendingSettings.UseShuttledCameras = value; } }
        public JJobServer JobServerSettings { get { return PendingSettings.JobServer; } }
        public JLogImageFtp LogImageFtp { get { return PendingSettings.LogImageFtp; } }
        public JLogDataFtp LogDataFtp { get { return PendingSettings.LogDataFtp; } }
        public JSNTPSettings SNTPSettings { get { return PendingSettings.SNTPSettings; } }
        public JSlmpConfiguration SlmpConfiguration { get { return PendingSettings.SlmpConfiguration; } }
        public CommunicationProtocol ComProtocol
        {
            get { return (CommunicationProtocol)PendingSettings.CommunicationProtocol.ComProtocol; }
            set { PendingSettings.CommunicationProtocol.ComProtocol = (int)value; }
        }
        public int ComPort { get { return PendingSettings.PLCPort; } set { PendingSettings.PLCPort = value; } }
        public bool MessageLenghtHeader { get { return PendingSettings.MessageLengthHeader; } set { PendingSettings.MessageLengthHeader = value; } }

        public void AddCamera(ClassInSight inSight)
        {
            inSight.Sensor = this;
            InSights.Add(inSight);
        }

        public void Connect()
        {
            var connected = new List<IInSight>();
            try
            {
                foreach (var inSight in InSights)
                {
                    inSight.Connect();
                    connected.Add(inSight);
                }
            }
            catch
            {
                connected.ForEach(i => i.Disconnect());
                throw;
            }
        }

        public void Disconnect()
        {
            InSights.ForEach(i => i.Disconnect());
        }

        /// <summary>Writes the membership and one default recipe to the cameras.</summary>
        public void CreateNew()
        {
            Create(false);
        }

        public void Create(bool hasRecipes)
        {
            if (!hasRecipes)
            {
                var recipe = new ClassRecipe { Name = "Default", Description = "" };
                recipe.Configure(RecipeConfigurations.Default, InSights.Count);
                Recipes.Add(recipe);
            }
            if (SelectedRecipe == null)
                store_.SelectedRecipe = Recipes.FirstOrDefault()?.Name;
            Connect();
            store_.Settings = new JSensor(PendingSettings);
            foreach (ClassInSight inSight in InSights)
            {
                inSight.Device.Member = new Membership { SystemName = Name, Description = Description, CameraID = inSight.CameraID, IsMaster = inSight.IsMaster, MasterMAC = MasterCamera.MACAddress };
                inSight.Device.System = inSight.IsMaster ? store_ : null;
            }
        }

        public void RemoveCamera(string ipAddress, bool wait)
        {
            var inSight = InSights.FirstOrDefault(i => i.IPAddress == ipAddress) as ClassInSight;
            if (inSight == null)
                throw new ArgumentException("No camera " + ipAddress + " in this system");
            inSight.Device.Member = null;
            inSight.Device.System = null;
            inSight.Disconnect();
            InSights.Remove(inSight);
        }

        public void ResetSystem(bool wait)
        {
            InSights.ForEach(i => i.LiveAcquisition = false);
            store_.ResetRequired = false;
        }

        /// <summary>
        /// Applies the pending settings. A new communication protocol or gateway needs a reset.
        /// </summary>
        public void UpdateSettings()
        {
            if (PendingSettings.CommunicationProtocol.ComProtocol != store_.Settings.CommunicationProtocol.ComProtocol)
                store_.ResetRequired = true;
            foreach (ClassInSight inSight in InSights)
            {
                if (inSight.ApplyGateway())
                    store_.ResetRequired = true;
            }
            store_.Settings = new JSensor(PendingSettings);
        }

        public void ConfigurePlcProtocolCommunication()
        {
            // The stand-in cameras have no PLC link to configure.
        }

        public void AddRecipe(string name, string description, int calibrationIndex, RecipeConfigurations configuration, string customInspectionJobTemplatePath)
        {
            if (Recipes.Count >= Capacity)
                throw new OutOfRecipeStorageException("No room for recipe " + name);
            var recipe = new ClassRecipe { Name = name, Description = description, CalibrationIndex = calibrationIndex };
            recipe.Configure(configuration, InSights.Count);
            Recipes.Add(recipe);
        }

        public void LoadRecipe(ClassRecipe recipe, bool wait)
        {
            if (!Recipes.Contains(recipe))
                throw new ArgumentException("Unknown recipe " + recipe?.Name);
            store_.SelectedRecipe = recipe.Name;
            RecipeLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void SaveRecipe(ClassRecipe recipe)
        {
            int index = Recipes.FindIndex(r => r.Name == recipe.Name);
            if (index < 0)
                throw new ArgumentException("Unknown recipe " + recipe.Name);
            Recipes[index] = recipe;
        }

        public ClassRecipe SaveAsRecipe(ClassRecipe recipe, string name, string description, int calibrationIndex)
        {
            if (Recipes.Count >= Capacity)
                throw new OutOfRecipeStorageException("No room for recipe " + name);
            var copy = recipe.Copy();
            copy.Name = name;
            copy.Description = description;
            copy.CalibrationIndex = calibrationIndex;
            Recipes.Add(copy);
            return copy;
        }

        public void RemoveRecipe(ClassRecipe recipe)
        {
            Recipes.Remove(recipe);
            if (SelectedRecipe == null)
                store_.SelectedRecipe = Recipes.FirstOrDefault()?.Name;
        }

        public bool ValidateRecipeConfiguration(RecipeConfigurations configuration)
        {
            if (configuration.ToString().StartsWith("OneCamera"))
                return InSights.Count == 1;
            if (configuration.ToString().StartsWith("TwoCameras"))
                return InSights.Count == 2;
            return true;
        }

        public void SetDefaultConfiguration(object owner)
        {
            SetConfiguration(RecipeConfigurations.Default, owner, null);
        }

        public void SetCustomConfiguration(string path, object owner)
        {
            SetConfiguration(RecipeConfigurations.Custom, owner, null);
            SelectedRecipe.CustomConfigurationPath = path;
        }

        public void SetConfiguration(RecipeConfigurations configuration, object owner, object callback)
        {
            SelectedRecipe.Configure(configuration, InSights.Count);
        }

        public bool CheckSpaceForRecipe()
        {
            return Recipes.Count <= Capacity;
        }

        public void MoveRecipesToJobServer() { store_.RecipesOnJobServer = true; }
        public void MoveRecipesToInsight() { store_.RecipesOnJobServer = false; }
        public void CreateRootFoldersForJobServer() { AddRootFolder(PendingSettings.JobServer.Directory); }
        public void RemoveRootFoldersForJobServer() { store_.RootFolders.Remove(store_.Settings.JobServer.Directory); }
        public void CreateRootFoldersForImageLogging() { AddRootFolder("ImageLogging"); }
        public void CreateRootFoldersForDataLogging() { AddRootFolder("DataLogging"); }

        private void AddRootFolder(string folder)
        {
            if (!store_.RootFolders.Contains(folder))
                store_.RootFolders.Add(folder);
        }

        /// <summary>Writes the system as JSON into the folder; a failure raises BackupFailed.</summary>
        public void Backup(string directory)
        {
            try
            {
                var backup = new SystemBackup
                {
                    Name = Name,
                    Description = Description,
                    System = store_,
                    Cameras = InSights.Cast<ClassInSight>().Select(i => new CameraBackup
                    {
                        MAC = i.MACAddress, CameraID = i.CameraID, IsMaster = i.IsMaster, Store = i.Device.Store,
                        IPAddress = i.Device.IPAddress, SubnetMask = i.Device.SubnetMask, Gateway = i.Device.Gateway
                    }).ToList()
                };
                Directory.CreateDirectory(directory);
                File.WriteAllText(Path.Combine(directory, SystemBackup.FileName), JsonConvert.SerializeObject(backup, Formatting.Indented));
            }
            catch (Exception)
            {
                BackupFailed?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Reads the backup into the sensor. When a camera's address differs from the backup's,
        /// the callback, if given, is asked once whether the backed-up network settings return.
        /// </summary>
        internal void Restore(SystemBackup backup, Func<bool> overwriteIPAddress)
        {
            bool overwrite = InSights.Any(i => backup.Cameras.Any(c => c.MAC == i.MACAddress && c.IPAddress != i.IPAddress)) && overwriteIPAddress != null && overwriteIPAddress();
            store_.Recipes.Clear();
            store_.Recipes.AddRange(backup.System.Recipes);
            store_.SelectedRecipe = backup.System.SelectedRecipe;
            store_.RecipesOnJobServer = backup.System.RecipesOnJobServer;
            PendingSettings = new JSensor(backup.System.Settings);
            foreach (ClassInSight inSight in InSights)
            {
                var camera = backup.Cameras.FirstOrDefault(c => c.MAC == inSight.MACAddress);
                if (camera != null)
                    inSight.Device.Store = camera.Store;
                if (camera != null && overwrite)
                {
                    inSight.Device.IPAddress = camera.IPAddress;
                    inSight.Device.SubnetMask = camera.SubnetMask;
                    inSight.Device.Gateway = camera.Gateway;
                }
            }
        }
    }

    internal class SystemBackup
    {
        internal const string FileName = "AlignSystemBackup.json";
        public string Name { get; set; }
        public string Description { get; set; }
        public Cognex.InSight.SystemStore System { get; set; }
        public List<CameraBackup> Cameras { get; set; }
    }

    internal class CameraBackup
    {
        public string MAC { get; set; }
        public int CameraID { get; set; }
        public bool IsMaster { get; set; }
        public Cognex.InSight.CameraStore Store { get; set; }
        public string IPAddress { get; set; }
        public string SubnetMask { get; set; }
        public string Gateway { get; set; }
    }
}

namespace Cognex.Alignment.AlignSensorClasses
{
    using Cognex.AlignSensorClasses;

    public class Factory
    {
        /// <summary>Builds the sensor of the system that holds the camera at the address.</summary>
        public IAlignmentSensor LoadSensor(string ipAddress)
        {
            var world = StandInWorld.Current;
            var device = world.Find(ipAddress);
            if (device?.Member == null)
                throw new Exception("No align system holds a camera at " + ipAddress);
            return ClassSensor.Load(world.Devices.Where(d => d.Member?.MasterMAC == device.Member.MasterMAC).ToList());
        }
    }
}
