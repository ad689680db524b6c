/*
 * Captures a feature result as a snapshot. The internal constructor copies X, Y, Angle and Score
 * from an ITargetInfo into readonly double fields, and the getters return those copies. Later
 * changes on the sensor are not reflected, so a newer result needs a new instance.
 */
using System.Runtime.CompilerServices;
using Cognex.Alignment.AlignSensorClasses.Interfaces;
using Cognex.AlignmentSDK.Interfaces;

namespace Cognex.AlignmentSDK
{
    public class CameraFeatureResult : IAlignCameraFeatureResult
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CameraFeatureResult(ITargetInfo targetInfo)
        {
            // A null targetInfo throws NullReferenceException here, before any field is set.
            poseX_ = targetInfo.X;
            poseY_ = targetInfo.Y;
            angle_ = targetInfo.Angle;
            score_ = targetInfo.Score;
        }

        public double PoseX
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return poseX_;
            }
        }

        public double PoseY
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return poseY_;
            }
        }

        public double Angle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return angle_;
            }
        }

        public double Score
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return score_;
            }
        }

        private readonly double score_;
        private readonly double angle_;
        private readonly double poseX_;
        private readonly double poseY_;
    }
}
