/*
 * Carries the outcome of changing a camera's network settings as two mutable flags. The internal
 * constructor copies Success and ManualPowerCycleRequired from the sensor manager's result through
 * the public setters. The public parameterless constructor leaves both flags false.
 */
using System.Runtime.CompilerServices;
using Cognex.AlignSensorClasses.SensorManager;
using Cognex.AlignmentSDK.Interfaces;

namespace Cognex.AlignmentSDK
{
    public class ConfigureCameraNetworkInfoResult : IConfigureCameraNetworkInfoResult
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConfigureCameraNetworkInfoResult()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ConfigureCameraNetworkInfoResult(ChangeHostSensorNetworkSettingsResult internalImpl)
        {
            // A null internalImpl throws NullReferenceException before either flag is assigned.
            this.Success = internalImpl.Success;
            this.ManualPowerCycleRequired = internalImpl.ManualPowerCycleRequired;
        }

        /// <summary>
        /// Both setters are public, so any holder of the result can overwrite either flag after
        /// construction.
        /// </summary>
        public bool ManualPowerCycleRequired
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return manualPowerCycleRequired_;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                manualPowerCycleRequired_ = value;
            }
        }

        public bool Success
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return success_;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                success_ = value;
            }
        }

        private bool manualPowerCycleRequired_;
        private bool success_;
    }
}
