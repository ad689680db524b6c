/*
 * Enumerations used across the public interfaces: feature, region-edit and exposure kinds, edge
 * and pattern options, graphics levels, recipe layouts, image resolutions, strobe edge, and PLC
 * choices. Members without explicit numbers count from 0 in declaration order. Inserting or
 * reordering members therefore changes the numbers behind existing names wherever they are cast or
 * stored.
 */
namespace Cognex.AlignmentSDK.Enumerations
{
    public enum FeatureTypes
    {
        Unknown,
        Pattern,
        FixtureAndCorner
    }

    /// <summary>
    /// IEditRegionCompletedInfo.EditRegionType reports one of these after a region edit.
    /// </summary>
    public enum EditRegionTypes
    {
        Edge0Region,
        Edge1Region,
        PatternSeachRegion,
        PatternTrainRegion,
        CustomCalibrationOrigin,
        MaximizeSearchRegion
    }

    /// <summary>
    /// AlignCamera.GetExposureSetting turns a value and an ID into the camera's selector index
    /// through EnumerationConverters.ExposureSettingTypesConverter.
    /// </summary>
    public enum ExposureSettingTypes
    {
        Feature,
        CustomInspection,
        IntrinsicCalibration
    }

    public enum EdgePolarityModes
    {
        BlackToWhite,
        WhiteToBlack,
        Either
    }

    public enum FindByModes
    {
        BestScore,
        FirstEdge,
        LastEdge
    }

    /// <summary>
    /// The levels rise from Disabled (0) to All (3), as in PatternGraphics.
    /// </summary>
    public enum EdgeGraphics
    {
        Disabled,
        Edge,
        EdgeAndSearchRegion,
        All
    }

    public enum PatternGraphics
    {
        Disabled,
        Cross,
        CrossAndSearchRegion,
        All
    }

    /// <summary>
    /// IAlignSystem.NewRecipe defaults to Default. IsRecipeConfigurationValid takes an allowNone
    /// flag that is false unless given.
    /// </summary>
    public enum RecipeConfigurations
    {
        None,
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

    public enum DisplayImageResolutions
    {
        Optimized,
        Full,
        Half,
        Quarter,
        Eighth
    }

    public enum LogImageFTPSettingsImageResolutions
    {
        Full,
        Half,
        Quarter
    }

    public enum StrobeEdgeMode
    {
        RisingEdge,
        FallingEdge
    }

    /// <summary>
    /// The numbers are explicit, so TCP stays 0 and SLMP stays 1 whatever the member order.
    /// </summary>
    public enum PLCProtocol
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

    /// <summary>
    /// Numbering starts at 1, so the default value 0 matches no member. Each member carries a
    /// Description text.
    /// </summary>
    public enum PLCContollerTypes
    {
        [Description("Q Series")]
        QSeries = 1,
        [Description("L Series")]
        LSeries = 2,
        [Description("iQ-R Series")]
        IQRSeries = 3
    }
}
