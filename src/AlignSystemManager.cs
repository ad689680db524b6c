/*
 * Keeps a list of align systems built from sensors found by an internal sensor manager, plus one
 * selected system, and raises events when systems are added, removed, cleared, selected or
 * refreshed. The constructor builds the service graph once, and every later operation goes through
 * sensorManager_. A refresh disconnects and clears the current systems, asks the sensor manager to
 * refresh, and rebuilds the list in a one-shot RefreshReady handler that also restores the earlier
 * selection. New systems come from unused camera network infos or from a restore path; both
 * register the sensor with the manager, add the system to the list and select it.
 */
using AlignSensorClasses.Wrappers;
using Cognex.AlignSensorClasses;
using Cognex.AlignSensorClasses.Interfaces;
using Cognex.AlignSensorClasses.Services;
using Cognex.AlignSensorClasses.Wrappers;
using Cognex.AlignmentSDK.Exceptions;
using Cognex.AlignmentSDK.Interfaces;
using Cognex.InSight;
using Cognex.InSight.Net;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace Cognex.AlignmentSDK
{
    public partial class AlignSystemManager : IAlignSystemManager, IDisposable
    {
        public event EventHandler<IAlignSystem> SelectedAlignSystemChanged;
        public event EventHandler<IAlignSystem> AlignSystemAdded;
        public event EventHandler<IAlignSystem> AlignSystemRemoved;
        public event EventHandler AlignSystemsCleared;
        public event IAlignSystemRefreshedEventHandler AlignSystemRefreshed;

        /// <summary>
        /// The list is created before the services so that AlignSystems is never null, even while
        /// InitializeServices runs.
        /// </summary>
        public AlignSystemManager()
        {
            alignSystems_ = new List<IAlignSystem>();
            InitializeServices();
        }

        /// <summary>
        /// The order matters because later services take earlier ones as constructor arguments. The
        /// whitelist and model services need their loaders, the protocol configurator needs the
        /// native client, and the sensor manager needs six of the services built above it.
        /// </summary>
        private void InitializeServices()
        {
            fileService_ = new FileService();
            nativeClientService_ = new CvsNativeClientService();
            macAddressListLoaderService_ = new MacAddressListLoaderService();
            modelListLoaderService_ = new ModelListLoaderService();
            cameraWhiteListService_ = new CameraWhiteListService(macAddressListLoaderService_);
            cameraModelService_ = new CameraModelService(modelListLoaderService_);
            applicationSettings_ = new ApplicationSettings();
            plcProtocolConfigurator_ = new PlcProtocolConfigurator(nativeClientService_);
            sensorManager_ = new SensorManager(plcProtocolConfigurator_, applicationSettings_, fileService_, nativeClientService_, cameraWhiteListService_, cameraModelService_);
            restoreService_ = new RestoreService(sensorManager_);
        }

        /// <summary>
        /// The returned task completes inside the RefreshReady handler, not when this method
        /// returns. Exceptions thrown before the refresh is started are stored on the task instead
        /// of being thrown to the caller. When given, autoResetEvent is signalled once the list has
        /// been rebuilt.
        /// </summary>
        private Task<bool> RefreshCameraListTaskWrapper(AutoResetEvent autoResetEvent = null, params object[] parameters)
        {
            TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>(false);
            EventHandler callback = null;
            // The selection and its connection state are captured first because the selection is
            // set to null further down, before the refresh.
            IAlignSystem oldSelectedAlignSystem = SelectedAlignSystem;
            bool oldSelectedAlignSystemWasConnected = SelectedAlignSystem?.IsConnected ?? false;

            try
            {
                // The handler unsubscribes itself first, so it runs at most once per refresh and
                // is not invoked again by later refreshes.
                callback = new EventHandler((sender, e) =>
                {
                    sensorManager_.RefreshReady -= callback;
                    foreach (IAlignmentSensor alignSensor in sensorManager_.Sensors)
                    {
                        // A sensor whose master camera address does not parse as an IP is skipped
                        // and does not appear in AlignSystems.
                        if (IPAddress.TryParse(alignSensor.MasterCamera.IPAddress, out _))
                        {
                            // The sensor is connected only long enough to build its AlignSystem
                            // and is always disconnected afterwards, even if it was connected
                            // before. Each listed system therefore starts out disconnected.
                            bool wasAlreadyConnected = alignSensor.IsConnected;

                            if (!wasAlreadyConnected)
                                alignSensor.Connect();

                            // Passing false keeps the selection unchanged while the list fills.
                            // AddAlignSystem silently drops systems with no cameras or no name.
                            this.AddAlignSystem(new AlignSystem(alignSensor), false);

                            alignSensor.Disconnect();
                        }
                    }

                    // Finding the old selection depends on AlignSystem.Equals matching a freshly
                    // built instance. If nothing matches, the selection stays null and
                    // SelectedAlignSystemChanged is raised with null.
                    IAlignSystem oldAlignSystem = AlignSystems.Where(a => a.Equals(oldSelectedAlignSystem)).FirstOrDefault();
                    this.SelectedAlignSystem = oldAlignSystem;

                    // Only a system that was connected before the refresh is reconnected, so an
                    // unconnected selection stays unconnected.
                    if (oldAlignSystem != null && oldSelectedAlignSystemWasConnected)
                        SelectedAlignSystem.Connect();

                    // The wait handle is set before the task completes, and both happen before
                    // AlignSystemRefreshed is raised.
                    autoResetEvent?.Set();

                    tcs.SetResult(true);

                    AlignSystemRefreshed?.Invoke(this, this.AlignSystems, SelectedAlignSystem);
                });

                // Every existing system is disconnected before the list is cleared, because the
                // rebuilt list holds new AlignSystem instances.
                foreach (IAlignSystem alignSystem in AlignSystems)
                {
                    alignSystem.Disconnect();
                }

                SelectedAlignSystem = null;
                this.ClearAlignSystems();

                // The handler is subscribed before Refresh is called, so a ready signal raised
                // during Refresh is not missed.
                sensorManager_.RefreshReady += callback;
                sensorManager_.Refresh();
            }
            catch (AlignSensorClasses.Exceptions.InvalidFirmwareException ex)
            {
                // The handler is unsubscribed so that it cannot fire on a later refresh. The
                // library's firmware exception is translated into the SDK type, while any other
                // exception is stored unchanged.
                sensorManager_.RefreshReady -= callback;
                tcs.SetException(new Exceptions.InvalidFirmwareException(ex.Message));
            }
            catch (Exception ex)
            {
                sensorManager_.RefreshReady -= callback;
                tcs.SetException(ex);
            }

            return tcs.Task;
        }

        /// <summary>
        /// AlignSystemRemoved is raised for each system before the list is emptied, then
        /// AlignSystemsCleared is raised with null event args. Systems are neither disconnected nor
        /// removed from the sensor manager here.
        /// </summary>
        private void ClearAlignSystems()
        {
            foreach (IAlignSystem alignSystem in AlignSystems)
            {
                this.AlignSystemRemoved?.Invoke(this, alignSystem);
            }

            alignSystems_.Clear();
            this.AlignSystemsCleared?.Invoke(this, null);
        }

        /// <summary>
        /// The blocking entry point; it shares the same wrapper as the async variant, so both
        /// rebuild the list in the same way.
        /// </summary>
        public void RefreshCameraLists()
        {
            TaskHelper.WaitOnTaskWithoutBlockingUI(RefreshCameraListTaskWrapper);
        }

        public async Task<bool> RefreshCameraListsAsync()
        {
            return await TaskHelper.AwaitTaskAsync(RefreshCameraListTaskWrapper);
        }

        /// <summary>
        /// Each call projects the sensor manager's current unused hosts into new CameraNetworkInfo
        /// objects, so the returned list is a snapshot that later refreshes do not change.
        /// </summary>
        public List<ICameraNetworkInfo> GetUnusedCameraInfos()
        {
            var hosts = sensorManager_.UnusedHosts.Select(host => new CameraNetworkInfo(host.Name, host.IPAddress, host.SubnetMask,
                                                                                        host.DefaultGateway, host.DnsServer, host.DomainName,
                                                                                        host.IsDhcpEnabled, host.MacAddress));

            return hosts.ToList<ICameraNetworkInfo>();
        }

        /// <summary>
        /// Same projection as GetUnusedCameraInfos, applied to hosts the sensor manager reports as
        /// misconfigured.
        /// </summary>
        public List<ICameraNetworkInfo> GetMisconfiguredCameraInfos()
        {
            var hosts = sensorManager_.MisconfiguredHosts.Select(host => new CameraNetworkInfo(host.Name, host.IPAddress, host.SubnetMask,
                                                                                               host.DefaultGateway, host.DnsServer, host.DomainName,
                                                                                               host.IsDhcpEnabled, host.MacAddress));
            return hosts.ToList<ICameraNetworkInfo>();
        }

        /// <summary>
        /// Rejects cameras that already belong to a system, finds the host by IP string in the
        /// unused list and then in the misconfigured list, and forwards the new settings. A null
        /// DNS or gateway is passed as IPAddress.Any.
        /// </summary>
        public void ConfigureCameraInfo(ICameraNetworkInfo cameraInfo,
                                        string newName,
                                        IPAddress newIPAddress,
                                        IPAddress newSubnetMask,
                                        out bool manualPowerCycleRequired,
                                        string newDomainName = "",
                                        IPAddress DNS = null,
                                        IPAddress gateway = null,
                                        bool dhcp = false)
        {
            if (cameraInfo == null)
                throw new ArgumentNullException(nameof(cameraInfo));
            if (cameraInfo is IAlignCamera)
                throw new NotSupportedException($"{cameraInfo.Name} is already a configured IAlignCamera. It is not allowed to change the ICameraNetworkInfo settings for a configured IAlignCamera");

            // The out parameter gets a default value first; the sensor manager call assigns its
            // final value.
            manualPowerCycleRequired = false;

            if (cameraInfo == null)
                throw new ArgumentNullException(nameof(cameraInfo));

            IHostSensor sensorHost = sensorManager_.GetHostFromUnusedHostList(cameraInfo.IPAddress.ToString());
            if (sensorHost == null)
            {
                sensorHost = sensorManager_.GetHostFromMisconfiguredHostList(cameraInfo.IPAddress.ToString());
            }

            // Thrown only when the IP is in neither the unused list nor the misconfigured list.
            if (sensorHost == null)
                throw new NullReferenceException("No camera with the given IP-Address was found in the Unused Camera list");

            sensorManager_.ChangeHostSensorNetworkSettings(sensorHost,
                newName,
                newIPAddress,
                newSubnetMask,
                out manualPowerCycleRequired,
                newDomainName,
                DNS ?? IPAddress.Any,
                gateway ?? IPAddress.Any,
                dhcp);
        }

        /// <summary>
        /// Performs the same lookup as ConfigureCameraInfo, but each list search runs through
        /// Task.Run, off the calling context. Unlike the synchronous version, it does not reject an
        /// IAlignCamera argument. The sensor manager's result is wrapped in a
        /// ConfigureCameraNetworkInfoResult.
        /// </summary>
        public async Task<IConfigureCameraNetworkInfoResult> ConfigureCameraInfoAsync(ICameraNetworkInfo cameraInfo,
                                                                                      string newName,
                                                                                      IPAddress newIPAddress,
                                                                                      IPAddress newSubnetMask,
                                                                                      string newDomainName = "",
                                                                                      IPAddress DNS = null,
                                                                                      IPAddress gateway = null,
                                                                                      bool dhcp = false)
        {
            if (cameraInfo == null)
                throw new ArgumentNullException(nameof(cameraInfo));

            IHostSensor sensorHost = (await Task.Run(() => { return sensorManager_.GetHostFromUnusedHostList(cameraInfo.IPAddress.ToString()); }));
            if (sensorHost == null)
            {
                sensorHost = (await Task.Run(() => { return sensorManager_.GetHostFromMisconfiguredHostList(cameraInfo.IPAddress.ToString()); }));
            }

            if (sensorHost == null)
                throw new NullReferenceException("No camera with the given IP-Address was found in the Unused Camera list");

            SensorManager.ChangeHostSensorNetworkSettingsResult result = await sensorManager_.ChangeHostSensorNetworkSettingsAsync(sensorHost,
                                                                                                                                   newName,
                                                                                                                                   newIPAddress,
                                                                                                                                   newSubnetMask,
                                                                                                                                   newDomainName,
                                                                                                                                   DNS ?? IPAddress.Any,
                                                                                                                                   gateway ?? IPAddress.Any,
                                                                                                                                   dhcp);
            return new ConfigureCameraNetworkInfoResult(result);
        }

        /// <summary>
        /// Membership is decided by the IP string, so a null camInfo or null IPAddress throws
        /// instead of returning false.
        /// </summary>
        public bool InMisconfiguredCameraInfos(ICameraNetworkInfo camInfo)
        {
            return sensorManager_.InMisconfiguredHostList(camInfo.IPAddress.ToString());
        }

        public bool InUnusedCameraInfos(ICameraNetworkInfo camInfo)
        {
            return sensorManager_.InUnusedHostList(camInfo.IPAddress.ToString());
        }

        /// <summary>
        /// Builds a new sensor from one or two unused cameras, creates it on the device, registers
        /// it with the sensor manager and adds it to the list as the selected system. Library
        /// exceptions for recipe storage, an existing connection or invalid firmware are translated
        /// into SDK types; other exceptions propagate unchanged.
        /// </summary>
        public IAlignSystem NewAlignSystem(string name, string description, List<ICameraNetworkInfo> camInfo)
        {
            try
            {
                if (sensorManager_ == null)
                    throw new NullReferenceException("Internal sensor manager is null");
                if (camInfo == null)
                    throw new ArgumentNullException(nameof(camInfo));
                if (string.IsNullOrEmpty(name))
                    throw new ArgumentNullException("name cannot be empty");

                // For example, three infos are rejected here, before any sensor object is created.
                if (camInfo.Count > 2)
                    throw new NotSupportedException("camInfo is not allowed to hold more than 2 ICameraNetworkInfo items. An AlignSystem may only consist of maximum 2 AlignCameras");

                ClassSensor alignSensor = new ClassSensor(plcProtocolConfigurator_,
                                                          applicationSettings_,
                                                          fileService_,
                                                          nativeClientService_,
                                                          cameraWhiteListService_,
                                                          cameraModelService_)
                {
                    Name = name,
                    Description = description ?? ""
                };

                IPAddress masterIPAddress = null;

                for (int i = 0; i < camInfo.Count; i++)
                {
                    var cameraInfo = camInfo[i];

                    if (cameraInfo?.IPAddress == null)
                        throw new Exception("Not a valid IP address");

                    // The ID is read before the camera is added, so each camera gets the sensor's
                    // free ID at that point.
                    int cameraID = alignSensor.FreeCameraID;

                    CvsHostSensor unusedHostSensor = sensorManager_.UnusedHosts
                                                                   .Where(uh => uh.IPAddress == cameraInfo.IPAddress)
                                                                   .FirstOrDefault();

                    //when unused host is not found assume camera is already in use which is not supported
                    if (unusedHostSensor == null)
                    {
                        // This search only produces a more specific message; the camera is
                        // rejected either way.
                        foreach (IAlignSystem existingAlignSystem in AlignSystems)
                        {
                            IAlignCamera cameraAlreadyInUse = existingAlignSystem.Cameras
                                                                         .Where(c => c.IPAddress.ToString() == cameraInfo.IPAddress.ToString())
                                                                         .FirstOrDefault();
                            if (cameraAlreadyInUse != null)
                            {
                                throw new Exception($"{cameraInfo.IPAddress} is already part of AlignSystem {existingAlignSystem.Name}");
                            }
                        }

                        throw new Exception($"{cameraInfo.IPAddress} seems to already be in use by an existing AlignSystem");
                    }

                    CvsHostSensorWrapper hostSensorWrapper = new CvsHostSensorWrapper(unusedHostSensor);
                    ClassInSight inSight = new ClassInSight(new InSightSensorWrapper(new CvsInSight()),
                                                            applicationSettings_,
                                                            nativeClientService_,
                                                            hostSensorWrapper,
                                                            cameraID);

                    alignSensor.AddCamera(inSight);

                    // The count is 1 only right after the first camera is added, so with two infos
                    // the first becomes master and the second does not.
                    if (alignSensor.InSights.Count == 1)
                    {
                        alignSensor.InSights[0].IsMaster = true;
                        IPAddress.TryParse(alignSensor.InSights[0].IPAddress, out masterIPAddress);
                    }
                }

                // Reached with an empty camInfo list, because the loop then never runs.
                if (alignSensor.InSights.Count == 0)
                    throw new Exception("IAlignSystem had no IAlignCamera");

                // The device-side creation comes before registration, so a failure in CreateNew
                // leaves the sensor manager and the list unchanged.
                alignSensor.CreateNew();
                sensorManager_.AddSensor(alignSensor);

                IAlignSystem alignSystem = new AlignSystem(alignSensor);

                // The reboot happens before the system is added and selected, so subscribers see
                // the system only after the reboot has been requested.
                if (alignSensor.IsSystemResetRequired)
                    alignSystem.Reboot();

                AddAlignSystem(alignSystem, true);
                return alignSystem;
            }
            catch (AlignSensorClasses.Exceptions.OutOfRecipeStorageException)
            {
                throw new OutOfRecipeStorageException("");
            }
            catch (CvsSensorAlreadyConnectedException ex)
            {
                throw new AlreadyConnectedException(ex.Message);
            }
            catch (AlignSensorClasses.Exceptions.InvalidFirmwareException ex)
            {
                throw new Exceptions.InvalidFirmwareException(ex.Message);
            }
        }

        /// <summary>
        /// Builds a sensor from a restore file instead of from camera infos. After the restore it
        /// checks recipe space, then creates, registers, optionally reboots and selects the system
        /// in the same order as the other overload.
        /// </summary>
        public IAlignSystem NewAlignSystem(string restorePath)
        {
            try
            {
                if (sensorManager_ == null)
                    throw new NullReferenceException("Internal sensor manager is null");
                if (string.IsNullOrEmpty(restorePath))
                    throw new ArgumentNullException(nameof(restorePath));

                ClassSensor alignSensor = new ClassSensor(plcProtocolConfigurator_,
                                                          applicationSettings_,
                                                          fileService_,
                                                          nativeClientService_,
                                                          cameraWhiteListService_,
                                                          cameraModelService_);

                // A full refresh runs first, so existing systems are disconnected and rebuilt as
                // new instances before the restore uses the sensor manager's host lists.
                RefreshCameraLists();
                RestoreService restoreService = new RestoreService(sensorManager_);
                // The callback always returns true, so the restore never stops at that prompt.
                restoreService.RestoreSensor(alignSensor, restorePath, () => { return true; }, null);

                if (alignSensor.InSights.Count == 0)
                    throw new Exception("Unable to populate cameras for IAlignSystem");

                // When space is lacking, the sensor is removed from the manager, with any error
                // ignored, before the SDK storage exception is thrown.
                if (!alignSensor.CheckSpaceForRecipe())
                {
                    try
                    {
                        sensorManager_.RemoveSensor(alignSensor);
                    }
                    catch { }

                    throw new OutOfRecipeStorageException("");
                }

                // The recipe count decides the argument passed to Create: true when the restore
                // produced at least one recipe.
                alignSensor.Create(alignSensor.Recipes.Count > 0);
                sensorManager_.AddSensor(alignSensor);

                IAlignSystem alignSystem = new AlignSystem(alignSensor);

                if (alignSensor.IsSystemResetRequired)
                    alignSystem.Reboot();

                AddAlignSystem(alignSystem, true);
                return alignSystem;
            }
            catch (AlignSensorClasses.Exceptions.OutOfRecipeStorageException)
            {
                throw new OutOfRecipeStorageException("");
            }
            catch (OutOfRecipeStorageException ex)
            {
                throw ex;
            }
            catch (CvsSensorAlreadyConnectedException ex)
            {
                throw new AlreadyConnectedException(ex.Message);
            }
            catch (AlignSensorClasses.Exceptions.InvalidFirmwareException ex)
            {
                throw new Exceptions.InvalidFirmwareException(ex.Message);
            }
        }

        /// <summary>
        /// Null, camera-less and unnamed systems, and systems whose properties throw, are ignored
        /// without an event. There is no duplicate check, so a system already in the list is added
        /// again.
        /// </summary>
        public void AddAlignSystem(IAlignSystem alignSystem, bool makeSelected)
        {
            try
            {
                if (alignSystem == null)
                    return;
                if (alignSystem.Cameras.Count == 0)
                    return;
                if (string.IsNullOrEmpty(alignSystem.Name))
                    return;
            }
            catch //in case of exceptions
            {
                return;
            }

            alignSystems_.Add(alignSystem);
            this.AlignSystemAdded?.Invoke(this, alignSystem);

            // Selection happens after AlignSystemAdded, so subscribers see the addition before the
            // selection change.
            if (makeSelected)
                SelectedAlignSystem = alignSystem;
        }

        /// <summary>
        /// Only AlignSystem instances are handled. The steps run in this order: remove the system
        /// itself, remove its sensor from the manager, drop it from the list, raise the event, then
        /// reselect. Because exceptions are swallowed, a failure leaves the earlier steps done and
        /// skips the later ones.
        /// </summary>
        public void RemoveAlignSystem(IAlignSystem alignSystem)
        {
            try
            {
                AlignSystem alignSystemImpl = alignSystem as AlignSystem;
                if (alignSystemImpl == null)
                    return;

                // This is checked before removal because the system must still be compared with
                // the current selection.
                bool isCurrentlyActiveSystem = (this.selectedAlignSystem_ == alignSystem);

                alignSystem.Remove();
                sensorManager_.RemoveSensor(alignSystemImpl.GetImpl());
                alignSystems_.Remove(alignSystem);

                this.AlignSystemRemoved?.Invoke(this, alignSystem);

                // The first remaining system becomes selected, or null when the list is now empty.
                if (isCurrentlyActiveSystem)
                    SelectedAlignSystem = AlignSystems.FirstOrDefault();
            }
            catch { } //try to delete the system but catch any exceptions. Possible exceptions include delete before having an established connection
        }

        /// <summary>
        /// A read-only view over the live list, so callers see later changes but cannot modify the
        /// list.
        /// </summary>
        public ReadOnlyCollection<IAlignSystem> AlignSystems { get { return alignSystems_.AsReadOnly(); } }
        /// <summary>
        /// A value that is not in the list is ignored and no event is raised. Null is accepted to
        /// clear the selection, and setting the same value again still raises the event.
        /// </summary>
        public IAlignSystem SelectedAlignSystem
        {
            get { return selectedAlignSystem_; }
            set
            {
                if (value != null && !alignSystems_.Contains(value))
                    return;

                selectedAlignSystem_ = value;
                this.SelectedAlignSystemChanged?.Invoke(this, selectedAlignSystem_);
            }
        }

        /// <summary>
        /// Disconnects each system and ignores any failures, then clears the selection. The list
        /// itself and event subscribers are left in place. disposedValue turns repeated calls into
        /// no-ops.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    foreach (var alignSystem in alignSystems_)
                    {
                        try
                        {
                            alignSystem.Disconnect();
                        }
                        catch { continue; }
                    }

                    selectedAlignSystem_ = null;
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private IFileService fileService_;
        private INativeClientService nativeClientService_;
        private IMacAddressListLoaderService macAddressListLoaderService_;
        private IModelListLoaderService modelListLoaderService_;
        private ICameraWhiteListService cameraWhiteListService_;
        private ICameraModelService cameraModelService_;
        private IApplicationSettings applicationSettings_;
        private IPlcProtocolConfigurator plcProtocolConfigurator_;
        /// <summary>
        /// The single source of sensors and host lists; every create, refresh, configure and remove
        /// call goes through it.
        /// </summary>
        private ISensorManager sensorManager_;
        private IRestoreService restoreService_;
        /// <summary>
        /// Owned by this class; it changes only through AddAlignSystem, RemoveAlignSystem and
        /// ClearAlignSystems.
        /// </summary>
        private List<IAlignSystem> alignSystems_;
        /// <summary>
        /// Is either null or an element of alignSystems_, as enforced by the SelectedAlignSystem
        /// setter.
        /// </summary>
        private IAlignSystem selectedAlignSystem_;
        private bool disposedValue;
    }
}
