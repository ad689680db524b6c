/*
 * Carries the outcome of a region edit: whether it was accepted, the region type and the camera
 * feature, all fixed at construction.
 */
using Cognex.AlignmentSDK.Enumerations;
using Cognex.AlignmentSDK.Interfaces;

namespace Cognex.AlignmentSDK
{
    public class EditRegionCompletedInfo : IEditRegionCompletedInfo
    {
        /// <summary>
        /// Stores each argument as given without checks, so a null feature stays null.
        /// </summary>
        public EditRegionCompletedInfo(
      bool accepted,
      EditRegionTypes editRegionType,
      IAlignCameraFeature feature)
        {
            this.Accepted = accepted;
            this.EditRegionType = editRegionType;
            this.Feature = feature;
        }

        public bool Accepted { get; }

        public EditRegionTypes EditRegionType { get; }

        public IAlignCameraFeature Feature { get; }
    }
}
