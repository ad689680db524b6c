/*
 * Puts the camera and system display controls in a window and clicks toolbar buttons by control
 * name. It then checks the inner display's zoom, orientation, images and status bar text. The
 * camera tests cover zoom and rotation steps, loading a bitmap into the camera, saving the raw and
 * the shown image, live video, the center cross and the toolbar and status bar switches. The
 * system tests check side-by-side and two by two layouts. Zoom and rotation are expected to act on
 * the selected sub-display only, while graphics and live video act on every sub-display.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Cognex.AlignmentSDK.Controls;
using Cognex.AlignmentSDK.Interfaces;
using Cognex.InSight.Controls.Display;
using Xunit;

namespace Cognex.AlignmentSDK.Tests
{
    public class DisplayTests
    {

        private static string TempFile(string extension)
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
        }

        [Fact]
        public void TheCameraDisplayShowsZoomsRotatesLoadsAndSavesTheImage()
        {
            var camera = TestWorld.NewSystem("127.0.0.11").Cameras[0];
            using (var form = Ui.Window())
            {
                var display = Ui.Host(form, (AlignCameraDisplay)AlignCameraDisplayFactory.Create(camera));
                var inner = Ui.Inner(display);
                Assert.Same(display, camera.ConnectedDisplay);
                // Gives the display an image; its 640 width is the one the fit check below divides
                // by.
                camera.GetFeature(1).AcquireAndRun();
                Assert.Equal(640, inner.InSight.Results.Image.AcquiredWidth);

                Ui.Click(display, "btnZoomFit");
                double fit = inner.ImageScale;
                // Fit takes the smaller of the width and height ratios so the whole image shows;
                // an 800 by 480 client area gives min(1.25, 1.0) = 1.0.
                Assert.Equal(Math.Min(inner.ClientSize.Width / 640.0, inner.ClientSize.Height / 480.0), fit, 6);
                Ui.Click(display, "btnZoomIn");
                Assert.Equal(CvsDisplayZoom.UserChoice, inner.ImageZoomMode);
                Assert.Equal(1.25, inner.ImageScale, 6);
                Ui.Click(display, "btnZoomOut");
                // From 1.25, zoom out is expected to give 0.9375, a factor of 0.75.
                Assert.Equal(0.9375, inner.ImageScale, 6);
                Ui.Click(display, "btnRotateCW");
                // One clockwise turn from Normal gives Rotate270. Two counterclockwise turns then
                // go 270 → 360 (Normal) → 90.
                Assert.Equal(CvsImageOrientation.Rotate270, inner.ImageOrientation);
                Ui.Click(display, "btnRotateCCW");
                Ui.Click(display, "btnRotateCCW");
                Assert.Equal(CvsImageOrientation.Rotate90, inner.ImageOrientation);

                // A 320 by 240 picture with one white pixel at (10, 20). After loading, the new
                // width and that pixel's red value of 255 on the device image show the file
                // reached the camera.
                string picture = TempFile(".bmp");
                using (var bitmap = new Bitmap(320, 240))
                {
                    bitmap.SetPixel(10, 20, Color.White);
                    bitmap.Save(picture, ImageFormat.Bmp);
                }
                Ui.AnswerFileDialog(picture);
                Ui.Click(display, "btnLoadImage");
                Assert.Equal(320, inner.InSight.Results.Image.AcquiredWidth);
                Assert.Equal(255, TestWorld.Device("127.0.0.11").Image.GetPixel(10, 20).R);

                string raw = TempFile(".bmp"), shown = TempFile(".bmp");
                // The first save is expected to write the image at its own 320 by 240 size, and
                // the second the display as shown, at the control's client size.
                Ui.AnswerFileDialog(raw, 0);
                Ui.Click(display, "btnSaveImage");
                Ui.AnswerFileDialog(shown, 1);
                Ui.Click(display, "btnSaveImage");
                using (var image = new Bitmap(raw))
                    Assert.Equal(new Size(320, 240), image.Size);
                using (var image = new Bitmap(shown))
                    Assert.Equal(inner.ClientSize, image.Size);
            }
        }

        [Fact]
        public void LiveVideoCrossStatusBarAndToolbarSettingsAct()
        {
            var camera = TestWorld.NewSystem("127.0.0.11").Cameras[0];
            using (var form = Ui.Window())
            {
                var display = Ui.Host(form, (AlignCameraDisplay)AlignCameraDisplayFactory.Create(camera));
                var inner = Ui.Inner(display);
                int results = 0;
                inner.ResultsChanged += (s, e) => results++;
                // While live video runs, at least three result updates are expected, and Load and
                // Save are disabled; turning live off enables Save again.
                Ui.Find<CheckBox>(display, "chkBoxLive").Checked = true;
                Ui.Pump(400);
                Assert.True(results >= 3);
                Assert.False(Ui.Find<Button>(display, "btnLoadImage").Enabled);
                Assert.False(Ui.Find<Button>(display, "btnSaveImage").Enabled);
                Ui.Find<CheckBox>(display, "chkBoxLive").Checked = false;
                Assert.True(Ui.Find<Button>(display, "btnSaveImage").Enabled);

                Ui.Click(display, "btnZoomFit");
                display.FOVCenterCrossEnabled = true;
                string shown = TempFile(".bmp");
                inner.SaveBitmap(shown);
                double scale = inner.ImageScale;
                using (var image = new Bitmap(shown))
                {
                    // Checks the 3 by 3 pixels around an image point scaled into the saved
                    // display, so a cross line one pixel off still counts. On a 640 by 480 image
                    // the center is (320, 240), so (320, 100) lies on the vertical line, (100,
                    // 240) on the horizontal one, and (100, 100) on neither.
                    Func<double, double, bool> redNear = (x, y) => Enumerable.Range(-1, 3).Any(dx => Enumerable.Range(-1, 3).Any(dy =>
                        image.GetPixel((int)(x * scale) + dx, (int)(y * scale) + dy).ToArgb() == Color.Red.ToArgb()));
                    Assert.True(redNear(320, 100));
                    Assert.True(redNear(100, 240));
                    Assert.False(redNear(100, 100));
                }

                // Display coordinates scaled from image pixel (50, 40) are expected to show that
                // pixel in the status bar.
                Ui.Raise(inner, "OnMouseMove", 50 * scale, 40 * scale);
                Assert.Equal("X: 50 Y: 40 Value: 128", Ui.Find<Label>(display, "lblDisplayStatusBar").Text);

                display.ShowGraphics = false;
                Assert.False(inner.ShowGraphics);
                display.ToolBarLoadImageEnabled = false;
                Assert.False(Ui.Find<Button>(display, "btnLoadImage").Enabled);
                display.ToolBarLiveVideoEnabled = false;
                Assert.False(Ui.Find<CheckBox>(display, "chkBoxLive").Enabled);
                display.ToolBarVisibility = false;
                display.StatusBarVisibility = false;
                Assert.False(display.ToolBarVisibility || display.StatusBarVisibility);
            }
        }

        [Fact]
        public void TheSystemDisplayShowsEveryCameraAndActsOnTheSelectedOne()
        {
            var system = TestWorld.NewSystem("127.0.0.11", "127.0.0.12");
            system.Cameras.ForEach(c => c.GetFeature(1).AcquireAndRun());
            using (var form = Ui.Window())
            {
                var display = Ui.Host(form, new AlignSystemDisplay(system));
                var subs = display.GetSubDisplays().Cast<AlignCameraDisplay>().ToList();
                Assert.Equal(2, subs.Count);
                // Equal tops, and the first right edge meeting the second left edge, mean the two
                // sub-displays sit side by side.
                Assert.Equal(subs[0].Top, subs[1].Top);
                Assert.Equal(subs[0].Right, subs[1].Left);
                Assert.True(subs[0].Width > 400);
                var inner = subs.Select(Ui.Inner).ToList();

                // Only the first sub-display zooms, and the second keeps FitWithMagnify. After a
                // click on the second, rotation turns only that one.
                Ui.Click(display, "btnZoomIn");
                Assert.Equal(CvsDisplayZoom.UserChoice, inner[0].ImageZoomMode);
                Assert.Equal(CvsDisplayZoom.FitWithMagnify, inner[1].ImageZoomMode);
                Ui.Raise(inner[1], "OnClick");
                Ui.Click(display, "btnRotateCW");
                Assert.Equal(CvsImageOrientation.Normal, inner[0].ImageOrientation);
                Assert.Equal(CvsImageOrientation.Rotate270, inner[1].ImageOrientation);

                // Pump lets the layout settle. The selected sub-display then fills the display and
                // the other is hidden.
                Ui.Find<CheckBox>(display, "chkBoxMaximizeSelectedSubDisplay").Checked = true;
                Ui.Pump();
                Assert.False(subs[0].Visible);
                Assert.True(subs[1].Visible);
                Assert.Equal(DockStyle.Fill, subs[1].Dock);

                // Graphics and live video are expected to reach both sub-displays, with at least
                // two result updates each.
                display.SetShowGraphics(false);
                Assert.True(inner.All(i => !i.ShowGraphics));
                var results = new int[2];
                inner[0].ResultsChanged += (s, e) => results[0]++;
                inner[1].ResultsChanged += (s, e) => results[1]++;
                Ui.Find<CheckBox>(display, "chkBoxLive").Checked = true;
                Ui.Pump(400);
                Ui.Find<CheckBox>(display, "chkBoxLive").Checked = false;
                Assert.True(results[0] >= 2 && results[1] >= 2);

                // Disconnecting is expected to remove every sub-display and clear the connected
                // system.
                display.DisconnectAlignSystem();
                Assert.Empty(display.GetSubDisplays());
                Assert.Null(display.ConnectedAlignSystem);
            }
        }

        [Fact]
        public void FourCamerasFillATwoByTwoGrid()
        {
            TestWorld.Fresh();
            TestWorld.Device("127.0.0.11").System = new Cognex.InSight.SystemStore();
            for (int id = 1; id <= 4; id++)
                TestWorld.Device("127.0.0.1" + id).Member = new Cognex.InSight.Membership { SystemName = "Grid", CameraID = id, IsMaster = id == 1, MasterMAC = "00:D0:24:00:00:11" };
            var system = AlignSystemFactory.Create(IPAddress.Parse("127.0.0.11"));
            using (var form = Ui.Window())
            {
                var subs = Ui.Host(form, new AlignSystemDisplay(system)).GetSubDisplays().Cast<Control>().ToList();
                // Sub-displays 0 and 1 form the top row and 2 and 3 the bottom row. Each pair of
                // right and left edges meets, and each pair of bottom and top edges meets.
                Assert.Equal(new[] { subs[0].Right, subs[0].Bottom, subs[2].Right, subs[1].Bottom },
                             new[] { subs[1].Left, subs[2].Top, subs[3].Left, subs[3].Top });
            }
        }
    }
}
