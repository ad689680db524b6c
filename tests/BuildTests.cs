/*
 * Follows a caller's path: refresh the camera lists, build a two-camera system from unused
 * cameras, dispose the manager, then reconnect through AlignSystemFactory by the first camera's
 * address and get an equal system.
 */
using System.Linq;
using Cognex.AlignmentSDK.Interfaces;
using Xunit;

namespace Cognex.AlignmentSDK.Tests
{
    public class BuildTests
    {
        [Fact]
        public void ACallerBuildsASystemAndConnectsToItAgain()
        {
            TestWorld.Fresh();
            var manager = new AlignSystemManager();
            manager.RefreshCameraLists();
            var free = manager.GetUnusedCameraInfos();
            // Sorted, because only the set of free cameras is asserted and not the order they are
            // found in.
            Assert.Equal(new[] { "127.0.0.11", "127.0.0.12", "127.0.0.13", "127.0.0.14" }, free.Select(c => c.IPAddress.ToString()).OrderBy(a => a));

            IAlignSystem system = manager.NewAlignSystem("Line1", "two cameras", free.Take(2).ToList());
            // Camera IDs are expected to follow list order, starting at 1.
            Assert.Equal(new[] { 1, 2 }, system.Cameras.Select(c => c.CameraID));
            Assert.Equal(free.Take(2).Select(c => c.IPAddress), system.Cameras.Select(c => c.IPAddress));

            manager.Dispose();
            IAlignSystem again = AlignSystemFactory.Create(free[0].IPAddress);
            Assert.True(again.Equals(system));
            again.Disconnect();
        }
    }
}
