/*
 * Tests how alignment systems are found, created, refreshed and configured over the simulated
 * camera network. Each test starts from TestWorld.Fresh and gets a system manager from
 * TestWorld.Manager. The manager builds systems from camera infos that TestWorld.Free selects, and
 * it keeps lists of unused and misconfigured cameras that are rebuilt on refresh.
 * AlignSystemFactory connects to an existing system through any of its cameras, checking firmware,
 * existing connections and reset state along the way. The device state is changed directly through
 * TestWorld.Device, so the failure cases can be set up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using Cognex.AlignmentSDK.Exceptions;
using Cognex.AlignmentSDK.Interfaces;
using Xunit;

namespace Cognex.AlignmentSDK.Tests
{
    public class NetworkTests
    {
        [Fact]
        public void CreateConnectsToTheSystemThatHoldsTheCamera()
        {
            TestWorld.Fresh();
            // The manager is disposed right after building the system, so the factory below
            // connects to a system that no manager holds.
            using (var manager = TestWorld.Manager())
                manager.NewAlignSystem("Line1", "", TestWorld.Free(manager, "127.0.0.11", "127.0.0.12"));

            // Connecting through the second camera still yields the system it belongs to, with the
            // name the manager gave it.
            IAlignSystem system = AlignSystemFactory.Create(IPAddress.Parse("127.0.0.12"));
            Assert.Equal("Line1", system.Name);
            Assert.True(system.IsConnected);
            system.Disconnect();
            IAlignSystem again = AlignSystemFactory.CreateAsync(IPAddress.Parse("127.0.0.11")).Result;
            // A new connection through the other camera compares equal and has the same hash code,
            // so equality follows the system itself and not the connecting address.
            Assert.Equal(system, again);
            Assert.Equal(system.GetHashCode(), again.GetHashCode());
            // The == operator is checked with a null left side, both against null and against a
            // real system.
            AlignSystem none = null;
            Assert.True(none == null);
            Assert.False(none == again);
            again.Disconnect();
        }

        [Fact]
        public void CreateFailsOnAConnectedCameraOrOldFirmwareAndRebootsWhenAResetIsRequired()
        {
            TestWorld.Fresh();
            // Here the manager is not disposed, so its system stays connected and blocks the
            // factory.
            var manager = TestWorld.Manager();
            IAlignSystem held = manager.NewAlignSystem("Line1", "", TestWorld.Free(manager, "127.0.0.11"));
            Assert.Throws<AlreadyConnectedException>(() => AlignSystemFactory.Create(IPAddress.Parse("127.0.0.11")));
            // The async path reports the same failure wrapped in an AggregateException by Wait.
            var error = Assert.Throws<AggregateException>(() => AlignSystemFactory.CreateAsync(IPAddress.Parse("127.0.0.11")).Wait());
            Assert.IsType<AlreadyConnectedException>(error.InnerException);
            held.Disconnect();

            // With the reset flag set on the device, Create still succeeds and clears the flag.
            TestWorld.Device("127.0.0.11").System.ResetRequired = true;
            var system = AlignSystemFactory.Create(IPAddress.Parse("127.0.0.11"));
            Assert.False(TestWorld.Device("127.0.0.11").System.ResetRequired);
            system.Disconnect();

            // An older firmware string makes Create fail with InvalidFirmwareException.
            TestWorld.Device("127.0.0.11").Firmware = "5.9.0";
            Assert.Throws<InvalidFirmwareException>(() => AlignSystemFactory.Create(IPAddress.Parse("127.0.0.11")));
        }

        [Fact]
        public void RefreshListsTheSystemsAndFindsTheSelectionAgain()
        {
            TestWorld.Fresh();
            var manager = TestWorld.Manager();
            var first = manager.NewAlignSystem("Line1", "", TestWorld.Free(manager, "127.0.0.11"));
            var second = manager.NewAlignSystem("Line2", "", TestWorld.Free(manager, "127.0.0.12", "127.0.0.13"));
            manager.SelectedAlignSystem = first;

            var events = new List<string>();
            // Handlers are attached after the selection is set, so only the refresh's own events
            // are recorded. The null-conditional gives an empty name when the selection is cleared
            // to null.
            manager.SelectedAlignSystemChanged += (s, a) => events.Add("selected " + a?.Name);
            manager.AlignSystemRemoved += (s, a) => events.Add("removed " + a.Name);
            manager.AlignSystemsCleared += (s, a) => events.Add("cleared");
            manager.AlignSystemAdded += (s, a) => events.Add("added " + a.Name);
            manager.AlignSystemRefreshed += (s, all, selected) => events.Add("refreshed " + all.Count + " " + selected.Name);
            manager.RefreshCameraLists();

            // Refresh first clears the selection, removes each system and raises cleared. It then
            // adds the systems again, reselects the one with the same name and raises refreshed
            // with the count and the selection.
            Assert.Equal(new[] { "selected ", "removed Line1", "removed Line2", "cleared", "added Line1", "added Line2", "selected Line1", "refreshed 2 Line1" }, events);
            // The reselected system equals the earlier object and is reconnected, while the other
            // system is listed but not connected.
            Assert.True(manager.SelectedAlignSystem.Equals(first));
            Assert.True(manager.SelectedAlignSystem.IsConnected);
            Assert.False(manager.AlignSystems.Single(a => a.Name == "Line2").IsConnected);
            Assert.True(manager.RefreshCameraListsAsync().Result);
            Assert.Equal(2, manager.AlignSystems.Count);

            // Disposing the manager disconnects every listed system.
            manager.Dispose();
            Assert.DoesNotContain(manager.AlignSystems, a => a.IsConnected);
        }

        [Fact]
        public void RefreshThrowsOnASystemWithOldFirmware()
        {
            TestWorld.Fresh();
            var manager = TestWorld.Manager();
            // The system is disconnected before the firmware change, so the refresh meets the old
            // firmware while rebuilding the list.
            manager.NewAlignSystem("Line1", "", TestWorld.Free(manager, "127.0.0.11")).Disconnect();
            TestWorld.Device("127.0.0.11").Firmware = "5.9.0";
            var error = Assert.Throws<AggregateException>(() => manager.RefreshCameraLists());
            Assert.IsType<InvalidFirmwareException>(error.InnerException);
        }

        [Fact]
        public void AFailedRefreshLeavesTheNextRefreshWorking()
        {
            TestWorld.Fresh();
            var manager = TestWorld.Manager();
            manager.NewAlignSystem("Line1", "", TestWorld.Free(manager, "127.0.0.11", "127.0.0.12")).Disconnect();
            // Removing the master camera's membership makes the refresh fail; it is restored
            // before the second refresh.
            var master = TestWorld.Device("127.0.0.11").Member;
            TestWorld.Device("127.0.0.11").Member = null;
            Assert.Throws<AggregateException>(() => manager.RefreshCameraLists());
            TestWorld.Device("127.0.0.11").Member = master;
            int added = 0;
            manager.AlignSystemAdded += (s, a) => added++;
            // The retried refresh adds the two-camera system once, showing that the failed attempt
            // left no partial list behind.
            manager.RefreshCameraLists();
            Assert.Equal(1, added);
        }

        [Fact]
        public void FreeAndMisconfiguredCamerasAreListedApart()
        {
            TestWorld.Fresh();
            var manager = TestWorld.Manager();
            var free = manager.GetUnusedCameraInfos();
            // A fresh world holds exactly one misconfigured camera, and it does not appear among
            // the unused cameras.
            var misconfigured = manager.GetMisconfiguredCameraInfos().Single();
            Assert.Equal("127.0.0.20", misconfigured.IPAddress.ToString());
            Assert.Equal("00:D0:24:00:00:20", misconfigured.MACAddress);
            Assert.DoesNotContain(free, c => c.MACAddress == misconfigured.MACAddress);
            Assert.True(manager.InMisconfiguredCameraInfos(misconfigured));
            Assert.False(manager.InUnusedCameraInfos(misconfigured));
            Assert.True(free.All(c => manager.InUnusedCameraInfos(c) && !manager.InMisconfiguredCameraInfos(c)));
        }

        [Fact]
        public void AMisconfiguredCameraBecomesFreeAfterItsPowerCycle()
        {
            TestWorld.Fresh();
            var manager = TestWorld.Manager();
            var camera = manager.GetMisconfiguredCameraInfos().Single();
            // Configuring the misconfigured camera reports through the out parameter that a manual
            // power cycle is needed. The wait and the refresh must both come before the camera
            // shows up as unused under its new name and address.
            manager.ConfigureCameraInfo(camera, "fixed", IPAddress.Parse("127.0.0.21"), IPAddress.Parse("255.0.0.0"), out bool powerCycle);
            Assert.True(powerCycle);
            camera.WaitOnManualPowerCycleToComplete(new CancellationTokenSource());
            manager.RefreshCameraLists();
            var now = manager.GetUnusedCameraInfos().Single(c => c.MACAddress == camera.MACAddress);
            Assert.Equal("fixed", now.Name);
            Assert.Equal("127.0.0.21", now.IPAddress.ToString());
            Assert.Empty(manager.GetMisconfiguredCameraInfos());

            // An already free camera can be reconfigured through the async call without a power
            // cycle.
            var result = manager.ConfigureCameraInfoAsync(now, "moved", IPAddress.Parse("127.0.0.22"), IPAddress.Parse("255.0.0.0")).Result;
            Assert.True(result.Success);
            Assert.False(result.ManualPowerCycleRequired);
        }

        [Fact]
        public void ConfigureRejectsASystemCameraAndAnUnknownAddress()
        {
            TestWorld.Fresh();
            var manager = TestWorld.Manager();
            var system = manager.NewAlignSystem("Line1", "", TestWorld.Free(manager, "127.0.0.11"));
            // A camera that belongs to a system cannot be reconfigured.
            Assert.Throws<NotSupportedException>(() => manager.ConfigureCameraInfo(system.Cameras[0], "x", IPAddress.Parse("127.0.0.30"), IPAddress.Parse("255.0.0.0"), out _));
            var gone = manager.GetUnusedCameraInfos()[0];
            // After the camera is moved and the lists are refreshed, the old info no longer
            // matches any camera, and using it throws NullReferenceException.
            manager.ConfigureCameraInfo(gone, "moved", IPAddress.Parse("127.0.0.31"), IPAddress.Parse("255.0.0.0"), out _);
            manager.RefreshCameraLists();
            Assert.Throws<NullReferenceException>(() => manager.ConfigureCameraInfo(gone, "x", IPAddress.Parse("127.0.0.32"), IPAddress.Parse("255.0.0.0"), out _));
        }

        [Fact]
        public void NewSystemsAreConnectedSelectedAndLedByTheFirstCamera()
        {
            TestWorld.Fresh();
            var manager = TestWorld.Manager();
            var one = manager.NewAlignSystem("One", "", TestWorld.Free(manager, "127.0.0.11"));
            // Camera IDs follow list order. The first listed camera gets ID 1 and is made master,
            // whatever its address. The newest system becomes the selected one.
            var two = manager.NewAlignSystem("Two", "pair", TestWorld.Free(manager, "127.0.0.13", "127.0.0.12"));
            Assert.True(one.IsConnected && two.IsConnected);
            Assert.Same(two, manager.SelectedAlignSystem);
            Assert.Equal("127.0.0.13", two.GetCameraByCameraID(1).IPAddress.ToString());
            Assert.Equal(2, two.GetCameraByIPAddress(IPAddress.Parse("127.0.0.12")).CameraID);
            Assert.True(TestWorld.Device("127.0.0.13").Member.IsMaster);
            Assert.False(TestWorld.Device("127.0.0.12").Member.IsMaster);
        }

        [Fact]
        public void NewSystemRejectsBadCameraLists()
        {
            TestWorld.Fresh();
            var manager = TestWorld.Manager();
            var free = manager.GetUnusedCameraInfos();
            // A list of three cameras is refused with NotSupportedException.
            Assert.Throws<NotSupportedException>(() => manager.NewAlignSystem("Three", "", free.Take(3).ToList()));
            // xUnit's Throws checks the exact type, so the empty list and the reused camera below
            // must raise a plain Exception.
            Assert.Throws<Exception>(() => manager.NewAlignSystem("None", "", new List<ICameraNetworkInfo>()));
            manager.NewAlignSystem("Line1", "", free.Take(1).ToList());
            manager.RefreshCameraLists();
            // After refresh, the camera reused from Line1 is rejected with a message naming the
            // system that holds it.
            var error = Assert.Throws<Exception>(() => manager.NewAlignSystem("Again", "", free.Take(1).ToList()));
            Assert.Contains("Line1", error.Message);
        }

        [Fact]
        public void AddIgnoresEmptySystemsAndRemoveFreesTheCameras()
        {
            TestWorld.Fresh();
            var manager = TestWorld.Manager();
            var first = manager.NewAlignSystem("Line1", "", TestWorld.Free(manager, "127.0.0.11"));
            var second = manager.NewAlignSystem("Line2", "", TestWorld.Free(manager, "127.0.0.12"));
            // A null system is ignored, leaving the count at two.
            manager.AddAlignSystem(null, true);
            Assert.Equal(2, manager.AlignSystems.Count);

            // Removing the selected system moves the selection to the remaining one. After a
            // refresh, its freed camera can build a new system.
            manager.RemoveAlignSystem(second);
            Assert.Same(first, manager.SelectedAlignSystem);
            Assert.Single(manager.AlignSystems);
            manager.RefreshCameraLists();
            Assert.NotNull(manager.NewAlignSystem("Again", "", TestWorld.Free(manager, "127.0.0.12")));
        }

        [Fact]
        public void RebootRaisesStartedThenCompletedAndClearsTheReset()
        {
            TestWorld.Fresh();
            var manager = TestWorld.Manager();
            var system = manager.NewAlignSystem("Line1", "", TestWorld.Free(manager, "127.0.0.11", "127.0.0.12"));
            TestWorld.Device("127.0.0.11").System.ResetRequired = true;
            var events = new List<string>();
            system.RebootStarted += (s, cameras) => events.Add("started " + cameras.Count);
            system.RebootCompleted += (s, cameras) => events.Add("completed " + cameras.Count);
            // Reboot raises started and then completed, each with both cameras of the system, and
            // clears the reset flag.
            system.Reboot();
            Assert.Equal(new[] { "started 2", "completed 2" }, events);
            Assert.False(TestWorld.Device("127.0.0.11").System.ResetRequired);
        }
    }
}
