// Stand-in for the interfaces of the camera vendor's align-sensor library (no package serves it):
// the members that the library's callers use.
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Cognex.Alignment.AlignSensorClasses.Enums;
using Cognex.Alignment.AlignSensorClasses.Interfaces;
using Cognex.AlignSensorClasses.Enums;
using Cognex.InSight;
using Cognex.InSight.Controls.Display;
using Cognex.InSight.Net;

namespace Cognex.AlignSensorClasses
{
    public interface JCamera
    {
        bool IsRobotMounted { get; set; }
    }

    public interface IAlignmentSensor
    {
        event EventHandler RecipeLoaded;

        string Name { get; set; }
        string Description { get; set; }
        List<Interfaces.IInSight> InSights { get; }
        Interfaces.IInSight MasterCamera { get; }
        bool IsConnected { get; }
        bool IsSystemResetRequired { get; }
        List<ClassRecipe> Recipes { get; }
        ClassRecipe SelectedRecipe { get; }

        bool RunUncalibrated { get; set; }
        bool UseMovableOrigin { get; set; }
        bool UseShuttledCameras { get; set; }
        JJobServer JobServerSettings { get; }
        JLogImageFtp LogImageFtp { get; }
        JLogDataFtp LogDataFtp { get; }
        JSNTPSettings SNTPSettings { get; }
        JSlmpConfiguration SlmpConfiguration { get; }
        CommunicationProtocol ComProtocol { get; set; }
        int ComPort { get; set; }
        bool MessageLenghtHeader { get; set; }

        void Connect();
        void Disconnect();
        void ResetSystem(bool wait);
        void RemoveCamera(string ipAddress, bool wait);
        void AddRecipe(string name, string description, int calibrationIndex, RecipeConfigurations configuration, string customInspectionJobTemplatePath);
        void LoadRecipe(ClassRecipe recipe, bool wait);
        void SaveRecipe(ClassRecipe recipe);
        ClassRecipe SaveAsRecipe(ClassRecipe recipe, string name, string description, int calibrationIndex);
        void RemoveRecipe(ClassRecipe recipe);
        bool ValidateRecipeConfiguration(RecipeConfigurations configuration);
        void SetDefaultConfiguration(object owner);
        void SetCustomConfiguration(string path, object owner);
        void SetConfiguration(RecipeConfigurations configuration, object owner, object callback);
        void Backup(string directory);
        bool CheckSpaceForRecipe();
        void ConfigurePlcProtocolCommunication();
        void UpdateSettings();
    }
}

namespace Cognex.AlignSensorClasses.Interfaces
{
    public interface IInSight : JCamera
    {
        string Name { get; }
        string IPAddress { get; }
        string SubnetMask { get; }
        string DefaultGateway { get; set; }
        string DnsServer { get; }
        string DomainName { get; }
        bool IsDhcpEnabled { get; }
        string MACAddress { get; }
        string Firmware { get; }
        bool PassiveTransfer { get; set; }
        bool IsMaster { get; set; }
        bool IsConnected { get; }
        bool SoftOnline { get; }
        bool LiveAcquisition { get; set; }
        ClassCustomCalibration CustomCalibration { get; }
        global::AlignSensorClasses.Wrappers.InSightSensorWrapper InSightSensor { get; }
        ClassTimeZones TimeZones { get; }

        void Connect();
        void Disconnect();
        void Online(bool online);
        void ManualAcquire();
        void SendImageToInsight(string fileName);
        void SaveImage(string fileName);
        FeatureType GetFeatureType(int featureID);
        void SetFeatureType(int featureID, FeatureType featureType);
        void ClickButton(string name);
        ITargetInfo GetTargetInfo(int featureID);
        void StartEditRegion(CvsInSightDisplay display, int featureID, DisplayRegionType regionType, object a, string b, object c, string d);

        float GetValueAsFloat(string cell);
        CvsCheckBox GetCheckBox(string cell);
        CvsListBox GetListBox(string cell);
        void SetCheckBox(string cell, bool value);
        void SetListBoxIndex(string cell, int index);

        float GetContrastThreshold(int featureID);
        void SetContrastThreshold(int featureID, float value, bool wait);
        float GetAngleRange(int featureID);
        void SetAngleRange(int featureID, float value, bool wait);
        float GetPatternAcceptThreshold(int featureID);
        void SetPatternAcceptThreshold(int featureID, float value, bool wait);
        float GetNominalScale(int featureID);
        void SetNominalScale(int featureID, float value, bool wait);
        float GetClutterInScore(int featureID);
        void SetClutterInScore(int featureID, bool value, bool wait);

        int GetCornerAcceptThreshold(int featureID, int edgeID);
        void SetCornerAcceptThreshold(int featureID, int value, int edgeID, bool wait);
        CornerPolarity GetCornerPolarity(int featureID, int edgeID);
        void SetCornerPolarity(int featureID, CornerPolarity value, int edgeID, bool wait);
        int GetEdgeWidth(int featureID, int edgeID);
        void SetEdgeWidth(int featureID, int value, int edgeID, bool wait);
        CornerFindBy GetCornerFindBy(int featureID, int edgeID);
        void SetCornerFindBy(int featureID, CornerFindBy value, int edgeID, bool wait);
    }

    public interface IHostSensor
    {
        string Name { get; }
        IPAddress IPAddress { get; }
        IPAddress SubnetMask { get; }
        IPAddress DefaultGateway { get; }
        IPAddress DnsServer { get; }
        string DomainName { get; }
        bool IsDhcpEnabled { get; }
        string MacAddress { get; }
    }

    public interface ISensorManager
    {
        event EventHandler RefreshReady;

        List<IAlignmentSensor> Sensors { get; }
        List<CvsHostSensor> UnusedHosts { get; }
        List<CvsHostSensor> MisconfiguredHosts { get; }

        void Refresh();
        IHostSensor GetHostFromUnusedHostList(string ipAddress);
        IHostSensor GetHostFromMisconfiguredHostList(string ipAddress);
        bool InUnusedHostList(string ipAddress);
        bool InMisconfiguredHostList(string ipAddress);
        void ChangeHostSensorNetworkSettings(IHostSensor host, string name, IPAddress ipAddress, IPAddress subnetMask, out bool manualPowerCycleRequired, string domainName, IPAddress dns, IPAddress gateway, bool dhcp);
        Task<Services.SensorManager.ChangeHostSensorNetworkSettingsResult> ChangeHostSensorNetworkSettingsAsync(IHostSensor host, string name, IPAddress ipAddress, IPAddress subnetMask, string domainName, IPAddress dns, IPAddress gateway, bool dhcp);
        void AddSensor(IAlignmentSensor sensor);
        void RemoveSensor(IAlignmentSensor sensor);
    }

    public interface IFileService { }
    public interface INativeClientService { }
    public interface IMacAddressListLoaderService { }
    public interface IModelListLoaderService { }
    public interface ICameraWhiteListService { }
    public interface ICameraModelService { }
    public interface IApplicationSettings { }
    public interface IPlcProtocolConfigurator { }
    public interface IRestoreService { }
}

namespace Cognex.Alignment.AlignSensorClasses.Interfaces
{
    public interface ITargetInfo
    {
        double X { get; }
        double Y { get; }
        double Angle { get; }
        double Score { get; }
    }

    internal class TargetInfo : ITargetInfo
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Angle { get; set; }
        public double Score { get; set; }
    }
}
