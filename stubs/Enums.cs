// Stand-in for the enumerations of the camera vendor's align-sensor libraries (no package serves
// them). Only the members that the library's callers name, plus the values the stand-in needs.
namespace Cognex.AlignSensorClasses.Enums
{
    public enum CommunicationProtocol
    {
        TCP = 0,
        SLMP = 1
    }

    public enum SlmpRegister
    {
        D,
        W,
        R,
        ZR
    }
}

namespace Cognex.Alignment.AlignSensorClasses.Enums
{
    public enum FeatureType
    {
        Unknown,
        Pattern,
        FixtureAndCorner
    }

    public enum RecipeConfigurations
    {
        Default,
        OneCamera_OneFeature,
        OneCamera_TwoFeatures,
        OneCamera_ThreeFeatures,
        OneCamera_FourFeatures,
        TwoCameras_OneFeaturePerCamera,
        TwoCameras_TwoFeaturesPerCamera,
        OneCamera_ShuttlingCamera,
        OneCamera_ShuttlingPart,
        Custom
    }

    public enum CornerPolarity
    {
        Unknown,
        BlackToWhite,
        WhiteToBlack,
        Either
    }

    public enum CornerFindBy
    {
        Unknown,
        BestScore,
        FirstEdge,
        LastEdge
    }

    /// <summary>
    /// Regions a display can edit. Several names stand for one region.
    /// </summary>
    public enum DisplayRegionType
    {
        None,
        Edge0,
        Edge1,
        TrainRegion,
        SearchRegion,
        CustomCalibrationOrigin,
        AreaForIdentify,
        FixtureFindRegionFirstEdge = Edge0,
        FixtureFindRegionSecondEdge = Edge1,
        Pattern_TrainEdit = TrainRegion,
        Pattern_SearchEdit = SearchRegion,
        Pattern_SetPatternOrigin = CustomCalibrationOrigin,
        Pattern_MaximizeEdit = AreaForIdentify,
        ResultRegion = AreaForIdentify
    }
}

namespace Cognex.AlignSensorClasses.Exceptions
{
    public class InvalidFirmwareException : System.Exception
    {
        public InvalidFirmwareException(string message) : base(message)
        {
        }
    }

    public class OutOfRecipeStorageException : System.Exception
    {
        public OutOfRecipeStorageException(string message) : base(message)
        {
        }
    }
}
