/*
 * Outcome of a region edit: whether it was accepted, its region type and its feature.
 */
using Cognex.AlignmentSDK.Enumerations;

namespace Cognex.AlignmentSDK.Interfaces
{
    public interface IEditRegionCompletedInfo
    {
        bool Accepted { get; }
        EditRegionTypes EditRegionType { get; }
        IAlignCameraFeature Feature { get; }
    }
}
