/*
 * Exposes one edge of a camera feature's corner finder as a settings object. Threshold, polarity,
 * edge width and find-by mode are read and written through the internal camera, keyed by the
 * feature ID and this edge's ID. These calls first require the feature type to be FixtureAndCorner
 * and throw InvalidOperationException otherwise. Graphics and information display are read and set
 * through checkbox and list box cells named by a formatted path, with no type check. Region
 * editing is handed to the owning AlignCameraFeature, which is then told the edit has completed.
 */
using System;
using Cognex.Alignment.AlignSensorClasses.Enums;
using Cognex.AlignmentSDK.Enumerations;

namespace Cognex.AlignmentSDK
{
    public class AlignCameraFeatureEdgeSetting : Interfaces.IAlignCameraFeatureEdgeSetting
    {
        private Interfaces.IAlignCameraFeature feature_;
        private int edgeID_;
        private int cameraID_;
        /// <summary>
        /// Set only when the feature is an AlignCameraFeature; for any other feature implementation
        /// it stays null and cameraID_ stays 0.
        /// </summary>
        private AlignSensorClasses.Interfaces.IInSight internalCamera_;

        internal AlignCameraFeatureEdgeSetting(Interfaces.IAlignCameraFeature feature, int edgeID)
        {
            this.feature_ = feature;
            this.edgeID_ = edgeID;
            // The camera and camera ID are captured once here, so later changes on the feature's
            // side are not reflected in them.
            if(feature is AlignCameraFeature cameraFeature)
            {
                this.internalCamera_  = cameraFeature.GetInternalCamera();
                this.cameraID_ = cameraFeature.CameraID;
            }
        }

        /// <summary>
        /// FeatureID is read from the feature on every access, unlike CameraID, which is the value
        /// cached at construction.
        /// </summary>
        public int FeatureID { get => this.feature_.FeatureID; }
        public int CameraID { get => this.cameraID_; }
        public int EdgeID { get => this.edgeID_; }
        public int GetAcceptThreshold()
        {
            if (this.getFeatureType() != FeatureTypes.FixtureAndCorner)
            {
                throw new InvalidOperationException("FeatureType is not FixtureAndCorner");
            }
            // The feature ID and edge ID together pick which corner-finder edge the camera reads.
            return this.internalCamera_.GetCornerAcceptThreshold(feature_.FeatureID, edgeID_);
        }
        public Enumerations.EdgePolarityModes GetEdgePolarity()
        {
            if (this.getFeatureType() != FeatureTypes.FixtureAndCorner)
            {
                throw new InvalidOperationException("FeatureType is not FixtureAndCorner");
            }
            // The camera's raw polarity value is mapped to the SDK's EdgePolarityModes through the
            // shared converter.
            return Enumerations.EnumerationConverters.EdgePolarityModesConverter(
                                                        this.internalCamera_.GetCornerPolarity(feature_.FeatureID, edgeID_));
        }
        public int GetEdgeWidth()
        {
            if (this.getFeatureType() != FeatureTypes.FixtureAndCorner)
            {
                throw new InvalidOperationException("FeatureType is not FixtureAndCorner");
            }
            return this.internalCamera_.GetEdgeWidth(feature_.FeatureID, edgeID_);
        }
        public Enumerations.FindByModes GetFindByMode()
        {
            if (this.getFeatureType() != FeatureTypes.FixtureAndCorner)
            {
                throw new InvalidOperationException("FeatureType is not FixtureAndCorner");
            }
            // The camera's find-by value is mapped to the SDK enum the same way as polarity.
            return Enumerations.EnumerationConverters.FindByModeConverter(
                                                        this.internalCamera_.GetCornerFindBy(feature_.FeatureID, edgeID_));
        }
        
        public bool SetAcceptThreshold(int newValue)
        {
            if (this.getFeatureType() != FeatureTypes.FixtureAndCorner)
            {
                throw new InvalidOperationException("FeatureType is not FixtureAndCorner");
            }
            // The type check sits outside the try, so a wrong feature type still throws, while any
            // exception from the camera itself becomes a false return.
            try
            {
                // The trailing false is passed unchanged by every setter in this class.
                this.internalCamera_.SetCornerAcceptThreshold(feature_.FeatureID, newValue, edgeID_, false);
                return true;
            }
            catch
            {
                return false;
            }
        }
        public bool SetEdgePolarity(Enumerations.EdgePolarityModes newValue)
        {
            if (this.getFeatureType() != FeatureTypes.FixtureAndCorner)
            {
                throw new InvalidOperationException("FeatureType is not FixtureAndCorner");
            }
            try
            {
                // The SDK enum is converted to the camera's polarity value before writing, the
                // reverse of GetEdgePolarity.
                this.internalCamera_.SetCornerPolarity(feature_.FeatureID, Enumerations.EnumerationConverters.EdgePolarityModesConverter(newValue), edgeID_, false);
                return true;
            }
            catch
            {
                return false;
            }
        }
        public bool SetEdgeWidth(int newValue)
        {
            if (this.getFeatureType() != FeatureTypes.FixtureAndCorner)
            {
                throw new InvalidOperationException("FeatureType is not FixtureAndCorner");
            }
            try
            {
                this.internalCamera_.SetEdgeWidth(feature_.FeatureID, newValue, edgeID_, false);
                return true;
            }
            catch
            {
                return false;
            }
        }
        public bool SetFindByMode(Enumerations.FindByModes newValue)
        {
            if (this.getFeatureType() != FeatureTypes.FixtureAndCorner)
            {
                throw new InvalidOperationException("FeatureType is not FixtureAndCorner");
            }
            try
            {
                // Mirrors SetEdgePolarity, converting the SDK find-by mode to the camera's value
                // before writing.
                this.internalCamera_.SetCornerFindBy(feature_.FeatureID,
                    Enumerations.EnumerationConverters.FindByModeConverter(newValue),
                    edgeID_, false
                );
                return true;
            }
            catch
            {
                return false;
            }
        }
        public Enumerations.EdgeGraphics GetGraphicsEnabled()
        {
            // The cell path embeds both IDs, for example FeatureID 2 and EdgeID 1 give
            // "Target.2.CornerFinder.Edge1.GraphicsEnabled".
            string fixedEdgeGraphicsStr = String.Format("Target.{0}.CornerFinder.Edge{1}.GraphicsEnabled", feature_.FeatureID, this.EdgeID);
            string listBoxGraphicsModeStr = String.Format("Target.{0}.CornerFinder.Edge{1}.GraphicsDisplayMode", feature_.FeatureID, this.EdgeID);
            var enableCheckbox = this.internalCamera_.GetCheckBox(fixedEdgeGraphicsStr);
            // An unchecked enable box returns Disabled at once, so the display-mode list box is
            // only read when graphics are on.
            if(!enableCheckbox.Checked)
            {
                return Enumerations.EdgeGraphics.Disabled;
            }
            var listBoxFixedEdgeGraphicsMode = this.internalCamera_.GetListBox(listBoxGraphicsModeStr);
            int listIndex = listBoxFixedEdgeGraphicsMode.Value;
            // The list box index is mapped back to an EdgeGraphics value through the converter's
            // int overload.
            return Enumerations.EnumerationConverters.EdgeGraphicsToListBoxIndexConverter(listIndex);
        }
        public void SetGraphicsEnabled(Enumerations.EdgeGraphics graphics)
        {
            string fixedEdgeGraphicsStr = String.Format("Target.{0}.CornerFinder.Edge{1}.GraphicsEnabled", feature_.FeatureID, this.EdgeID);
            string listBoxGraphicsModeStr = String.Format("Target.{0}.CornerFinder.Edge{1}.GraphicsDisplayMode", feature_.FeatureID, this.EdgeID);
            // One EdgeGraphics value drives both cells: the checkbox state and the list box index
            // are each derived from it by a converter.
            this.internalCamera_.SetCheckBox(fixedEdgeGraphicsStr, Enumerations.EnumerationConverters.EdgeGraphicsToEnabledConverter(graphics));
            this.internalCamera_.SetListBoxIndex(listBoxGraphicsModeStr, Enumerations.EnumerationConverters.EdgeGraphicsToListBoxIndexConverter(graphics));
        }

        /// <summary>
        /// To get the checkbox enabled for edge information.
        /// </summary>
        /// <returns>The state of checkbox enabled</returns>
        public bool GetInformationEnabled()
        {
            // Unlike the threshold and polarity accessors, this reads the cell without checking
            // the feature type.
            string edgeIDShowEdgeInfoStr = String.Format("Target.{0}.CornerFinder.Edge{1}.ShowEdgeInfo", feature_.FeatureID, this.EdgeID);
            var enableCheckbox = this.internalCamera_.GetCheckBox(edgeIDShowEdgeInfoStr);
            return enableCheckbox.Checked;
        }

        /// <summary>
        ///  To enalbe checkbox for edge information
        /// </summary>
        /// <param name="enable">Whether to check this item</param>
        public void SetInformationEnabled(bool enable)
        {
            string edgeIDShowEdgeInfoStr = String.Format("Target.{0}.CornerFinder.Edge{1}.ShowEdgeInfo", feature_.FeatureID, this.EdgeID);
            this.internalCamera_.SetCheckBox(edgeIDShowEdgeInfoStr, enable);
        }

        /// <summary>
        /// To start edge editing without waiting for it to complete.
        /// </summary>
        /// <exception cref="InvalidOperationException">If the feature is not a FixtureAndCornerFinder feature, throw InvalidOperationException.</exception>
        public void BeginEditEdgeRegion()
        {
            // The task is not awaited; its Exception is non-null only if it has already faulted by
            // the time it returns, which includes the feature-type check that runs before its
            // first await.
            var task = this.BeginEditEdgeRegionAsync();
            if (task.Exception != null)
            {
                throw task.Exception.InnerException;
            }
        }

        /// <summary>
        /// To perform edge editing asynchronously.
        /// </summary>
        /// <returns>The tasks to perform the method</returns>
        /// <exception cref="InvalidOperationException">If the feature is not a FixtureAndCornerFinder feature, throw InvalidOperationException.</exception>
        public async System.Threading.Tasks.Task<Interfaces.IEditRegionCompletedInfo> BeginEditEdgeRegionAsync()
        {
            // Stays null and is returned as null when the feature is not an AlignCameraFeature.
            Interfaces.IEditRegionCompletedInfo result = null;
            if (this.getFeatureType() != FeatureTypes.FixtureAndCorner)
            {
                throw new InvalidOperationException("FeatureType is not FixtureAndCorner");
            }

            if (this.feature_ is AlignCameraFeature cameraFeature)
            {
                // Edge 0 selects the first edge's find region, and every other edge ID selects the
                // second.
                DisplayRegionType displayRegionType = (edgeID_ == 0) ? DisplayRegionType.FixtureFindRegionFirstEdge : DisplayRegionType.FixtureFindRegionSecondEdge;
                var task = cameraFeature.PerformEditRegionAwait(displayRegionType);
                result = await task;

                if (task.Exception != null)
                {
                    throw task.Exception.InnerException;
                }

                // Runs only after the awaited edit returns a result, passing that result back to
                // the owning feature.
                cameraFeature.OnEditRegionCompleted(result);
            }

            return result;
        }

        /// <summary>
        /// The type is read from the feature on every call rather than cached, so each check sees
        /// the feature's current type.
        /// </summary>
        private FeatureTypes getFeatureType()
        {
            return this.feature_.GetFeatureType();
        }
    }
}
