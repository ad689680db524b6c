/*
 * Both constructors chain to this partial class's two-argument constructor. One passes a fresh
 * JSensor and no system; the other passes the system's internal settings and the system itself.
 */
using Cognex.AlignSensorClasses;

namespace Cognex.AlignmentSDK.Classes.Settings
{
    public partial class AlignSystemSettings
    {
        private AlignSystemSettings() : this(new JSensor(), null)
        {
        }

        internal AlignSystemSettings(AlignSystem alignSystem) : this(alignSystem.GetInternalAlignSystemSettings(), alignSystem)
        {
        }
    }
}
