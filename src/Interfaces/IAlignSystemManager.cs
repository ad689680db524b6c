/*
 * Finds cameras and align systems on the network, and keeps the list of systems along with a
 * selected one. It raises events on selection, adding, removal, clearing and refresh. New systems
 * are built from camera infos or a restore path. Camera network settings can be rewritten, and
 * cameras that are unused or misconfigured can be listed and checked.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;
using System.Threading.Tasks;

namespace Cognex.AlignmentSDK.Interfaces
{
    /// <summary>
    /// The refresh event passes the whole system list and the selected system in one call.
    /// </summary>
    public delegate void IAlignSystemRefreshedEventHandler(object sender, ReadOnlyCollection<IAlignSystem> alignSystems, IAlignSystem selectedAlignSystem);

    public interface IAlignSystemManager
    {
        event EventHandler<IAlignSystem> SelectedAlignSystemChanged;
        event EventHandler<IAlignSystem> AlignSystemAdded;
        event EventHandler<IAlignSystem> AlignSystemRemoved;
        event EventHandler AlignSystemsCleared;
        event IAlignSystemRefreshedEventHandler AlignSystemRefreshed;

        ReadOnlyCollection<IAlignSystem> AlignSystems { get; }
        IAlignSystem SelectedAlignSystem { get; set; }

        /// <summary>
        /// The example program calls RefreshCameraLists before reading AlignSystems or
        /// GetUnusedCameraInfos. The task form reports its outcome as bool.
        /// </summary>
        void RefreshCameraLists();
        Task<bool> RefreshCameraListsAsync();
        List<ICameraNetworkInfo> GetUnusedCameraInfos();
        List<ICameraNetworkInfo> GetMisconfiguredCameraInfos();
        /// <summary>
        /// The synchronous form reports a needed power cycle through the out flag. The task form
        /// reports it in the result, along with Success. Domain defaults to "", DNS and gateway to
        /// null, and dhcp to false.
        /// </summary>
        void ConfigureCameraInfo(ICameraNetworkInfo cameraInfo, string newName, IPAddress newIPAddress, IPAddress newSubnetMask, out bool manualPowerCycleRequired, string newDomainName = "", IPAddress DNS = null, IPAddress gateway = null, bool dhcp = false);
        Task<IConfigureCameraNetworkInfoResult> ConfigureCameraInfoAsync(ICameraNetworkInfo cameraInfo, string newName, IPAddress newIPAddress, IPAddress newSubnetMask, string newDomainName = "", IPAddress DNS = null, IPAddress gateway = null, bool dhcp = false);
        bool InMisconfiguredCameraInfos(ICameraNetworkInfo camInfo);
        bool InUnusedCameraInfos(ICameraNetworkInfo camInfo);
        /// <summary>
        /// The example program passes the first two unused camera infos here when no system exists.
        /// </summary>
        IAlignSystem NewAlignSystem(string name, string description, List<ICameraNetworkInfo> camInfo);
        IAlignSystem NewAlignSystem(string restorePath);
        void AddAlignSystem(IAlignSystem alignSystem, bool makeSelected);
        void RemoveAlignSystem(IAlignSystem alignSystem);
    }
}
