/*
 * Outcome of ConfigureCameraInfoAsync; both flags are settable.
 */
namespace Cognex.AlignmentSDK.Interfaces
{
    public interface IConfigureCameraNetworkInfoResult
    {
        bool ManualPowerCycleRequired { get; set; }
        bool Success { get; set; }
    }
}
