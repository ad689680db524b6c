/*
 * Settings for one of a feature's edges, identified by EdgeID. Values are read and written through
 * Get/Set pairs whose setters return bool, and graphics and information display can be switched.
 */
using System.Threading.Tasks;
using Cognex.AlignmentSDK.Enumerations;

namespace Cognex.AlignmentSDK.Interfaces
{
    public interface IAlignCameraFeatureEdgeSetting
    {
        int FeatureID { get; }
        int CameraID { get; }
        int EdgeID { get; }

        int GetAcceptThreshold();
        EdgePolarityModes GetEdgePolarity();
        int GetEdgeWidth();
        FindByModes GetFindByMode();
        bool SetAcceptThreshold(int newValue);
        bool SetEdgePolarity(EdgePolarityModes newValue);
        bool SetEdgeWidth(int newValue);
        bool SetFindByMode(FindByModes newValue);
        EdgeGraphics GetGraphicsEnabled();
        void SetGraphicsEnabled(EdgeGraphics graphics);
        bool GetInformationEnabled();
        void SetInformationEnabled(bool enable);
        /// <summary>
        /// The void form gives no outcome. The task form yields an IEditRegionCompletedInfo with
        /// Accepted, the region type and the feature.
        /// </summary>
        void BeginEditEdgeRegion();
        Task<IEditRegionCompletedInfo> BeginEditEdgeRegionAsync();
    }
}
