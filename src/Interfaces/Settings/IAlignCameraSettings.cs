/*
 * Settings of one camera, exposing only a Version number.
 */
namespace Cognex.AlignmentSDK.Interfaces.Settings
{
    public interface IAlignCameraSettings
    {
        int Version { get; }
    }
}
