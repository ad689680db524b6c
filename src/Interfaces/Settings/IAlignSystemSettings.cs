/*
 * System-wide settings, exposing only a Version; IAlignSystem.SetAlignSystemSettings takes this
 * type.
 */
namespace Cognex.AlignmentSDK.Interfaces.Settings
{
    public interface IAlignSystemSettings
    {
        int Version { get; }
    }
}
