// Stand-in for the camera class of the camera vendor's align-sensor library: one camera of a
// sensor, working on the stand-in camera device (its cells, image, job and results).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using AlignSensorClasses.Wrappers;
using Cognex.Alignment.AlignSensorClasses.Enums;
using Cognex.Alignment.AlignSensorClasses.Interfaces;
using Cognex.AlignSensorClasses.Interfaces;
using Cognex.AlignSensorClasses.Wrappers;
using Cognex.InSight;
using Cognex.InSight.Controls.Display;

namespace Cognex.AlignSensorClasses
{
    public class ClassInSight : IInSight
    {
        private string pendingGateway_;
        private Timer liveTimer_;

        public ClassInSight(InSightSensorWrapper inSightSensor, IApplicationSettings applicationSettings, INativeClientService nativeClientService,
                            CvsHostSensorWrapper hostSensor, int cameraID)
        {
            InSightSensor = inSightSensor;
            Device = hostSensor.Host.Device;
            CameraID = cameraID;
        }

        internal ClassInSight(CameraDevice device, int cameraID)
            : this(new InSightSensorWrapper(new CvsInSight()), null, null, new CvsHostSensorWrapper(device.Host), cameraID)
        {
        }

        internal CameraDevice Device { get; }
        internal ClassSensor Sensor { get; set; }
        public int CameraID { get; }

        public string Name { get { return Device.Name; } }
        public string IPAddress { get { return Device.IPAddress; } }
        public string SubnetMask { get { return Device.SubnetMask; } }
        public string DefaultGateway { get { return pendingGateway_ ?? Device.Gateway; } set { pendingGateway_ = value; } }
        public string DnsServer { get { return Device.DNS; } }
        public string DomainName { get { return Device.Domain; } }
        public bool IsDhcpEnabled { get { return Device.DHCP; } }
        public string MACAddress { get { return Device.MAC; } }
        public string Firmware { get { return Device.Firmware; } }
        public bool IsMaster { get; set; }
        public bool PassiveTransfer { get { return Device.Store.PassiveTransfer; } set { Device.Store.PassiveTransfer = value; } }
        public bool IsRobotMounted { get { return Device.Store.RobotMounted; } set { Device.Store.RobotMounted = value; } }
        public bool IsConnected { get { return InSightSensor.InSight.Connected; } }
        public bool SoftOnline { get { return Device.Store.Online; } }
        public ClassCustomCalibration CustomCalibration { get { return new ClassCustomCalibration(Device.Store); } }
        public InSightSensorWrapper InSightSensor { get; }
        public ClassTimeZones TimeZones { get; } = new ClassTimeZones();
        public StrobeSettings StrobeSettings { get { return new StrobeSettings(Device.Store); } }
        public JAutoCalibration AutoCalibrationSetting { get { return Device.Store.AutoCalibration; } }

        /// <summary>Live acquisition acquires and runs the job every 100 ms until it is turned off.</summary>
        public bool LiveAcquisition
        {
            get { return liveTimer_ != null; }
            set
            {
                liveTimer_?.Dispose();
                liveTimer_ = value ? new Timer(_ => { try { ManualAcquire(); } catch { } }, null, 0, 100) : null;
            }
        }

        /// <summary>Writes a pending gateway to the camera; true when it changed.</summary>
        internal bool ApplyGateway()
        {
            bool changed = pendingGateway_ != null && pendingGateway_ != Device.Gateway;
            if (pendingGateway_ != null)
                Device.Gateway = pendingGateway_;
            pendingGateway_ = null;
            return changed;
        }

        public void Connect()
        {
            InSightSensor.InSight.Connect(Device);
        }

        public void Disconnect()
        {
            LiveAcquisition = false;
            InSightSensor.InSight.Disconnect();
        }

        public void Online(bool online)
        {
            Device.Store.Online = online;
        }

        public void ManualAcquire()
        {
            CheckConnected();
            lock (Device)
            {
                if (Device.Image == null)
                    Device.Image = BlankImage();
                foreach (int feature in FeatureIDs())
                    Device.Results[feature] = Run(feature);
            }
            InSightSensor.InSight.OnResultsChanged();
        }

        public void SendImageToInsight(string fileName)
        {
            CheckConnected();
            using (var image = Image.FromFile(fileName))
                Device.Image = new Bitmap(image);
            ManualAcquire();
        }

        public void SaveImage(string fileName)
        {
            CheckConnected();
            Device.Image.Save(fileName, ImageFormat.Bmp);
        }

        public FeatureType GetFeatureType(int featureID)
        {
            if (Sensor?.SelectedRecipe == null || !Sensor.SelectedRecipe.Features.TryGetValue(CameraID + "." + featureID, out FeatureType type))
                return FeatureType.Unknown;
            return type;
        }

        /// <summary>Changes the type in the selected recipe and runs the job with it.</summary>
        public void SetFeatureType(int featureID, FeatureType featureType)
        {
            if (GetFeatureType(featureID) == FeatureType.Unknown)
                throw new ArgumentException("The camera has no feature " + featureID);
            Sensor.SelectedRecipe.Features[CameraID + "." + featureID] = featureType;
            ManualAcquire();
        }

        public void ClickButton(string name)
        {
            CheckConnected();
            var match = Regex.Match(name, @"^Target\.(\d+)\.(Pattern|CornerFinder\.Edge[01])\.Train$");
            if (!match.Success)
                throw new ArgumentException("No button " + name);
            int feature = int.Parse(match.Groups[1].Value);
            if (match.Groups[2].Value != "Pattern")
            {
                SetCell(name.Replace(".Train", ".Trained"), 1);
                return;
            }
            lock (Device)
            {
                if (Device.Image == null)
                    Device.Image = BlankImage();
                Device.TrainedPatterns[feature] = Pixels(Region($"Target.{feature}.Pattern.TrainRegion"));
            }
        }

        public ITargetInfo GetTargetInfo(int featureID)
        {
            return Device.Results.TryGetValue(featureID, out TargetInfo info) ? info : new TargetInfo();
        }

        /// <summary>
        /// Puts the display into editing the region; accepting writes it back to the cells. The
        /// maximize region sets the search region to the whole image and runs the job.
        /// </summary>
        public void StartEditRegion(CvsInSightDisplay display, int featureID, DisplayRegionType regionType, object a, string b, object c, string d)
        {
            CheckConnected();
            string prefix;
            switch (regionType)
            {
                case DisplayRegionType.TrainRegion: prefix = $"Target.{featureID}.Pattern.TrainRegion"; break;
                case DisplayRegionType.SearchRegion: prefix = $"Target.{featureID}.Pattern.SearchRegion"; break;
                case DisplayRegionType.Edge0: prefix = $"Target.{featureID}.CornerFinder.Edge0.Region"; break;
                case DisplayRegionType.Edge1: prefix = $"Target.{featureID}.CornerFinder.Edge1.Region"; break;
                case DisplayRegionType.CustomCalibrationOrigin: prefix = $"Target.{featureID}.Pattern.Origin"; break;
                case DisplayRegionType.AreaForIdentify:
                    SetRegion($"Target.{featureID}.Pattern.SearchRegion", new Rectangle(0, 0, Device.Width, Device.Height));
                    ManualAcquire();
                    return;
                default: throw new NotSupportedException(regionType + " cannot be edited");
            }
            display.BeginEdit(Region(prefix), region => SetRegion(prefix, region));
        }

        public float GetValueAsFloat(string cell) { return (float)GetCell(cell); }
        public CvsCheckBox GetCheckBox(string cell) { return new CvsCheckBox { Checked = GetCell(cell) != 0 }; }
        public CvsListBox GetListBox(string cell) { return new CvsListBox { Value = (int)GetCell(cell) }; }
        public void SetCheckBox(string cell, bool value) { SetCell(cell, value ? 1 : 0); }
        public void SetListBoxIndex(string cell, int index) { SetCell(cell, index); }

        public float GetContrastThreshold(int featureID) { return GetValueAsFloat($"Target.{featureID}.Pattern.ContrastThreshold"); }
        public void SetContrastThreshold(int featureID, float value, bool wait) { SetCell($"Target.{featureID}.Pattern.ContrastThreshold", value); }
        public float GetAngleRange(int featureID) { return GetValueAsFloat($"Target.{featureID}.Pattern.AngleRange"); }
        public void SetAngleRange(int featureID, float value, bool wait) { SetCell($"Target.{featureID}.Pattern.AngleRange", value); }
        public float GetPatternAcceptThreshold(int featureID) { return GetValueAsFloat($"Target.{featureID}.Pattern.AcceptThreshold"); }
        public void SetPatternAcceptThreshold(int featureID, float value, bool wait) { SetCell($"Target.{featureID}.Pattern.AcceptThreshold", value); }
        public float GetNominalScale(int featureID) { return GetValueAsFloat($"Target.{featureID}.Pattern.NominalScale"); }
        public void SetNominalScale(int featureID, float value, bool wait) { SetCell($"Target.{featureID}.Pattern.NominalScale", value); }
        public float GetClutterInScore(int featureID) { return GetValueAsFloat($"Target.{featureID}.Pattern.ClutterInScore"); }
        public void SetClutterInScore(int featureID, bool value, bool wait) { SetCheckBox($"Target.{featureID}.Pattern.ClutterInScore", value); }

        public int GetCornerAcceptThreshold(int featureID, int edgeID) { return (int)GetCell(Edge(featureID, edgeID, "AcceptThreshold")); }
        public void SetCornerAcceptThreshold(int featureID, int value, int edgeID, bool wait) { SetCell(Edge(featureID, edgeID, "AcceptThreshold"), value); }
        public CornerPolarity GetCornerPolarity(int featureID, int edgeID) { return (CornerPolarity)GetCell(Edge(featureID, edgeID, "Polarity")); }
        public void SetCornerPolarity(int featureID, CornerPolarity value, int edgeID, bool wait) { SetCell(Edge(featureID, edgeID, "Polarity"), (int)value); }
        public int GetEdgeWidth(int featureID, int edgeID) { return (int)GetCell(Edge(featureID, edgeID, "EdgeWidth")); }
        public void SetEdgeWidth(int featureID, int value, int edgeID, bool wait) { SetCell(Edge(featureID, edgeID, "EdgeWidth"), value); }
        public CornerFindBy GetCornerFindBy(int featureID, int edgeID) { return (CornerFindBy)GetCell(Edge(featureID, edgeID, "FindBy")); }
        public void SetCornerFindBy(int featureID, CornerFindBy value, int edgeID, bool wait) { SetCell(Edge(featureID, edgeID, "FindBy"), (int)value); }

        /// <summary>What a camera that was sent no image acquires: a uniform grey image of its size.</summary>
        private Bitmap BlankImage()
        {
            var image = new Bitmap(Device.Width, Device.Height, PixelFormat.Format24bppRgb);
            using (var graphics = Graphics.FromImage(image))
                graphics.Clear(Color.Gray);
            return image;
        }

        private static string Edge(int featureID, int edgeID, string name)
        {
            return $"Target.{featureID}.CornerFinder.Edge{edgeID}.{name}";
        }

        private void CheckConnected()
        {
            if (!IsConnected)
                throw new InvalidOperationException("The camera " + IPAddress + " is not connected");
        }

        private IEnumerable<int> FeatureIDs()
        {
            return (Sensor?.SelectedRecipe?.Features.Keys ?? Enumerable.Empty<string>())
                .Where(k => k.StartsWith(CameraID + ".")).Select(k => int.Parse(k.Substring(k.IndexOf('.') + 1)));
        }

        /// <summary>
        /// Acquisition settings live per selector: "AcquisitionSettings.X" is the X of the
        /// selected one.
        /// </summary>
        private string Key(string cell)
        {
            if (cell.StartsWith("AcquisitionSettings.") && cell != "AcquisitionSettings.Selector")
                return "AcquisitionSettings." + (int)GetCell("AcquisitionSettings.Selector") + cell.Substring("AcquisitionSettings".Length);
            return cell;
        }

        private double GetCell(string cell)
        {
            string key = Key(cell);
            return Device.Store.Cells.TryGetValue(key, out double value) ? value : DefaultCell(key);
        }

        private void SetCell(string cell, double value)
        {
            Device.Store.Cells[Key(cell)] = value;
        }

        /// <summary>The values a new camera's job starts with.</summary>
        private double DefaultCell(string key)
        {
            var acquisition = Regex.Match(key, @"^AcquisitionSettings\.(\d+)\.(\w+)$");
            if (acquisition.Success)
            {
                int selector = int.Parse(acquisition.Groups[1].Value);
                switch (acquisition.Groups[2].Value)
                {
                    case "ExposureTime": return 4 + 2 * selector;
                    case "LightIntensity": return 25 * (selector + 1);
                    case "LightEnable": return selector == 3 ? 0 : 1;
                }
            }
            string name = Regex.Replace(key, @"^Target\.\d+\.", "");
            name = Regex.Replace(name, @"^CornerFinder\.Edge\d\.", "Edge.");
            switch (name)
            {
                case "Pattern.ContrastThreshold": return 10;
                case "Pattern.AngleRange": return 15;
                case "Pattern.AcceptThreshold": return 50;
                case "Pattern.NominalScale": return 1;
                case "Pattern.GraphicsDisplayMode": return 3;
                case "Pattern.GraphicsEnabled":
                case "Pattern.ShowPatternInfo":
                case "Edge.GraphicsEnabled":
                    return 1;
                case "Pattern.TrainRegion.Row": return Device.Height / 2 - 32;
                case "Pattern.TrainRegion.Column": return Device.Width / 2 - 32;
                case "Pattern.TrainRegion.Wide":
                case "Pattern.TrainRegion.High":
                    return 64;
                case "Pattern.SearchRegion.Row": return Device.Height / 2 - 80;
                case "Pattern.SearchRegion.Column": return Device.Width / 2 - 80;
                case "Pattern.SearchRegion.Wide":
                case "Pattern.SearchRegion.High":
                    return 160;
                case "Pattern.Origin.Row": return Device.Height / 2 - 10;
                case "Pattern.Origin.Column": return Device.Width / 2 - 10;
                case "Pattern.Origin.Wide":
                case "Pattern.Origin.High":
                    return 20;
                case "Edge.Region.Row": return Device.Height / 2 - 40;
                case "Edge.Region.Column": return Device.Width / 2 - 40;
                case "Edge.Region.Wide":
                case "Edge.Region.High":
                    return 80;
                case "Edge.AcceptThreshold": return 20;
                case "Edge.Polarity": return (int)CornerPolarity.Either;
                case "Edge.EdgeWidth": return 3;
                case "Edge.FindBy": return (int)CornerFindBy.BestScore;
                case "Edge.GraphicsDisplayMode": return 3;
                default: return 0;
            }
        }

        private Rectangle Region(string prefix)
        {
            return new Rectangle((int)GetCell(prefix + ".Column"), (int)GetCell(prefix + ".Row"), (int)GetCell(prefix + ".Wide"), (int)GetCell(prefix + ".High"));
        }

        private void SetRegion(string prefix, Rectangle region)
        {
            SetCell(prefix + ".Column", region.X);
            SetCell(prefix + ".Row", region.Y);
            SetCell(prefix + ".Wide", region.Width);
            SetCell(prefix + ".High", region.Height);
        }

        /// <summary>The grey values of a region of the current image, clipped to the image.</summary>
        private byte[,] Pixels(Rectangle region)
        {
            region.Intersect(new Rectangle(0, 0, Device.Image.Width, Device.Image.Height));
            var pixels = new byte[region.Height, region.Width];
            for (int y = 0; y < region.Height; y++)
                for (int x = 0; x < region.Width; x++)
                {
                    Color c = Device.Image.GetPixel(region.X + x, region.Y + y);
                    pixels[y, x] = (byte)((c.R + c.G + c.B) / 3);
                }
            return pixels;
        }

        /// <summary>
        /// Finds the trained pattern in the search region by exhaustive search for the smallest
        /// sum of absolute differences. X and Y are the centre of the best match.
        /// </summary>
        private TargetInfo Run(int feature)
        {
            if (!Device.TrainedPatterns.TryGetValue(feature, out byte[,] pattern) || pattern.Length == 0)
                return new TargetInfo();
            Rectangle search = Region($"Target.{feature}.Pattern.SearchRegion");
            byte[,] image = Pixels(search);
            search.Intersect(new Rectangle(0, 0, Device.Image.Width, Device.Image.Height));
            int h = pattern.GetLength(0), w = pattern.GetLength(1);
            long best = long.MaxValue;
            int bestX = 0, bestY = 0;
            for (int oy = 0; oy + h <= image.GetLength(0); oy++)
                for (int ox = 0; ox + w <= image.GetLength(1); ox++)
                {
                    long sad = 0;
                    for (int y = 0; y < h && sad < best; y++)
                        for (int x = 0; x < w; x++)
                            sad += Math.Abs(image[oy + y, ox + x] - pattern[y, x]);
                    if (sad < best)
                    {
                        best = sad;
                        bestX = ox;
                        bestY = oy;
                    }
                }
            if (best == long.MaxValue)
                return new TargetInfo();
            return new TargetInfo
            {
                X = search.X + bestX + w / 2.0,
                Y = search.Y + bestY + h / 2.0,
                Angle = 0,
                Score = 100.0 * (1 - best / (255.0 * w * h))
            };
        }
    }
}
