/*
 * Holds the network settings of one camera and lets a caller wait until that camera shows up on
 * the network again after a manual power cycle. The settings are fixed by the internal constructor
 * and are read through public getters. Both wait methods require a MAC address and pass
 * NetworkMonitorFindCameraInfo to TaskHelper, with this object as its only parameter. The
 * synchronous wait pumps UI messages until it finishes, and the asynchronous wait returns a task
 * that is canceled when the token is. NetworkMonitorFindCameraInfo runs a CvsNetworkMonitor and
 * completes the shared source with true once a host with the same MAC address is reported.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using Cognex.AlignmentSDK.Interfaces;
using Cognex.InSight.Net;

namespace Cognex.AlignmentSDK
{
    public class CameraNetworkInfo : ICameraNetworkInfo
    {
        private string mName;
        private IPAddress mIPAddress;
        private IPAddress mSubnetMask;
        private IPAddress mGateway;
        private IPAddress mDNS;
        private string mDomain;
        /// <summary>
        /// This default never survives construction, because the only constructor always assigns
        /// IsDHCP.
        /// </summary>
        private bool mIsDHCP = true;
        private string mMacAddress;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CameraNetworkInfo(String name, IPAddress ip, IPAddress subnetMask, IPAddress gateway,
            IPAddress dns, string domain, bool isDHCP, string macAddress)
        {
            Name = name;
            IPAddress = ip;
            SubnetMask = subnetMask;
            // A null gateway or DNS server is stored as IPAddress.Any, so these two getters never
            // return null; the other arguments are kept as given.
            Gateway = gateway == null ? IPAddress.Any : gateway;
            DNS = dns == null ? IPAddress.Any : dns;
            Domain = domain;
            IsDHCP = isDHCP;
            MACAddress = macAddress;
        }

        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return mName;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                mName = value;
            }
        }

        public IPAddress IPAddress
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return mIPAddress;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                mIPAddress = value;
            }
        }

        public IPAddress SubnetMask
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return mSubnetMask;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                mSubnetMask = value;
            }
        }

        public IPAddress Gateway
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return mGateway;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                mGateway = value;
            }
        }

        public IPAddress DNS
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return mDNS;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                mDNS = value;
            }
        }

        public string Domain
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return mDomain;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                mDomain = value;
            }
        }

        public bool IsDHCP
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return mIsDHCP;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                mIsDHCP = value;
            }
        }

        public string MACAddress
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return mMacAddress;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                mMacAddress = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WaitOnManualPowerCycleToComplete(CancellationTokenSource cancellationTokenSource)
        {
            // The MAC address is the only key used to recognize the camera on the network, so
            // without one no host could ever match.
            if (String.IsNullOrEmpty(MACAddress))
                throw new NullReferenceException("No valid MAC address set");

            // The helper pumps UI messages every 10 ms until the source completes; if the token is
            // canceled, the source is canceled and reading its result throws, and a successful
            // boolean result is discarded here.
            TaskHelper.WaitOnTaskWithoutBlockingUI<Boolean>(NetworkMonitorFindCameraInfo, cancellationTokenSource, this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Task<Boolean> WaitOnManualPowerCycleToCompleteAsync(CancellationTokenSource cancellationTokenSource)
        {
            if (String.IsNullOrEmpty(MACAddress))
                throw new NullReferenceException("No valid MAC address set");

            // Nothing waits here: the returned task completes with true once the camera is found,
            // or is canceled when the token is canceled.
            return TaskHelper.EventToAsync<Boolean>(NetworkMonitorFindCameraInfo, cancellationTokenSource, this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Task<Boolean> NetworkMonitorFindCameraInfo(TaskCompletionSource<Boolean> tcs, CancellationTokenSource cancellationTokenSource,
            params object[] parameters)
        {
            // Exactly one argument is expected, and it must implement ICameraNetworkInfo. These
            // checks throw before any monitor is created, so on either wait path the exception
            // leaves the calling method directly instead of faulting the task.
            if ((parameters == null) || (parameters.Count() != 1))
                throw new ArgumentOutOfRangeException("parameters.Count is not 1");

            ICameraNetworkInfo cameraInfo = parameters[0] as ICameraNetworkInfo;
            if (cameraInfo == null)
                throw new ArgumentOutOfRangeException("cameraInfo is not an ICameraNetworkInfo");

            EventHandler callback = null;
            CvsNetworkMonitor monitor = new CvsNetworkMonitor();
            monitor.Scope = (CvsNetworkMonitorScope)1794;

            try
            {
                // The handler scans the whole host list on every change and compares MAC addresses
                // case-insensitively, so "0A" matches "0a".
                callback = (sender, e) =>
                {
                    foreach (CvsHostSensor host in monitor.Hosts)
                    {
                        if (host.MacAddress.ToLower() == cameraInfo.MACAddress.ToLower())
                        {
                            // The handler is detached and the monitor is disabled before the
                            // source is completed, so later change events no longer rerun the
                            // match.
                            monitor.HostsChanged -= callback;
                            monitor.Enabled = false;
                            try
                            {
                                // SetResult throws if the source has already finished, for example
                                // after a cancellation, so that error is swallowed.
                                tcs.SetResult(true);
                            }
                            catch (Exception)
                            {
                                // Do nothing
                            }
                            break;
                        }
                    }
                };

                // The handler is attached before the monitor is enabled and refreshed, so a host
                // reported by those calls still reaches it.
                monitor.HostsChanged += callback;
                monitor.Enabled = true;
                monitor.PingInterval = 0;
                monitor.Refresh();

                // A canceled wait releases the monitor too, so it does not go on scanning.
                tcs.Task.ContinueWith(t =>
                {
                    monitor.HostsChanged -= callback;
                    monitor.Enabled = false;
                }, TaskContinuationOptions.ExecuteSynchronously);
            }
            catch (Exception ex)
            {
                // A failure during setup releases the monitor in the same way and faults the
                // source; SetException is guarded because the source may already be complete.
                monitor.HostsChanged -= callback;
                monitor.Enabled = false;
                try
                {
                    tcs.SetException(ex);
                }
                catch (Exception)
                {
                    // Do nothing
                }
            }

            return tcs.Task;
        }
    }
}
