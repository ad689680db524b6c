/*
 * Translates between the SDK's public enumerations and the sensor library's internal enumerations,
 * strings and list-box indices. Most conversions come as a pair of same-named overloads, one for
 * each direction. Most mappings go member to member by name and throw on any value outside the
 * listed cases, but some differ. The exposure-setting pair folds two indices onto one type and
 * needs an extra ID to go back, the feature-type pair falls back to Unknown instead of throwing,
 * and the region pair does not round-trip every member. Before round-tripping a value, check that
 * the pair you use handles every member you may pass in.
 */
using System;
using Cognex.AlignSensorClasses;
using Cognex.AlignSensorClasses.Enums;
using Cognex.Alignment.AlignSensorClasses.Enums;
using Cognex.InSight.Sensor;
using Cognex.AlignmentSDK.Classes;
using Cognex.AlignmentSDK.Enumerations;

namespace Cognex.AlignmentSDK.Enumerations
{ 
  internal static class EnumerationConverters
  {       
    /// <summary>
    /// Any value other than Disabled counts as enabled, including a numeric value that is not a
    /// named member.
    /// </summary>
    internal static bool PatternGraphicsToEnabledConverter(PatternGraphics value)
    {
      if (value == PatternGraphics.Disabled)
        return false;
      return true;
    }
    
    /// <summary>
    /// Turns a list-box index into a graphics mode and is the inverse of the overload below. The
    /// indices 0 to 3 must stay in step with that overload so a value survives the round trip; for
    /// example, index 2 gives CrossAndSearchRegion and back gives 2. Any other index, such as -1,
    /// throws ArgumentException.
    /// </summary>
    internal static PatternGraphics PatternGraphicsToListBoxIndexConverter(int value)
    {
      switch (value)
      {
        case 0: return PatternGraphics.Disabled;
        case 1: return PatternGraphics.Cross;
        case 2: return PatternGraphics.CrossAndSearchRegion;
        case 3: return PatternGraphics.All;

        default: throw new ArgumentException(string.Format("Integer value {0} could not be converted to an PatternGraphics", value));
      }
    }

    /// <summary>
    /// Unlisted values throw NotImplementedException, not the ArgumentException of the index
    /// direction. A caller that catches only ArgumentException will therefore miss failures here.
    /// </summary>
    internal static int PatternGraphicsToListBoxIndexConverter(PatternGraphics value)
    {
      switch(value)
      {
        case PatternGraphics.Disabled: return 0;
        case PatternGraphics.Cross: return 1;
        case PatternGraphics.CrossAndSearchRegion: return 2;
        case PatternGraphics.All: return 3;

        default: throw new NotImplementedException("Provided value of the PatternGraphics could not be converted to a listbox index");
      }
    }

    /// <summary>
    /// Same rule as the pattern graphics check: anything other than Disabled is treated as enabled.
    /// </summary>
    internal static bool EdgeGraphicsToEnabledConverter(EdgeGraphics value)
    {
      if (value == EdgeGraphics.Disabled)
        return false;
      return true;
    }

    /// <summary>
    /// Index-to-mode half of the edge graphics pair, laid out like the pattern pair: indices 0 to 3
    /// are accepted, and anything else throws ArgumentException.
    /// </summary>
    internal static EdgeGraphics EdgeGraphicsToListBoxIndexConverter(int value)
    {
      switch (value)
      {
        case 0: return EdgeGraphics.Disabled;
        case 1: return EdgeGraphics.Edge;
        case 2: return EdgeGraphics.EdgeAndSearchRegion;
        case 3: return EdgeGraphics.All;

        default: throw new ArgumentException(string.Format("Integer value {0} could not be converted to an EdgeGraphics", value));
      }
    }

    /// <summary>
    /// Mode-to-index half. It must keep the same numbering as the overload above, and unlisted
    /// values throw NotImplementedException.
    /// </summary>
    internal static int EdgeGraphicsToListBoxIndexConverter(EdgeGraphics value)
    {
      switch (value)
      {
        case EdgeGraphics.Disabled: return 0;
        case EdgeGraphics.Edge: return 1;
        case EdgeGraphics.EdgeAndSearchRegion: return 2;
        case EdgeGraphics.All: return 3;

        default: throw new NotImplementedException("Provided value of the EdgeGraphics could not be converted to a listbox index");
      }
    }

    /// <summary>
    /// Indices 0 and 1 both give Feature, so the result alone does not tell which feature exposure
    /// slot was chosen; the reverse overload needs the ID to recover it. For example, index 1 gives
    /// Feature, and Feature with ID 2 gives back 1. Indices outside 0 to 3 throw.
    /// </summary>
    internal static ExposureSettingTypes ExposureSettingTypesConverter(int value)
    {
      switch(value)
      {
        case 0: return ExposureSettingTypes.Feature;
        case 1: return ExposureSettingTypes.Feature;
        case 2: return ExposureSettingTypes.CustomInspection;
        case 3: return ExposureSettingTypes.IntrinsicCalibration;

        default: throw new ArgumentException(string.Format("Integer value {0} could not be converted to an ExposureSettingTypes", value));
      }
    }

    /// <summary>
    /// Feature needs an exposureSettingID of 1 or 2, which picks index 0 or 1. Feature with any
    /// other ID, such as 0 or 3, falls through to the throw. For CustomInspection and
    /// IntrinsicCalibration the ID is ignored, so CustomInspection with ID 7 still returns 2.
    /// </summary>
    internal static int ExposureSettingTypesConverter(ExposureSettingTypes value, int exposureSettingID)
    {
      if ((value == ExposureSettingTypes.Feature) && (exposureSettingID == 1))
        return 0;
      if ((value == ExposureSettingTypes.Feature) && (exposureSettingID == 2))
        return 1;
      if (value == ExposureSettingTypes.CustomInspection)
        return 2;
      if (value == ExposureSettingTypes.IntrinsicCalibration)
        return 3;

      throw new ArgumentException(string.Format("ExposureSettingType {0} and ExposureSettingID {1} could not be converted to a known AcquisitionSettings.Selector index", value.ToString(), exposureSettingID));
    }

    /// <summary>
    /// Parses the string as an integer and hands it to the integer overload, so "3" gives
    /// IntrinsicCalibration. A non-numeric string throws here. A numeric string outside 0 to 3,
    /// such as "5", throws from the integer overload instead.
    /// </summary>
    internal static ExposureSettingTypes ExposureSettingTypesConverter(string value)
    {
      int i = -1;
      if(Int32.TryParse(value, out i))
      {
        return ExposureSettingTypesConverter(i);
      }
      throw new ArgumentException("String " + value + " could not be converted to an integer");
    }

    /// <summary>
    /// CornerPolarity.Unknown has no SDK counterpart and is rejected with its own message before
    /// the default case. The three real polarities map by name.
    /// </summary>
    internal static EdgePolarityModes EdgePolarityModesConverter(CornerPolarity polarity)
    {
      switch(polarity)
      {
        case CornerPolarity.Unknown: throw new ArgumentException("CornerPolarity cannot be Unknown");
        case CornerPolarity.BlackToWhite: return EdgePolarityModes.BlackToWhite;
        case CornerPolarity.WhiteToBlack: return EdgePolarityModes.WhiteToBlack;
        case CornerPolarity.Either: return EdgePolarityModes.Either;

        default: throw new ArgumentException("CornerPolarity could not be mapped to a EdgePolarityMode");
      }
    }

    /// <summary>
    /// This direction never produces Unknown, so a round trip starting from CornerPolarity only
    /// works for BlackToWhite, WhiteToBlack and Either.
    /// </summary>
    internal static CornerPolarity EdgePolarityModesConverter(EdgePolarityModes polarity)
    {
      switch (polarity)
      {
        case EdgePolarityModes.BlackToWhite: return CornerPolarity.BlackToWhite;
        case EdgePolarityModes.WhiteToBlack: return CornerPolarity.WhiteToBlack;
        case EdgePolarityModes.Either: return CornerPolarity.Either;

        default: throw new ArgumentException("EdgePolarityMode could not be mapped to a CornerPolarity");
      }
    }

    /// <summary>
    /// Follows the polarity pair: CornerFindBy.Unknown throws with its own message, and the three
    /// real modes map by name.
    /// </summary>
    internal static FindByModes FindByModeConverter(CornerFindBy findBy)
    {
      switch(findBy)
      {
        case CornerFindBy.Unknown: throw new ArgumentException("CornerFindBy cannot be Unknown");
        case CornerFindBy.BestScore: return FindByModes.BestScore;
        case CornerFindBy.FirstEdge: return FindByModes.FirstEdge;
        case CornerFindBy.LastEdge: return FindByModes.LastEdge;

        default: throw new ArgumentException("CornerFindBy could not be mapped to a FindByMode");
      }
    }

    /// <summary>
    /// Never yields CornerFindBy.Unknown, so only BestScore, FirstEdge and LastEdge round-trip.
    /// </summary>
    internal static CornerFindBy FindByModeConverter(FindByModes findBy)
    {
      switch (findBy)
      {
        case FindByModes.BestScore: return CornerFindBy.BestScore;
        case FindByModes.FirstEdge: return CornerFindBy.FirstEdge;
        case FindByModes.LastEdge: return CornerFindBy.LastEdge;

        default: throw new ArgumentException("FindByMode could not be mapped to a CornerFindBy");
      }
    }

    /// <summary>
    /// Unlike most converters here, an unmatched value returns Unknown instead of throwing. A
    /// caller must test for Unknown rather than rely on an exception.
    /// </summary>
    internal static FeatureTypes FeatureTypeConverter(Cognex.Alignment.AlignSensorClasses.Enums.FeatureType internalFeatureType)
    {
      switch(internalFeatureType)
      {
        case Cognex.Alignment.AlignSensorClasses.Enums.FeatureType.Pattern: return FeatureTypes.Pattern;
        case Cognex.Alignment.AlignSensorClasses.Enums.FeatureType.FixtureAndCorner: return FeatureTypes.FixtureAndCorner;

        default: return FeatureTypes.Unknown;
      }
    }

    /// <summary>
    /// Same fallback: any SDK type other than Pattern or FixtureAndCorner, including
    /// FeatureTypes.Unknown, becomes the internal Unknown.
    /// </summary>
    internal static Cognex.Alignment.AlignSensorClasses.Enums.FeatureType FeatureTypeConverter(FeatureTypes SDKFeatureType)
    {
      switch(SDKFeatureType)
      {
        case FeatureTypes.Pattern: return Cognex.Alignment.AlignSensorClasses.Enums.FeatureType.Pattern;
        case FeatureTypes.FixtureAndCorner: return Cognex.Alignment.AlignSensorClasses.Enums.FeatureType.FixtureAndCorner;

        default: return Cognex.Alignment.AlignSensorClasses.Enums.FeatureType.Unknown;
      }
    }

    /// <summary>
    /// Unmatched region types become None instead of throwing, and that includes
    /// MaximizeSearchRegion.
    /// </summary>
    internal static DisplayRegionType EditRegionTypeConverter(EditRegionTypes regionType)
    {
      switch (regionType)
      {
        case EditRegionTypes.Edge0Region: return DisplayRegionType.Edge0;
        case EditRegionTypes.Edge1Region: return DisplayRegionType.Edge1;
        case EditRegionTypes.PatternSeachRegion: return DisplayRegionType.SearchRegion;
        case EditRegionTypes.PatternTrainRegion: return DisplayRegionType.TrainRegion;
        case EditRegionTypes.CustomCalibrationOrigin: return DisplayRegionType.CustomCalibrationOrigin;

        default: return DisplayRegionType.None;
      }
    }

    /// <summary>
    /// AreaForIdentify maps to MaximizeSearchRegion, but the overload above sends
    /// MaximizeSearchRegion to None, so that value does not round-trip. None and any other unlisted
    /// display type throw NotSupportedException.
    /// </summary>
    internal static EditRegionTypes EditRegionTypeConverter(DisplayRegionType regionType)
    {
      switch(regionType)
      {
        case DisplayRegionType.Edge0: return EditRegionTypes.Edge0Region;
        case DisplayRegionType.Edge1: return EditRegionTypes.Edge1Region;
        case DisplayRegionType.SearchRegion: return EditRegionTypes.PatternSeachRegion;
        case DisplayRegionType.TrainRegion: return EditRegionTypes.PatternTrainRegion;
        case DisplayRegionType.CustomCalibrationOrigin: return EditRegionTypes.CustomCalibrationOrigin;
        case DisplayRegionType.AreaForIdentify: return EditRegionTypes.MaximizeSearchRegion;

        default: throw new NotSupportedException(string.Format("{0} cannot be converted to EditRegionTypes", regionType.ToString()));
      }
    }

    /// <summary>
    /// Reads the recipe's Configuration and passes it to the internal-to-SDK overload below, so it
    /// throws on the same unmatched values.
    /// </summary>
    internal static RecipeConfigurations RecipeConfigurationsConverter(ClassRecipe recipe)
    {
      return RecipeConfigurationsConverter(recipe.Configuration);
    }

    /// <summary>
    /// Maps the ten listed members by name. Any other value throws NotImplementedException naming
    /// the internal value, so a member added to either enumeration needs a case in both directions.
    /// </summary>
    internal static RecipeConfigurations RecipeConfigurationsConverter(Cognex.Alignment.AlignSensorClasses.Enums.RecipeConfigurations internalRecipeConfigurationType)
    {
      switch(internalRecipeConfigurationType)
      {
        case Cognex.Alignment.AlignSensorClasses.Enums.RecipeConfigurations.Default: return RecipeConfigurations.Default;
        case Cognex.Alignment.AlignSensorClasses.Enums.RecipeConfigurations.OneCamera_OneFeature: return RecipeConfigurations.OneCamera_OneFeature;
        case Cognex.Alignment.AlignSensorClasses.Enums.RecipeConfigurations.OneCamera_TwoFeatures: return RecipeConfigurations.OneCamera_TwoFeatures;
        case Cognex.Alignment.AlignSensorClasses.Enums.RecipeConfigurations.OneCamera_ThreeFeatures: return RecipeConfigurations.OneCamera_ThreeFeatures;
        case Cognex.Alignment.AlignSensorClasses.Enums.RecipeConfigurations.OneCamera_FourFeatures: return RecipeConfigurations.OneCamera_FourFeatures;
        case Cognex.Alignment.AlignSensorClasses.Enums.RecipeConfigurations.TwoCameras_OneFeaturePerCamera: return RecipeConfigurations.TwoCameras_OneFeaturePerCamera;
        case Cognex.Alignment.AlignSensorClasses.Enums.RecipeConfigurations.TwoCameras_TwoFeaturesPerCamera: return RecipeConfigurations.TwoCameras_TwoFeaturesPerCamera;
        case Cognex.Alignment.AlignSensorClasses.Enums.RecipeConfigurations.OneCamera_ShuttlingCamera: return RecipeConfigurations.OneCamera_ShuttlingCamera;
        case Cognex.Alignment.AlignSensorClasses.Enums.RecipeConfigurations.OneCamera_ShuttlingPart: return RecipeConfigurations.OneCamera_ShuttlingPart;
        case Cognex.Alignment.AlignSensorClasses.Enums.RecipeConfigurations.Custom: return RecipeConfigurations.Custom;

        default: throw new NotImplementedException("No RecipeConfigurations enumeration implemented, matching internal " + internalRecipeConfigurationType.ToString());
      }
    }

    /// <summary>
    /// Mirror of the overload above; the two case lists must stay matched for configurations to
    /// round-trip.
    /// </summary>
    internal static Cognex.Alignment.AlignSensorClasses.Enums.RecipeConfigurations RecipeConfigurationsConverter(RecipeConfigurations recipeConfiguration)
    {
      switch(recipeConfiguration)
      {
        case RecipeConfigurations.Default: return Cognex.Alignment.AlignSensorClasses.Enums.RecipeConfigurations.Default;
        case RecipeConfigurations.OneCamera_OneFeature: return Cognex.Alignment.AlignSensorClasses.Enums.RecipeConfigurations.OneCamera_OneFeature;
        case RecipeConfigurations.OneCamera_TwoFeatures: return Cognex.Alignment.AlignSensorClasses.Enums.RecipeConfigurations.OneCamera_TwoFeatures;
        case RecipeConfigurations.OneCamera_ThreeFeatures: return Cognex.Alignment.AlignSensorClasses.Enums.RecipeConfigurations.OneCamera_ThreeFeatures;
        case RecipeConfigurations.OneCamera_FourFeatures: return Cognex.Alignment.AlignSensorClasses.Enums.RecipeConfigurations.OneCamera_FourFeatures;
        case RecipeConfigurations.TwoCameras_OneFeaturePerCamera: return Cognex.Alignment.AlignSensorClasses.Enums.RecipeConfigurations.TwoCameras_OneFeaturePerCamera;
        case RecipeConfigurations.TwoCameras_TwoFeaturesPerCamera: return Cognex.Alignment.AlignSensorClasses.Enums.RecipeConfigurations.TwoCameras_TwoFeaturesPerCamera;
        case RecipeConfigurations.OneCamera_ShuttlingCamera: return Cognex.Alignment.AlignSensorClasses.Enums.RecipeConfigurations.OneCamera_ShuttlingCamera;
        case RecipeConfigurations.OneCamera_ShuttlingPart: return Cognex.Alignment.AlignSensorClasses.Enums.RecipeConfigurations.OneCamera_ShuttlingPart;
        case RecipeConfigurations.Custom: return Cognex.Alignment.AlignSensorClasses.Enums.RecipeConfigurations.Custom;

        default: throw new NotImplementedException("No InternalRecipeConfigurationType available matching the provided recipeConfiguration " + recipeConfiguration.ToString());
      }
    }

    /// <summary>
    /// The five resolutions map by name in both directions, and anything else throws
    /// NotSupportedException.
    /// </summary>
    internal static CvsImageResolution DisplayImageResolutionsConverter(DisplayImageResolutions displayImageResolution)
    {
      switch(displayImageResolution)
      {
        case DisplayImageResolutions.Optimized: return CvsImageResolution.Optimized;
        case DisplayImageResolutions.Full: return CvsImageResolution.Full;
        case DisplayImageResolutions.Half: return CvsImageResolution.Half;
        case DisplayImageResolutions.Quarter: return CvsImageResolution.Quarter;
        case DisplayImageResolutions.Eighth: return CvsImageResolution.Eighth;
        
        default: throw new NotSupportedException(string.Format("{0} cannot be converted to InternalDisplayResolutionType", displayImageResolution.ToString()));
      }
    }

    internal static DisplayImageResolutions DisplayImageResolutionsConverter(CvsImageResolution internalDisplayImageResolution)
    {
      switch(internalDisplayImageResolution)
      {
        case CvsImageResolution.Optimized: return DisplayImageResolutions.Optimized;
        case CvsImageResolution.Full: return DisplayImageResolutions.Full;
        case CvsImageResolution.Half: return DisplayImageResolutions.Half;
        case CvsImageResolution.Quarter: return DisplayImageResolutions.Quarter;
        case CvsImageResolution.Eighth: return DisplayImageResolutions.Eighth;

        default: throw new NotSupportedException(string.Format("{0} cannot be converted to DisplayImageResolutions", internalDisplayImageResolution.ToString()));
      }     
    }

    /// <summary>
    /// Produces the capitalised strings Full, Half and Quarter, which the string overload below
    /// accepts whatever their letter case.
    /// </summary>
    internal static string LogImageFTPSettingsImageResolutionsConverter(LogImageFTPSettingsImageResolutions logImageFTPSettingsImageResolutions)
    {
      switch(logImageFTPSettingsImageResolutions)
      {
        case LogImageFTPSettingsImageResolutions.Full: return "Full";
        case LogImageFTPSettingsImageResolutions.Half: return "Half";
        case LogImageFTPSettingsImageResolutions.Quarter: return "Quarter";

        default: throw new NotSupportedException(string.Format("{0} cannot be converted to internal string representation", logImageFTPSettingsImageResolutions.ToString()));
      }
    }

    /// <summary>
    /// The input is lower-cased before matching, so "Half", "HALF" and "half" all give Half. The
    /// exception message still shows the string as it was passed.
    /// </summary>
    internal static LogImageFTPSettingsImageResolutions LogImageFTPSettingsImageResolutionsConverter(string internalLogImageFTPSettingsImageResolutions)
    {
      switch(internalLogImageFTPSettingsImageResolutions.ToLower())
      {
        case "full": return LogImageFTPSettingsImageResolutions.Full;
        case "half": return LogImageFTPSettingsImageResolutions.Half;
        case "quarter": return LogImageFTPSettingsImageResolutions.Quarter;

        default: throw new NotSupportedException(string.Format("{0} cannot be converted to LogImageFTPSettingsImageResolutions", internalLogImageFTPSettingsImageResolutions.ToString()));
      }
    }

  }
}
