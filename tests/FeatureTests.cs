/*
 * Tests the per-feature settings of a camera in a simulated alignment system: pattern training and
 * search, feature types chosen by the recipe configuration, pattern and edge settings that
 * round-trip, and exposure settings chosen by type and index. NewCamera builds a fresh system with
 * a chosen recipe configuration and returns its first camera. Scene produces a reproducible grey
 * noise image that can be shifted by whole pixels. The test puts it on the simulated device, so a
 * pattern trained on one image can be found at a known offset in another.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Cognex.AlignmentSDK.Enumerations;
using Cognex.AlignmentSDK.Interfaces;
using Xunit;

namespace Cognex.AlignmentSDK.Tests
{
    public class FeatureTests
    {
        /// <summary>
        /// Each call creates a new system on the same test camera and sets the configuration before
        /// returning. The default configuration gives the camera features 1 and 2 only.
        /// </summary>
        private static IAlignCamera NewCamera(RecipeConfigurations configuration = RecipeConfigurations.OneCamera_TwoFeatures)
        {
            var system = TestWorld.NewSystem("127.0.0.11");
            system.SetSelectedRecipeConfiguration(configuration);
            return system.Cameras[0];
        }

        /// <summary>A grey noise scene, moved by (dx, dy) pixels.</summary>
        private static Bitmap Scene(int dx, int dy)
        {
            // A fixed seed makes every call produce the same noise, so a shifted scene contains
            // exactly the trained content moved by (dx, dy).
            var random = new Random(7);
            var noise = new byte[480, 640];
            for (int y = 0; y < 480; y++)
                for (int x = 0; x < 640; x++)
                    noise[y, x] = (byte)random.Next(256);
            var bitmap = new Bitmap(640, 480, PixelFormat.Format24bppRgb);
            var data = bitmap.LockBits(new Rectangle(0, 0, 640, 480), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            // Rows are addressed by data.Stride and not by 3 × 640, since bitmap rows may be
            // padded. The buffer therefore covers the whole locked area.
            var bytes = new byte[data.Stride * 480];
            for (int y = 0; y < 480; y++)
                for (int x = 0; x < 640; x++)
                {
                    // The source index is wrapped into range, and adding the width or height
                    // before the second modulo keeps it non-negative. For example, x = 0 and dx =
                    // 7 gives (−7 % 640 + 640) % 640 = 633, so the content moves right by dx and
                    // wraps around the edge.
                    byte value = noise[((y - dy) % 480 + 480) % 480, ((x - dx) % 640 + 640) % 640];
                    // Writing one value to all three bytes (blue, green, red) of the pixel makes
                    // the image grey.
                    bytes[y * data.Stride + 3 * x] = bytes[y * data.Stride + 3 * x + 1] = bytes[y * data.Stride + 3 * x + 2] = value;
                }
            // Copies the whole buffer to the locked bits in one call; UnlockBits must follow
            // before the bitmap is used.
            Marshal.Copy(bytes, 0, data.Scan0, bytes.Length);
            bitmap.UnlockBits(data);
            return bitmap;
        }

        [Fact]
        public void ATrainedPatternIsFoundWhereItMoved()
        {
            var camera = NewCamera();
            var feature = camera.GetFeature(1);
            TestWorld.Device("127.0.0.11").Image = Scene(0, 0);
            Assert.True(feature.Train());
            // Train on the unshifted scene, then run on the same scene moved 7 right and 5 up.
            TestWorld.Device("127.0.0.11").Image = Scene(7, -5);
            Assert.True(feature.AcquireAndRun());
            var result = feature.GetResult();
            Rectangle train = feature.GetPatternSetting().GetPatternTrainRegion();
            // The found pose is the centre of the train region plus the shift. Exact equality
            // holds because the shift is a whole number of pixels on identical noise.
            Assert.Equal(train.X + train.Width / 2.0 + 7, result.PoseX);
            Assert.Equal(train.Y + train.Height / 2.0 - 5, result.PoseY);
            Assert.Equal(0, result.Angle);
            Assert.True(result.Score > 99);
            // Feature 3 does not exist under the two-feature configuration, so training it returns
            // false rather than throwing.
            Assert.False(camera.GetFeature(3).Train());
        }

        [Fact]
        public void FeatureTypesFollowTheRecipeAndChangeAfterARun()
        {
            var camera = NewCamera();
            var feature = camera.GetFeature(2);
            Assert.Equal(FeatureTypes.Pattern, feature.GetFeatureType());
            // Edge settings are refused with NotSupportedException while the feature is a Pattern.
            Assert.Throws<NotSupportedException>(() => feature.GetEdge0Setting());
            Assert.True(feature.SetFeatureType(FeatureTypes.FixtureAndCorner));
            Assert.Equal(FeatureTypes.FixtureAndCorner, feature.GetFeatureType());
            // Changing feature 2's type leaves feature 1 as it was.
            Assert.Equal(FeatureTypes.Pattern, camera.GetFeature(1).GetFeatureType());
            // An unknown feature fails SetFeatureType with an AggregateException, unlike the false
            // result of Train for the same feature.
            Assert.Throws<AggregateException>(() => camera.GetFeature(3).SetFeatureType(FeatureTypes.Pattern));
        }

        [Fact]
        public void AFailedTypeChangeLeavesLaterCallsWorking()
        {
            var camera = NewCamera();
            // The same failing call is made before and after a successful run to show that the
            // failure leaves no state behind that breaks later calls.
            Assert.Throws<AggregateException>(() => camera.GetFeature(7).SetFeatureType(FeatureTypes.FixtureAndCorner));
            Assert.True(camera.GetFeature(1).AcquireAndRun());
            Assert.Throws<AggregateException>(() => camera.GetFeature(7).SetFeatureType(FeatureTypes.FixtureAndCorner));
            Assert.True(camera.GetFeature(2).SetFeatureType(FeatureTypes.FixtureAndCorner));
            Assert.True(camera.GetFeature(2).AcquireAndRun());
        }

        [Fact]
        public void PatternSettingsRoundTripAndTheTrainRegionIsColumnThenRow()
        {
            var camera = NewCamera();
            var pattern = camera.GetFeature(1).GetPatternSetting();
            Assert.True(pattern.SetContrastThreshold(12));
            Assert.True(pattern.SetAngleRange(30));
            Assert.True(pattern.SetAcceptThreshold(70));
            Assert.True(pattern.SetNominalScale(1.5f));
            Assert.True(pattern.SetClutterInScoreEnabled(false));
            pattern.SetGraphicsEnabled(PatternGraphics.Cross);
            pattern.SetInformationEnabled(false);
            // The setting object is fetched again so the asserts read back what was stored, not
            // what the first object held.
            pattern = camera.GetFeature(1).GetPatternSetting();
            Assert.Equal(new[] { 12f, 30f, 70f, 1.5f }, new[] { pattern.GetContrastThreshold(), pattern.GetAngleRange(), pattern.GetAcceptThreshold(), pattern.GetNominalScale() });
            Assert.False(pattern.GetClutterInScoreEnabled());
            Assert.Equal(PatternGraphics.Cross, pattern.GetGraphicsEnabled());
            Assert.False(pattern.GetInformationEnabled());
            pattern.SetGraphicsEnabled(PatternGraphics.Disabled);
            Assert.Equal(PatternGraphics.Disabled, pattern.GetGraphicsEnabled());

            var device = TestWorld.Device("127.0.0.11");
            // The train region is built from device cells: Column becomes X and Row becomes Y. So
            // row 100 and column 300 give Rectangle(300, 100, …), and the size stays at the 64×64
            // held in the store.
            device.Store.Cells["Target.1.Pattern.TrainRegion.Row"] = 100;
            device.Store.Cells["Target.1.Pattern.TrainRegion.Column"] = 300;
            Assert.Equal(new Rectangle(300, 100, 64, 64), pattern.GetPatternTrainRegion());
        }

        [Fact]
        public void EdgeSettingsRoundTripForBothEdgesOfAFixture()
        {
            var camera = NewCamera();
            var feature = camera.GetFeature(1);
            feature.SetFeatureType(FeatureTypes.FixtureAndCorner);
            foreach (var edge in new[] { feature.GetEdge0Setting(), feature.GetEdge1Setting() })
            {
                // Values are offset by EdgeID, so the reads below can tell the edges apart. Edge 0
                // gets threshold 40, and edge 1 gets threshold 41 and width 5 + 1 = 6.
                Assert.True(edge.SetAcceptThreshold(40 + edge.EdgeID));
                Assert.True(edge.SetEdgePolarity(EdgePolarityModes.WhiteToBlack));
                Assert.True(edge.SetEdgeWidth(5 + edge.EdgeID));
                Assert.True(edge.SetFindByMode(FindByModes.LastEdge));
                edge.SetGraphicsEnabled(EdgeGraphics.EdgeAndSearchRegion);
                edge.SetInformationEnabled(false);
            }
            var edge1 = feature.GetEdge1Setting();
            Assert.Equal(41, edge1.GetAcceptThreshold());
            Assert.Equal(40, feature.GetEdge0Setting().GetAcceptThreshold());
            Assert.Equal(EdgePolarityModes.WhiteToBlack, edge1.GetEdgePolarity());
            Assert.Equal(6, edge1.GetEdgeWidth());
            Assert.Equal(FindByModes.LastEdge, edge1.GetFindByMode());
            Assert.Equal(EdgeGraphics.EdgeAndSearchRegion, edge1.GetGraphicsEnabled());
            Assert.False(edge1.GetInformationEnabled());

            // After switching back to Pattern, the edge object fetched earlier throws
            // InvalidOperationException on use, and fetching a new one throws
            // NotSupportedException.
            feature.SetFeatureType(FeatureTypes.Pattern);
            Assert.Throws<InvalidOperationException>(() => edge1.GetEdgeWidth());
            Assert.Throws<NotSupportedException>(() => feature.GetEdge1Setting());
        }

        [Fact]
        public void ExposureSettingsComeFromTheirSelector()
        {
            var camera = NewCamera();
            // Feature exposures are indexed by feature number. The inspection and calibration
            // exposures take index 0.
            var first = camera.GetExposureSetting(ExposureSettingTypes.Feature, 1);
            var second = camera.GetExposureSetting(ExposureSettingTypes.Feature, 2);
            var inspection = camera.GetExposureSetting(ExposureSettingTypes.CustomInspection, 0);
            var calibration = camera.GetExposureSetting(ExposureSettingTypes.IntrinsicCalibration, 0);
            // Exposure times of 4, 6, 8 and 10 are what the simulated device holds for each
            // setting.
            Assert.Equal(new[] { 4f, 6f, 8f, 10f }, new[] { first.ExposureTime, second.ExposureTime, inspection.ExposureTime, calibration.ExposureTime });
            Assert.Equal(50f, second.LightIntensity);
            Assert.True(first.LightEnable);
            Assert.False(calibration.LightEnable);
            Assert.Equal(ExposureSettingTypes.CustomInspection, inspection.ExposureType);
            Assert.Equal(2, second.ExposureSettingID);
            Assert.Equal(1, first.CameraID);
            // There is no feature 3 in this configuration, so its exposure is refused with
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => camera.GetExposureSetting(ExposureSettingTypes.Feature, 3));
        }
    }
}
