/*
 * Wraps one internal camera object, given with an ID at construction, behind the public camera
 * interface. Network properties read that object directly and parse its address strings. Feature,
 * exposure, acquisition and live-video calls go through GetImpl, which connects on demand and
 * throws NotConnectedException when the camera stays unreachable. A display registers through
 * setDisplay, and OnRebootStarted and OnRebootCompleted, called as a pair, detach it and later
 * reattach it to this camera.
 */
using System;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Cognex.AlignmentSDK.Controls;
using Cognex.AlignmentSDK.Enumerations;
using Cognex.AlignmentSDK.Exceptions;
using Cognex.AlignmentSDK.Interfaces;
using Cognex.AlignSensorClasses.Interfaces;

namespace Cognex.AlignmentSDK
{
    /// <summary>
    /// One camera of an align system. Everything per camera runs through the internal camera
    /// object, which is connected on demand.
    /// </summary>
    public class AlignCamera : IAlignCamera
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal AlignCamera(IInSight inSight, int cameraID)
        {
            inSight_ = inSight;
            cameraID_ = cameraID;
        }

        public int CameraID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return cameraID_; }
        }

        public IAlignCameraDisplay ConnectedDisplay
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return display_; }
        }

        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return inSight_.Name; }
        }

        /// <summary>
        /// ParseAddress gives null for any string IPAddress.TryParse rejects, so IPAddress and
        /// SubnetMask can be null. Gateway and DNS fall back to IPAddress.Any instead, so an empty
        /// gateway string reads as 0.0.0.0.
        /// </summary>
        public IPAddress IPAddress
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ParseAddress(inSight_.IPAddress); }
        }

        public IPAddress SubnetMask
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ParseAddress(inSight_.SubnetMask); }
        }

        public IPAddress Gateway
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ParseAddress(inSight_.DefaultGateway) ?? IPAddress.Any; }
        }

        public IPAddress DNS
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ParseAddress(inSight_.DnsServer) ?? IPAddress.Any; }
        }

        public string Domain
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return inSight_.DomainName; }
        }

        public bool IsDHCP
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return inSight_.IsDhcpEnabled; }
        }

        public string MACAddress
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return inSight_.MACAddress; }
        }

        /// <summary>
        /// Each call builds a new CameraNetworkInfo from all eight current property values, and the
        /// wait runs on that object rather than on this camera.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WaitOnManualPowerCycleToComplete(CancellationTokenSource cancellationTokenSource)
        {
            GetNetworkInfo().WaitOnManualPowerCycleToComplete(cancellationTokenSource);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Task<Boolean> WaitOnManualPowerCycleToCompleteAsync(CancellationTokenSource cancellationTokenSource)
        {
            return GetNetworkInfo().WaitOnManualPowerCycleToCompleteAsync(cancellationTokenSource);
        }

        /// <summary>
        /// Every call returns a new AlignCameraFeature holding featureID and this camera. featureID
        /// is not checked here, and two calls with the same ID give two distinct objects.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IAlignCameraFeature GetFeature(int featureID)
        {
            return new AlignCameraFeature(featureID, this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IAlignCameraExposureSetting GetExposureSetting(ExposureSettingTypes type, int exposureSettingID)
        {
            int index = EnumerationConverters.ExposureSettingTypesConverter(type, exposureSettingID);
            // This connects the camera if needed and throws NotConnectedException if it stays
            // unreachable, before the selector index is set.
            IInSight impl = GetImpl(true, true);
            impl.SetListBoxIndex("AcquisitionSettings.Selector", index);
            // The three reads follow the selector change and are passed as values, so the returned
            // setting keeps what the camera reported at call time.
            return new AlignCameraExposureSetting(cameraID_, type, exposureSettingID,
                                                  impl.GetValueAsFloat("AcquisitionSettings.ExposureTime"),
                                                  impl.GetValueAsFloat("AcquisitionSettings.LightIntensity"),
                                                  impl.GetCheckBox("AcquisitionSettings.LightEnable").Checked);
        }

        /// <summary>
        /// Returns the internal camera, connecting it first when asked. When it is not available,
        /// NotConnectedException is thrown or null returned, as throwIfNotConnected says.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal IInSight GetImpl(bool throwIfNotConnected, bool connect = false)
        {
            // Connect is tried only when asked, and only on an existing object that is not yet
            // connected. An exception from Connect propagates. With connect false and a
            // disconnected camera, no attempt is made.
            if (inSight_ != null && connect && !inSight_.IsConnected)
                inSight_.Connect();

            // A camera that is still not connected after a connect attempt takes the same
            // null-or-throw path as one that was never asked to connect.
            if (inSight_ == null || !inSight_.IsConnected)
            {
                if (throwIfNotConnected)
                    throw new NotConnectedException("");
                return null;
            }

            return inSight_;
        }

        /// <summary>
        /// Live video stops and the display lets go of the camera while it reboots.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void OnRebootStarted()
        {
            // The display is remembered apart from display_ so that OnRebootCompleted can reattach
            // it. With no display attached, both calls are skipped.
            rebootDisplay_ = display_;
            rebootDisplay_?.StopLiveAcquisition();
            rebootDisplay_?.DisconnectAlignCamera();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void OnRebootCompleted()
        {
            // Clearing the field after reattaching makes a second call do nothing. So does a call
            // with no OnRebootStarted before it.
            rebootDisplay_?.SetAlignCamera(this);
            rebootDisplay_ = null;
        }

        /// <summary>
        /// One acquisition; completes on the camera's next ResultsChanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Task<bool> AcquireAsync()
        {
            // The task only ever completes with true. If no ResultsChanged follows the trigger, it
            // stays pending, since there is no timeout or cancellation. GetImpl below throws
            // synchronously if the camera cannot be connected.
            var tcs = new TaskCompletionSource<bool>();
            IInSight impl = GetImpl(true, true);
            // The handler starts as null so the lambda can refer to itself when it unsubscribes.
            EventHandler callback = null;
            callback = (sender, e) =>
            {
                // Unsubscribing on the first event ties the task to exactly one ResultsChanged.
                // TrySetResult tolerates a second firing that arrives before the removal.
                impl.InSightSensor.ResultsChanged -= callback;
                tcs.TrySetResult(true);
            };
            // Subscribing before ManualAcquire keeps a fast result from raising ResultsChanged
            // before anyone listens.
            impl.InSightSensor.ResultsChanged += callback;
            impl.ManualAcquire();
            return tcs.Task;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void setDisplay(AlignCameraDisplay display)
        {
            display_ = display;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void setLiveAcquisitionState(bool live)
        {
            GetImpl(true, true).LiveAcquisition = live;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private CameraNetworkInfo GetNetworkInfo()
        {
            return new CameraNetworkInfo(Name, IPAddress, SubnetMask, Gateway, DNS, Domain, IsDHCP, MACAddress);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IPAddress ParseAddress(string address)
        {
            return IPAddress.TryParse(address, out IPAddress result) ? result : null;
        }

        private readonly IInSight inSight_;
        private readonly int cameraID_;
        private AlignCameraDisplay display_;
        /// <summary>
        /// This is non-null only between OnRebootStarted and OnRebootCompleted.
        /// </summary>
        private AlignCameraDisplay rebootDisplay_;
    }
}
