using System.Runtime.CompilerServices;
using Cognex.AlignSensorClasses.SensorManager;
using Cognex.AlignmentSDK.Interfaces;

namespace Cognex.AlignmentSDK
{
    /// <summary>
    /// Outcome of a camera network settings change. The public parameterless constructor leaves
    /// both flags false, and the public setters let callers fill them in.
    /// </summary>
    public class ConfigureCameraNetworkInfoResult : IConfigureCameraNetworkInfoResult
    {
        //ASEF_CONSTRUCTORS_BEGIN
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConfigureCameraNetworkInfoResult()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ConfigureCameraNetworkInfoResult(ChangeHostSensorNetworkSettingsResult internalImpl)
        {
            this.Success = internalImpl.Success;
            // Copied independently of Success. This class does not tie the two flags together, so
            // check both.
            this.ManualPowerCycleRequired = internalImpl.ManualPowerCycleRequired;
        }
        //ASEF_CONSTRUCTORS_END

        //ASEF_REDIRECT_TAG_fwNjduYw:properties.addCSharpBooleanPropertyRedirect:ConfigureCameraNetworkInfoResult:public:ManualPowerCycleRequired:property-get-set:fieldName=manualPowerCycleRequired_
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
        //ASEF_END_TAG_fwNjduYw

        //ASEF_REDIRECT_TAG_gLGuwZ8K:properties.addCSharpBooleanPropertyRedirect:ConfigureCameraNetworkInfoResult:public:Success:property-get-set:fieldName=success_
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
        //ASEF_END_TAG_gLGuwZ8K


        //ASEF_DECLARATIONS_BEGIN
        private bool manualPowerCycleRequired_;
        private bool success_;
        //ASEF_DECLARATIONS_END
    }
}
