/*
 * Tests recipe handling on a simulated camera. It covers creating, saving, copying, loading and
 * removing recipes, checks that they persist on the device across reconnects, and shows how the
 * selected recipe configuration decides which features a camera has. Names, configuration validity
 * and recipe storage limits are also checked. Every test connects a fresh system through
 * TestWorld.NewSystem and reads the device's stored recipes directly where the SDK does not expose
 * a value.
 */
using System;
using System.Linq;
using System.Net;
using Cognex.AlignmentSDK.Enumerations;
using Cognex.AlignmentSDK.Exceptions;
using Cognex.AlignmentSDK.Interfaces;
using Xunit;

namespace Cognex.AlignmentSDK.Tests
{
    public class RecipeTests
    {

        [Fact]
        public void RecipesAreMadeLoadedCopiedRemovedAndStayOnTheCamera()
        {
            var system = TestWorld.NewSystem("127.0.0.11");
            // A new recipe becomes the selected one. Its calibration index is stored on the
            // device.
            var recipe = system.NewRecipe("Part A", "first part", RecipeConfigurations.OneCamera_TwoFeatures, calibrationIndex: 2);
            Assert.Equal("Part A", system.SelectedRecipe.Name);
            Assert.Equal(RecipeConfigurations.OneCamera_TwoFeatures, system.GetRecipe("Part A").GetRecipeMode());
            // The description change reaches the device only through SaveSelectedRecipe, which the
            // later reconnect depends on.
            recipe.Description = "changed";
            Assert.True(system.SaveSelectedRecipe());

            // Saving under a new name copies the configuration and the calibration index to the
            // new recipe.
            var copy = system.SaveSelectedRecipeAs("Part B", "second part");
            Assert.Equal(RecipeConfigurations.OneCamera_TwoFeatures, copy.GetRecipeMode());
            Assert.Equal(2, TestWorld.Device("127.0.0.11").System.Recipes.Single(r => r.Name == "Part B").CalibrationIndex);
            Assert.Equal("Default", system.LoadRecipe("Default").Name);
            var loaded = system.LoadRecipeAsync("Part B").Result;
            Assert.True(loaded.SuccessfullyLoaded);
            Assert.Equal("Part B", loaded.SelectedRecipe.Name);
            // Removing Default succeeds here because other recipes remain; removing an unknown
            // name returns false rather than throwing.
            Assert.True(system.RemoveRecipe("Default"));
            Assert.False(system.RemoveRecipe("Unknown"));

            system.Disconnect();
            system.Connect();
            // After reconnecting, and again through a new factory connection, only the two
            // remaining recipes are listed, in creation order, with the saved description.
            Assert.Equal(new[] { "Part A", "Part B" }, system.RecipeNames);
            system.Disconnect();
            var again = AlignSystemFactory.Create(IPAddress.Parse("127.0.0.11"));
            Assert.Equal(new[] { "Part A", "Part B" }, again.RecipeNames);
            Assert.Equal("changed", again.GetRecipe("Part A").Description);
            again.Disconnect();
        }

        [Fact]
        public void TheConfigurationDecidesTheCameraFeatures()
        {
            var system = TestWorld.NewSystem("127.0.0.11");
            var camera = system.Cameras[0];
            system.SetSelectedRecipeConfiguration(RecipeConfigurations.OneCamera_TwoFeatures);
            Assert.Equal(FeatureTypes.Pattern, camera.GetFeature(2).GetFeatureType());
            // Feature 3 reads as Unknown rather than failing when the configuration has two
            // features.
            Assert.Equal(FeatureTypes.Unknown, camera.GetFeature(3).GetFeatureType());

            // Setting None leaves the recipe in Default mode, under which feature 2 is no longer a
            // pattern.
            system.SetSelectedRecipeConfiguration(RecipeConfigurations.None);
            Assert.Equal(RecipeConfigurations.Default, system.SelectedRecipe.GetRecipeMode());
            Assert.Equal(FeatureTypes.Unknown, camera.GetFeature(2).GetFeatureType());
            // A custom configuration takes a path, which is stored on the device's first recipe.
            system.SetSelectedRecipeConfiguration(RecipeConfigurations.Custom, "/jobs/custom.cxd");
            Assert.Equal(RecipeConfigurations.Custom, system.SelectedRecipe.GetRecipeMode());
            Assert.Equal("/jobs/custom.cxd", TestWorld.Device("127.0.0.11").System.Recipes[0].CustomConfigurationPath);
        }

        [Fact]
        public void ConfigurationsAreValidForTheirCameraCount()
        {
            var one = TestWorld.NewSystem("127.0.0.11");
            // None is valid only when the second argument is true.
            Assert.False(one.IsRecipeConfigurationValid(RecipeConfigurations.None));
            Assert.True(one.IsRecipeConfigurationValid(RecipeConfigurations.None, true));
            // A one-camera system accepts one-camera configurations and refuses two-camera ones; a
            // two-camera system does the reverse.
            Assert.True(one.IsRecipeConfigurationValid(RecipeConfigurations.OneCamera_ThreeFeatures));
            Assert.False(one.IsRecipeConfigurationValid(RecipeConfigurations.TwoCameras_OneFeaturePerCamera));
            var two = TestWorld.NewSystem("127.0.0.11", "127.0.0.12");
            Assert.True(two.IsRecipeConfigurationValid(RecipeConfigurations.TwoCameras_OneFeaturePerCamera));
            Assert.False(two.IsRecipeConfigurationValid(RecipeConfigurations.OneCamera_OneFeature));
        }

        [Fact]
        public void BadRecipeNamesTheLastRecipeAndAFullCameraAreRefused()
        {
            // This test uses its own camera, whose storage holds three recipes.
            var system = TestWorld.NewSystem("127.0.0.14");
            // Removing the only recipe throws IndexOutOfRangeException, and an empty name throws
            // ArgumentNullException.
            Assert.Throws<IndexOutOfRangeException>(() => system.RemoveRecipe("Default"));
            Assert.Throws<ArgumentNullException>(() => system.NewRecipe("", ""));
            // The name differs from the existing Default only in case and is refused with a plain
            // Exception. Loading an unknown name throws NullReferenceException.
            Assert.Throws<Exception>(() => system.NewRecipe("DEFAULT", ""));
            Assert.Throws<NullReferenceException>(() => system.LoadRecipe("Unknown"));
            system.NewRecipe("Two", "");
            system.NewRecipe("Three", "");
            // Default plus Two and Three fill the storage, so a fourth recipe throws
            // OutOfRecipeStorageException.
            Assert.Throws<OutOfRecipeStorageException>(() => system.NewRecipe("Four", ""));
        }
    }
}
