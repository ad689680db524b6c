using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cognex.AlignmentSDK;
using Cognex.AlignmentSDK.Interfaces;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Cognex.AlignmentSDK.Tests
{
    /// <summary>
    /// Points the stand-in network at a fresh copy of the shipped camera list, so each test starts
    /// with free cameras; the edit callback may change the list first.
    /// </summary>
    internal static class TestWorld
    {
        internal static string Fresh(Func<string, string> edit = null)
        {
            string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cameras.json");
            string path = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N") + ".json");
            string text = File.ReadAllText(shipped);
            File.WriteAllText(path, edit == null ? text : edit(text));
            Environment.SetEnvironmentVariable("STANDIN_CAMERAS", path);
            return path;
        }

        internal static AlignSystemManager Manager()
        {
            var manager = new AlignSystemManager();
            manager.RefreshCameraLists();
            return manager;
        }

        /// <summary>A connected system of the given free cameras in a fresh world.</summary>
        internal static IAlignSystem NewSystem(params string[] cameras)
        {
            Fresh();
            var manager = Manager();
            return manager.NewAlignSystem("Line1", "", Free(manager, cameras));
        }

        /// <summary>The stand-in camera device at the address, for setting up a test.</summary>
        internal static Cognex.InSight.CameraDevice Device(string address)
        {
            return Cognex.InSight.StandInWorld.Current.Find(address);
        }

        internal static List<ICameraNetworkInfo> Free(AlignSystemManager manager, params string[] addresses)
        {
            var free = manager.GetUnusedCameraInfos();
            return addresses.Select(a => free.Single(c => c.IPAddress.ToString() == a)).ToList();
        }
    }
}
