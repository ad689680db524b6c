/*
 * Pattern-search settings for one feature, held as Get/Set pairs whose setters return bool. It
 * also has graphics and information switches, and starts edits of the train region, search region
 * and origin, or a search-region maximize.
 */
using System.Drawing;
using System.Threading.Tasks;
using Cognex.AlignmentSDK.Enumerations;

namespace Cognex.AlignmentSDK.Interfaces
{
    public interface IAlignCameraFeaturePatternSetting
    {
        int FeatureID { get; }
        int CameraID { get; }

        /// <summary>
        /// These thresholds, the angle range and the scale are floats, unlike the int accept
        /// threshold of an edge setting.
        /// </summary>
        float GetContrastThreshold();
        bool SetContrastThreshold(float newValue);
        float GetAngleRange();
        bool SetAngleRange(float newValue);
        float GetAcceptThreshold();
        bool SetAcceptThreshold(float newValue);
        float GetNominalScale();
        bool SetNominalScale(float newValue);
        bool GetClutterInScoreEnabled();
        bool SetClutterInScoreEnabled(bool newValue);
        /// <summary>
        /// System.Drawing.Rectangle holds integers, so the train region comes back in whole-number
        /// coordinates.
        /// </summary>
        Rectangle GetPatternTrainRegion();
        PatternGraphics GetGraphicsEnabled();
        void SetGraphicsEnabled(PatternGraphics graphics);
        bool GetInformationEnabled();
        void SetInformationEnabled(bool enable);
        /// <summary>
        /// Each region action has a void form and a Task form that yields the
        /// IEditRegionCompletedInfo with Accepted, region type and feature.
        /// </summary>
        void BeginEditPatternTrainRegion();
        Task<IEditRegionCompletedInfo> BeginEditPatternTrainRegionAsync();
        void BeginEditPatternSearchRegion();
        Task<IEditRegionCompletedInfo> BeginEditPatternSearchRegionAsync();
        void BeginMaximizePatternSearchRegion();
        Task<IEditRegionCompletedInfo> BeginMaximizePatternSearchRegionAsync();
        void BeginEditPatternOrigin();
        Task<IEditRegionCompletedInfo> BeginEditPatternOriginAsync();
    }
}
