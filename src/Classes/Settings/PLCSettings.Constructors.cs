/*
 * The private constructor starts from a fresh JSensor. The internal one starts from the given
 * system's internal settings.
 */
using Cognex.AlignSensorClasses;

namespace Cognex.AlignmentSDK.Classes.Settings
{
    public partial class PLCSettings
    {
        private PLCSettings() : this(new JSensor())
        {
        }

        internal PLCSettings(AlignSystem alignSystem) : this(alignSystem.GetInternalAlignSystemSettings())
        {
        }
    }
}
