/*
 * Pose (X, Y, angle) and score of a feature's result.
 */
namespace Cognex.AlignmentSDK.Interfaces
{
    public interface IAlignCameraFeatureResult
    {
        double PoseX { get; }
        double PoseY { get; }
        double Angle { get; }
        double Score { get; }
    }
}
