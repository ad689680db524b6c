/*
 * Checks that an align system's Backup writes a folder holding AlignSystemBackup.json, and that
 * Restore brings back the recipes, the selected recipe and the settings as they were at backup
 * time. It also checks that the manager can build a removed system anew from that folder. A second
 * test checks that Restore asks the given callback once per restore before it puts back a camera
 * address that has changed, and puts it back only on true. A third test checks that bad paths make
 * Backup and Restore return false, and that too many recipes for the target throw.
 */
using System;
using System.IO;
using System.Linq;
using Cognex.AlignmentSDK.Exceptions;
using Xunit;

namespace Cognex.AlignmentSDK.Tests
{
    public class BackupTests
    {
        /// <summary>
        /// Only names a folder: a GUID in "N" form is 32 hex digits with no hyphens, so runs never
        /// share a folder. The File.Exists check after the first Backup shows that Backup is
        /// expected to create the folder.
        /// </summary>
        private static string Folder()
        {
            return Path.Combine(Path.GetTempPath(), "backup-" + Guid.NewGuid().ToString("N"));
        }

        [Fact]
        public void ABackupRestoresTheSystemAndBuildsItAnew()
        {
            TestWorld.Fresh();
            var manager = TestWorld.Manager();
            var system = manager.NewAlignSystem("Line1", "pair", TestWorld.Free(manager, "127.0.0.11", "127.0.0.12"));
            system.NewRecipe("Part A", "");
            var settings = system.GetAlignSystemSettings();
            // Port 3100 goes into the backup and 3200 is set afterwards, so the 3100 read after
            // Restore can only have come from the backup.
            settings.PLC.TCP.Port = 3100;
            system.SetAlignSystemSettings(settings);
            string folder = Folder();
            Assert.True(system.Backup(folder));
            Assert.True(File.Exists(Path.Combine(folder, "AlignSystemBackup.json")));

            // After the backup, Part B is added and Default removed. Restore is expected to give
            // exactly Default and Part A in that order, with Default selected again.
            system.NewRecipe("Part B", "");
            system.RemoveRecipe("Default");
            settings.PLC.TCP.Port = 3200;
            system.SetAlignSystemSettings(settings);
            Assert.True(system.Restore(folder));
            Assert.Equal(new[] { "Default", "Part A" }, system.RecipeNames);
            Assert.Equal("Default", system.SelectedRecipe.Name);
            Assert.Equal(3100, system.GetAlignSystemSettings().PLC.TCP.Port);

            // The manager must be left with no system, so the system built from the folder cannot
            // be the old object.
            manager.RemoveAlignSystem(system);
            Assert.Empty(manager.AlignSystems);
            var rebuilt = manager.NewAlignSystem(folder);
            Assert.Equal("Line1", rebuilt.Name);
            Assert.Equal(new[] { "127.0.0.11", "127.0.0.12" }, rebuilt.Cameras.Select(c => c.IPAddress.ToString()));
            Assert.Equal(new[] { "Default", "Part A" }, rebuilt.RecipeNames);
            Assert.Equal(3100, rebuilt.GetAlignSystemSettings().PLC.TCP.Port);
            Assert.Same(rebuilt, manager.SelectedAlignSystem);
            // The rebuilt cameras are expected to keep the backed-up cameras' MAC addresses, in
            // camera order.
            Assert.Equal(new[] { "00:D0:24:00:00:11", "00:D0:24:00:00:12" }, rebuilt.Cameras.Select(c => c.MACAddress));
        }

        [Fact]
        public void RestoreAsksBeforeItPutsBackTheBackedUpAddress()
        {
            var system = TestWorld.NewSystem("127.0.0.11", "127.0.0.12");
            string folder = Folder();
            Assert.True(system.Backup(folder));
            // The second camera's address changes on the device itself, so it no longer matches
            // the backup.
            TestWorld.Device("127.0.0.12").IPAddress = "127.0.0.22";
            int asked = 0;
            Assert.True(system.Restore(folder, () => { asked++; return false; }));
            Assert.Equal(1, asked);
            Assert.Equal("127.0.0.22", system.Cameras[1].IPAddress.ToString());
            Assert.True(system.Restore(folder, () => { asked++; return true; }));
            Assert.Equal(2, asked);
            Assert.Equal("127.0.0.12", system.Cameras[1].IPAddress.ToString());
        }

        [Fact]
        public void BackupAndRestoreReportFailures()
        {
            TestWorld.Fresh();
            var manager = TestWorld.Manager();
            var system = manager.NewAlignSystem("Line1", "", TestWorld.Free(manager, "127.0.0.11"));
            // Path.GetTempFileName creates an empty file, so a path inside it cannot become a
            // folder and Backup must report false.
            string file = Path.GetTempFileName();
            Assert.False(system.Backup(Path.Combine(file, "inside")));
            // A folder that was never created holds no backup, so Restore reports false.
            Assert.False(system.Restore(Folder()));
            Assert.Throws<ArgumentNullException>(() => manager.NewAlignSystem(""));

            system.NewRecipe("Two", "");
            system.NewRecipe("Three", "");
            system.NewRecipe("Four", "");
            string folder = Folder();
            Assert.True(system.Backup(folder));
            var small = manager.NewAlignSystem("Small", "", TestWorld.Free(manager, "127.0.0.14"));
            Assert.Throws<OutOfRecipeStorageException>(() => small.Restore(folder));
        }
    }
}
