using System.Runtime.CompilerServices;
using Cognex.Alignment.AlignSensorClasses.Interfaces;
using Cognex.AlignmentSDK.Interfaces;

namespace Cognex.AlignmentSDK
{
    /// <summary>
    /// Read-only snapshot of one target's pose and score. Later acquisitions do not change an
    /// instance already handed out.
    /// </summary>
    public class CameraFeatureResult : IAlignCameraFeatureResult
    {
        /// <summary>
        /// All four values are read here, once. A null targetInfo throws NullReferenceException at
        /// the first read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CameraFeatureResult(ITargetInfo targetInfo)
        {
            poseX_ = targetInfo.X;
            poseY_ = targetInfo.Y;
            angle_ = targetInfo.Angle;
            score_ = targetInfo.Score;
        }

        //ASEF_REDIRECT_TAG_QMikfvH6:properties.addCSharpDoublePropertyRedirect:CameraFeatureResult:public:PoseX:property-get:wrappedField=poseX_
        public double PoseX
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return poseX_;
            }
        }
        //ASEF_END_TAG_QMikfvH6

        //ASEF_REDIRECT_TAG_YVvGEIsP:properties.addCSharpDoublePropertyRedirect:CameraFeatureResult:public:PoseY:property-get:wrappedField=poseY_
        public double PoseY
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return poseY_;
            }
        }
        //ASEF_END_TAG_YVvGEIsP

        //ASEF_REDIRECT_TAG_4sg54eWg:properties.addCSharpDoublePropertyRedirect:CameraFeatureResult:public:Angle:property-get:wrappedField=angle_
        public double Angle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return angle_;
            }
        }
        //ASEF_END_TAG_4sg54eWg

        //ASEF_REDIRECT_TAG_0BW1ptVO:properties.addCSharpDoublePropertyRedirect:CameraFeatureResult:public:Score:property-get:wrappedField=score_
        public double Score
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return score_;
            }
        }
        //ASEF_END_TAG_0BW1ptVO


        //ASEF_DECLARATIONS_BEGIN
        private readonly double score_;
        private readonly double angle_;
        private readonly double poseX_;
        private readonly double poseY_;
        //ASEF_DECLARATIONS_END
    }
}
