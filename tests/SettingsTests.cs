/*
 * Tests reading and writing the alignment system settings of a two-camera simulated system. Each
 * test gets the settings tree, changes values, writes either the whole tree or one part back
 * through SetAlignSystemSettings, and reads again to check what was stored. Per-camera parts are
 * reached through getters that take a camera ID. Some writes reboot the system or create folders
 * on the device, and the tests watch these side effects through events and the device state.
 * Static helpers for time zones and controller register lists are also checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cognex.AlignmentSDK.Classes.Settings;
using Cognex.AlignmentSDK.Enumerations;
using Cognex.AlignmentSDK.Interfaces;
using Cognex.AlignmentSDK.Interfaces.Settings;
using Xunit;

namespace Cognex.AlignmentSDK.Tests
{
    public class SettingsTests
    {

        /// <summary>
        /// A foreign implementation of the settings interface, used only to check that the system
        /// refuses types it does not handle.
        /// </summary>
        private class OtherSettings : IAlignSystemSettings
        {
            public int Version { get { return 1; } }
        }

        [Fact]
        public void AChangedSettingsSetIsWhatTheNextReadGives()
        {
            var system = TestWorld.NewSystem("127.0.0.11", "127.0.0.12");
            var settings = system.GetAlignSystemSettings();
            settings.RunUncalibrated = true;
            settings.FTP.PassiveTransfer = true;
            settings.ImageLogging.Port = 2121;
            settings.ImageLogging.ImageResolution = LogImageFTPSettingsImageResolutions.Quarter;
            settings.DataLogging.Hostname = "data.local";
            settings.SNTP.UpdateFrequency = 30;
            settings.PLC.TCP.Port = 3001;
            settings.PLC.TCP.MessageLengthHeader = true;
            // The controller is set by type and read back by its display name, so the next read
            // checks ControllerName and not ControllerType.
            settings.PLC.SLMP.ControllerType = PLCContollerTypes.LSeries;
            settings.PLC.SLMP.InputDBRegister = SlmpRegister.ZR;
            settings.PLC.SLMP.PlcIP = "127.0.0.50";
            // Only camera 2's strobe edge is changed, so camera 1 must still read its RisingEdge
            // default.
            settings.Strobe.GetStrobeSettingsForCameraID(2).EdgeMode = StrobeEdgeMode.FallingEdge;
            settings.AutoCalibration.GetAutoCalibrationSettingsForCameraID(1).NumStepsX = 7;
            // RobotMounted's per-camera getter is named GetStrobeSettingsForCameraID and is used
            // as it stands.
            settings.RobotMounted.GetStrobeSettingsForCameraID(2).IsRobotMounted = true;
            settings.DisplayImageResolution.GetDisplayImageResolutionSettingsForCameraID(1).DisplayImageResolution = DisplayImageResolutions.Half;
            system.SetAlignSystemSettings(settings);

            var read = system.GetAlignSystemSettings();
            Assert.True(read.RunUncalibrated);
            Assert.True(read.FTP.PassiveTransfer);
            Assert.Equal(2121, read.ImageLogging.Port);
            Assert.Equal(LogImageFTPSettingsImageResolutions.Quarter, read.ImageLogging.ImageResolution);
            Assert.Equal("data.local", read.DataLogging.Hostname);
            Assert.Equal(30, read.SNTP.UpdateFrequency);
            Assert.Equal(3001, read.PLC.TCP.Port);
            Assert.True(read.PLC.TCP.MessageLengthHeader);
            Assert.Equal("L Series", read.PLC.SLMP.ControllerName);
            Assert.Equal(SlmpRegister.ZR, read.PLC.SLMP.InputDBRegister);
            Assert.Equal("127.0.0.50", read.PLC.SLMP.PlcIP);
            Assert.Equal(StrobeEdgeMode.FallingEdge, read.Strobe.GetStrobeSettingsForCameraID(2).EdgeMode);
            Assert.Equal(StrobeEdgeMode.RisingEdge, read.Strobe.GetStrobeSettingsForCameraID(1).EdgeMode);
            Assert.Equal(7, read.AutoCalibration.GetAutoCalibrationSettingsForCameraID(1).NumStepsX);
            Assert.True(read.RobotMounted.GetStrobeSettingsForCameraID(2).IsRobotMounted);
            Assert.Equal(DisplayImageResolutions.Half, read.DisplayImageResolution.GetDisplayImageResolutionSettingsForCameraID(1).DisplayImageResolution);
        }

        [Fact]
        public void EachPartAppliesAlone()
        {
            var system = TestWorld.NewSystem("127.0.0.11", "127.0.0.12");
            var settings = system.GetAlignSystemSettings();
            settings.FTP.PassiveTransfer = true;
            // Each part is written on its own, one after another, from the same tree. The read
            // below shows that every single-part write kept its own change.
            system.SetAlignSystemSettings(settings.FTP);
            settings.DataLogging.Port = 2200;
            system.SetAlignSystemSettings(settings.DataLogging);
            settings.ImageLogging.LogTrainImages = true;
            system.SetAlignSystemSettings(settings.ImageLogging);
            settings.SNTP.Hostname = "time.local";
            system.SetAlignSystemSettings(settings.SNTP);
            settings.PLC.TCP.Port = 3005;
            system.SetAlignSystemSettings(settings.PLC.TCP);
            settings.PLC.SLMP.Timeout = 500;
            system.SetAlignSystemSettings(settings.PLC.SLMP);
            // Per-camera parts are taken from the tree by camera ID and written as that camera's
            // part alone.
            var strobe = settings.Strobe.GetStrobeSettingsForCameraID(1);
            strobe.Enabled = true;
            system.SetAlignSystemSettings(strobe);
            var robot = settings.RobotMounted.GetStrobeSettingsForCameraID(1);
            robot.IsRobotMounted = true;
            system.SetAlignSystemSettings(robot);
            var calibration = settings.AutoCalibration.GetAutoCalibrationSettingsForCameraID(2);
            calibration.AngleMax = 4;
            system.SetAlignSystemSettings(calibration);
            var resolution = settings.DisplayImageResolution.GetDisplayImageResolutionSettingsForCameraID(2);
            resolution.DisplayImageResolution = DisplayImageResolutions.Eighth;
            system.SetAlignSystemSettings(resolution);

            var read = system.GetAlignSystemSettings();
            Assert.True(read.FTP.PassiveTransfer);
            Assert.Equal(2200, read.DataLogging.Port);
            Assert.True(read.ImageLogging.LogTrainImages);
            Assert.Equal("time.local", read.SNTP.Hostname);
            Assert.Equal(3005, read.PLC.TCP.Port);
            Assert.Equal(500, read.PLC.SLMP.Timeout);
            Assert.True(read.Strobe.GetStrobeSettingsForCameraID(1).Enabled);
            Assert.True(read.RobotMounted.GetStrobeSettingsForCameraID(1).IsRobotMounted);
            Assert.Equal(4, read.AutoCalibration.GetAutoCalibrationSettingsForCameraID(2).AngleMax);
            Assert.Equal(DisplayImageResolutions.Eighth, read.DisplayImageResolution.GetDisplayImageResolutionSettingsForCameraID(2).DisplayImageResolution);

            // Default instances of a part overwrite just that part. The full default settings then
            // reset top-level values such as RunUncalibrated.
            system.SetAlignSystemSettings(PLCSettings_TCP.DefaultSettings());
            system.SetAlignSystemSettings(LogDataFTPSettings.DefaultSettings());
            read = system.GetAlignSystemSettings();
            Assert.Equal(PLCSettings_TCP.DefaultSettings().Port, read.PLC.TCP.Port);
            Assert.Equal(LogDataFTPSettings.DefaultSettings().Port, read.DataLogging.Port);
            system.SetAlignSystemSettings(AlignSystemSettings.DefaultSettings());
            Assert.False(system.GetAlignSystemSettings().RunUncalibrated);
        }

        [Fact]
        public void AProtocolOrGatewayChangeRebootsTheSystem()
        {
            var system = TestWorld.NewSystem("127.0.0.11", "127.0.0.12");
            var events = new List<string>();
            system.RebootStarted += (s, c) => events.Add("started");
            system.RebootCompleted += (s, c) => events.Add("completed");
            var settings = system.GetAlignSystemSettings();
            settings.Network.Gateway = "127.0.0.1";
            // A gateway change triggers one reboot, seen as a started and completed pair.
            system.SetAlignSystemSettings(settings.Network);
            Assert.Equal(new[] { "started", "completed" }, events);
            Assert.Equal("127.0.0.1", system.GetAlignSystemSettings().Network.Gateway);

            var plc = system.GetAlignSystemSettings().PLC;
            plc.CurrentProtocol = PLCProtocol.SLMP;
            // Changing the PLC protocol triggers a second reboot, bringing the total to four
            // events, and leaves no reset pending on the device.
            system.SetAlignSystemSettings(plc);
            Assert.Equal(4, events.Count);
            Assert.Equal(PLCProtocol.SLMP, system.GetAlignSystemSettings().PLC.CurrentProtocol);
            Assert.False(TestWorld.Device("127.0.0.11").System.ResetRequired);

            // Writing SNTP back unchanged causes no reboot, so the count stays at four.
            system.SetAlignSystemSettings(system.GetAlignSystemSettings().SNTP);
            Assert.Equal(4, events.Count);
        }

        [Fact]
        public void TheRecipeServerMovesTheRecipesAndLoggingMakesItsFolders()
        {
            var system = TestWorld.NewSystem("127.0.0.11", "127.0.0.12");
            var settings = system.GetAlignSystemSettings();
            settings.RecipeServer.Enabled = true;
            settings.RecipeServer.Directory = "/align";
            settings.ImageLogging.Enabled = true;
            settings.DataLogging.Enabled = true;
            // Enabling the recipe server moves recipes to the job server. With logging enabled,
            // the device gets root folders in the order recipe directory, image logging, data
            // logging.
            system.SetAlignSystemSettings(settings);
            var store = TestWorld.Device("127.0.0.11").System;
            Assert.True(store.RecipesOnJobServer);
            Assert.Equal(new[] { "/align", "ImageLogging", "DataLogging" }, store.RootFolders);
            // The recipe list is the same whether recipes are stored on the server or on the
            // camera.
            Assert.Equal(new[] { "Default" }, system.RecipeNames);

            var server = system.GetAlignSystemSettings().RecipeServer;
            Assert.True(server.Enabled);
            server.Enabled = false;
            // Disabling the server brings the recipes back and removes its directory folder, while
            // the recipe names stay the same.
            system.SetAlignSystemSettings(server);
            Assert.False(store.RecipesOnJobServer);
            Assert.DoesNotContain("/align", store.RootFolders);
            Assert.Equal(new[] { "Default" }, system.RecipeNames);
        }

        [Fact]
        public void TimeZoneHelpersAgreeAndTheLocatedServerFollowsSntp()
        {
            var system = TestWorld.NewSystem("127.0.0.11", "127.0.0.12");
            var zones = SNTPSettings.GetAllTimeZones(system);
            Assert.NotEmpty(zones);
            string last = zones[zones.Count - 1];
            // Converts the last zone name to its ID and checks the conversions both ways.
            // GetTimeZoneID also takes an index, which maps back to the same ID.
            int id = SNTPSettings.GetTimeZoneID(system, last);
            Assert.Equal(last, SNTPSettings.GetTimeZone(system, id));
            Assert.Equal(zones.Count - 1, SNTPSettings.GetTimeZoneIndex(system, id));
            Assert.Equal(id, SNTPSettings.GetTimeZoneID(system, zones.Count - 1));
            // An ID that matches no zone throws IndexOutOfRangeException.
            Assert.Throws<IndexOutOfRangeException>(() => SNTPSettings.GetTimeZoneIndex(system, -5));

            // There is no located server until SNTP is enabled with a hostname; after that, the
            // configured hostname is returned.
            Assert.Equal("", SNTPSettings.GetLocatedSNTPServer(system));
            var sntp = system.GetAlignSystemSettings().SNTP;
            sntp.Enabled = true;
            sntp.Hostname = "127.0.0.1";
            sntp.TimeZoneID = id;
            system.SetAlignSystemSettings(sntp);
            Assert.Equal("127.0.0.1", SNTPSettings.GetLocatedSNTPServer(system));
            Assert.Equal(id, system.GetAlignSystemSettings().SNTP.TimeZoneID);
        }

        [Fact]
        public void PlcTypesListTheControllersAndTheirRegisters()
        {
            var types = PLCSettings_SLMP.PLCTypes();
            // The controller list has three entries in this order, so the indexes below select L
            // Series and iQ-R Series.
            Assert.Equal(new[] { "Q Series", "L Series", "iQ-R Series" }, types.Select(t => t.ControllerName));
            Assert.Equal("D W R ZR", string.Join(" ", types[1].GetControlBlockRegisters()));
            Assert.DoesNotContain(SlmpRegister.R, types[2].GetStringResultBlockRegisters());
            // Every controller type offers at least one register across its status, input, output
            // and string-command lists.
            Assert.All(types, t => Assert.NotEmpty(t.GetStatusBlockRegisters().Concat(t.GetInputBlockRegisters()).Concat(t.GetOutputBlockRegisters()).Concat(t.GetStringCommandBlockRegisters())));

            var slmp = PLCSettings_SLMP.DefaultSettings();
            // The register setters store what they are given. These reads do not check the values
            // against any controller's register lists.
            slmp.ControlDBRegister = SlmpRegister.W;
            slmp.OutputDBRegister = SlmpRegister.R;
            slmp.StatusDBRegister = SlmpRegister.ZR;
            slmp.StringCommandDBRegister = SlmpRegister.W;
            slmp.StringResultDBRegister = SlmpRegister.R;
            Assert.Equal(new[] { SlmpRegister.W, SlmpRegister.R, SlmpRegister.ZR, SlmpRegister.W, SlmpRegister.R },
                         new[] { slmp.ControlDBRegister, slmp.OutputDBRegister, slmp.StatusDBRegister, slmp.StringCommandDBRegister, slmp.StringResultDBRegister });
        }

        [Fact]
        public void UnsupportedSettingsUnknownCamerasAndUnknownControllersAreRefused()
        {
            var system = TestWorld.NewSystem("127.0.0.11", "127.0.0.12");
            Assert.Throws<NotSupportedException>(() => system.SetAlignSystemSettings(new OtherSettings()));
            Assert.Throws<ArgumentNullException>(() => system.SetAlignSystemSettings(null));
            // Bare defaults of the per-camera parts are refused with ArgumentOutOfRangeException,
            // as is asking for camera 3 in a two-camera system.
            Assert.Throws<ArgumentOutOfRangeException>(() => system.SetAlignSystemSettings(StrobeSettings.DefaultSettings()));
            Assert.Throws<ArgumentOutOfRangeException>(() => system.SetAlignSystemSettings(RobotMountedSettings.DefaultSettings()));
            Assert.Throws<ArgumentOutOfRangeException>(() => system.SetAlignSystemSettings(DisplayImageResolutionSettings.DefaultSettings()));
            Assert.Throws<ArgumentOutOfRangeException>(() => system.GetAlignSystemSettings().AutoCalibration.GetAutoCalibrationSettingsForCameraID(3));

            var slmp = PLCSettings_SLMP.DefaultSettings();
            // An undefined controller type makes both the name and the register lookup throw
            // InvalidCastException.
            slmp.ControllerType = (PLCContollerTypes)99;
            Assert.Throws<InvalidCastException>(() => slmp.ControllerName);
            Assert.Throws<InvalidCastException>(() => slmp.GetInputBlockRegisters());
        }
    }
}
