/*
 * Exercises interactive region editing on a camera display hosted in a test window. Each
 * Begin…Async call starts an edit and returns a task that completes only when the display's Accept
 * or Cancel toolbar button is clicked. Until then, the test drives the display with pumped UI
 * messages and mouse events that it raises itself. Finish and Cell are the two helpers: one waits
 * for an edit task, the other reads what the edit wrote into the simulated device's cell store.
 * The tests also check that the display rejects overlapping edits, edits during live acquisition,
 * and origin edits until a moveable origin is enabled.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Cognex.AlignmentSDK.Controls;
using Cognex.AlignmentSDK.Enumerations;
using Cognex.AlignmentSDK.Interfaces;
using Cognex.InSight.Controls.Display;
using Xunit;

namespace Cognex.AlignmentSDK.Tests
{
    public class EditTests
    {

        /// <summary>
        /// Pumps the UI through Ui.Until until the edit task finishes, because the task can only
        /// finish after the pumped form handles the toolbar click. Reading Result on a faulted task
        /// throws an AggregateException, so callers use this only where the edit is expected to
        /// succeed or be cancelled.
        /// </summary>
        private static IEditRegionCompletedInfo Finish(Task<IEditRegionCompletedInfo> task)
        {
            Ui.Until(() => task.IsCompleted);
            return task.Result;
        }

        /// <summary>
        /// Reads one raw numeric cell written to the simulated device that every test in this class
        /// connects to, so tests can check the values that reached the device rather than the SDK's
        /// view of them.
        /// </summary>
        private static double Cell(string name)
        {
            return TestWorld.Device("127.0.0.11").Store.Cells[name];
        }

        [Fact]
        public void ARegionDraggedOnTheDisplayIsAcceptedOrCancelled()
        {
            var system = TestWorld.NewSystem("127.0.0.11");
            var camera = system.Cameras[0];
            var feature = camera.GetFeature(1);
            var pattern = feature.GetPatternSetting();
            int completed = 0;
            // Counts every completed edit, accepted or cancelled, so the final assert can check
            // that one event fires per finished edit.
            feature.EditRegionCompleted += (s, info) => completed++;
            using (var form = Ui.Window())
            {
                var display = Ui.Host(form, (AlignCameraDisplay)AlignCameraDisplayFactory.Create(camera));
                var inner = Ui.Inner(display);
                // The feature is run once before reading ImageScale, so the display has an image
                // and a scale to report.
                feature.AcquireAndRun();
                Ui.Pump();
                // Mouse positions below are written in image pixels and multiplied by this scale
                // to give control coordinates for the raised events.
                double scale = inner.ImageScale;

                var edit = pattern.BeginEditPatternTrainRegionAsync();
                Ui.Pump();
                // While an edit is pending, the display is in its graphics-editing state, shows
                // the Accept/Cancel panel and disables image loading.
                Assert.Equal(CvsDisplayState.EditingGraphics, inner.State);
                Assert.True(Ui.Find<Panel>(display, "toolbarPanelAcceptCancel").Visible);
                Assert.False(Ui.Find<Button>(display, "btnLoadImage").Enabled);
                // Drags inside the train region by 40 pixels right and 20 down; the accepted
                // region is then checked with a ±1 range to allow for rounding through the scale.
                Ui.Raise(inner, "OnMouseDown", 320 * scale, 240 * scale);
                Ui.Raise(inner, "OnMouseMove", 360 * scale, 260 * scale);
                Ui.Raise(inner, "OnMouseUp", 360 * scale, 260 * scale);
                // The edit task completes only after this click, so Finish must come after it.
                Ui.Click(display, "toolbarbuttonAccept");
                var info = Finish(edit);
                Assert.True(info.Accepted);
                Assert.Equal(EditRegionTypes.PatternTrainRegion, info.EditRegionType);
                var moved = pattern.GetPatternTrainRegion();
                Assert.InRange(moved.X, 327, 329);
                Assert.InRange(moved.Y, 227, 229);
                // Accepting an edit hides the panel again, which leaves the display ready for the
                // next edit below.
                Assert.False(Ui.Find<Panel>(display, "toolbarPanelAcceptCancel").Visible);

                edit = pattern.BeginEditPatternSearchRegionAsync();
                Ui.Pump();
                // The drag is never finished with a mouse-up, and Cancel is clicked mid-drag.
                Ui.Raise(inner, "OnMouseDown", 320 * scale, 240 * scale);
                Ui.Raise(inner, "OnMouseMove", 300 * scale, 200 * scale);
                Ui.Click(display, "toolbarButtonCancel");
                Assert.False(Finish(edit).Accepted);
                // A cancelled edit writes nothing to the device, so the search-region column cell
                // must still be absent from the store.
                Assert.False(TestWorld.Device("127.0.0.11").Store.Cells.ContainsKey("Target.1.Pattern.SearchRegion.Column"));
                // Two, one for the accepted train edit and one for the cancelled search edit.
                Assert.Equal(2, completed);
            }
        }

        [Fact]
        public void EditsRefuseASecondEditAndLiveModeAndTheOriginNeedsAMoveableOrigin()
        {
            var system = TestWorld.NewSystem("127.0.0.11");
            var camera = system.Cameras[0];
            var pattern = camera.GetFeature(1).GetPatternSetting();
            using (var form = Ui.Window())
            {
                var display = Ui.Host(form, new AlignSystemDisplay(system));
                var sub = (AlignCameraDisplay)display.GetSubDisplay(camera);
                camera.GetFeature(1).AcquireAndRun();

                // The first edit is left pending so the next request collides with it.
                var first = pattern.BeginEditPatternTrainRegionAsync();
                Ui.Pump();
                Assert.True(Ui.Find<Panel>(display, "toolbarPanelAcceptCancel").Visible);
                var second = pattern.BeginEditPatternSearchRegionAsync();
                // The refused request comes back as a faulted task rather than a synchronous
                // throw. Its AggregateException wraps the InvalidOperationException.
                Ui.Until(() => second.IsCompleted);
                Assert.IsType<InvalidOperationException>(second.Exception.InnerException);
                Ui.Click(display, "toolbarbuttonAccept");
                Assert.True(Finish(first).Accepted);

                // With live acquisition running, a new edit is also refused through a faulted
                // task, and live mode is stopped again before the next steps.
                sub.StartLiveAcquisition();
                var live = pattern.BeginEditPatternTrainRegionAsync();
                Ui.Until(() => live.IsCompleted);
                Assert.IsType<InvalidOperationException>(live.Exception.InnerException);
                sub.StopLiveAcquisition();

                // Maximizing needs no mouse or button input: the task completes on its own as
                // accepted and sets the search region to the whole 640×480 image, stored as
                // column, row, width and height.
                var maximize = Finish(pattern.BeginMaximizePatternSearchRegionAsync());
                Assert.True(maximize.Accepted);
                Assert.Equal(EditRegionTypes.MaximizeSearchRegion, maximize.EditRegionType);
                Assert.Equal(new[] { 0.0, 0.0, 640.0, 480.0 }, new[] { Cell("Target.1.Pattern.SearchRegion.Column"), Cell("Target.1.Pattern.SearchRegion.Row"),
                                                                      Cell("Target.1.Pattern.SearchRegion.Wide"), Cell("Target.1.Pattern.SearchRegion.High") });

                // The synchronous variant throws directly while the system settings do not use a
                // moveable origin. Enabling UseMoveableOrigin and writing the settings back allows
                // the async origin edit.
                Assert.Throws<InvalidOperationException>(() => pattern.BeginEditPatternOrigin());
                var settings = system.GetAlignSystemSettings();
                settings.UseMoveableOrigin = true;
                system.SetAlignSystemSettings(settings);
                var origin = pattern.BeginEditPatternOriginAsync();
                Ui.Pump();
                Ui.Click(display, "toolbarbuttonAccept");
                Assert.Equal(EditRegionTypes.CustomCalibrationOrigin, Finish(origin).EditRegionType);

                // Edge settings exist only for a FixtureAndCorner feature, so the type is changed
                // before asking for edge 1. Its cancelled edit still reports which region type it
                // was.
                camera.GetFeature(1).SetFeatureType(FeatureTypes.FixtureAndCorner);
                var edge = camera.GetFeature(1).GetEdge1Setting().BeginEditEdgeRegionAsync();
                Ui.Pump();
                Ui.Click(display, "toolbarButtonCancel");
                var edgeInfo = Finish(edge);
                Assert.False(edgeInfo.Accepted);
                Assert.Equal(EditRegionTypes.Edge1Region, edgeInfo.EditRegionType);
            }
        }
    }
}
