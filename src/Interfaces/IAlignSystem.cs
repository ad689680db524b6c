/*
 * One align system: its cameras, looked up by ID or IP address, connection and reboot, and
 * recipes. Recipes can be created, removed, loaded, saved or saved under a new name, and
 * configured. Backup and restore go through directories, and system-wide settings can be read and
 * written. The example program connects a system only when IsConnected is false. It creates a
 * recipe when RecipeNames is empty.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Cognex.AlignmentSDK.Classes.Settings;
using Cognex.AlignmentSDK.Enumerations;
using Cognex.AlignmentSDK.Interfaces.Settings;

namespace Cognex.AlignmentSDK.Interfaces
{
    public interface IAlignSystem
    {
        /// <summary>
        /// Both reboot events pass the list of affected cameras.
        /// </summary>
        event EventHandler<List<IAlignCamera>> RebootStarted;
        event EventHandler<List<IAlignCamera>> RebootCompleted;

        string Name { get; }
        string Description { get; }
        List<IAlignCamera> Cameras { get; }
        List<string> RecipeNames { get; }
        bool IsConnected { get; }
        IAlignRecipe SelectedRecipe { get; }

        IAlignCamera GetCameraByCameraID(int cameraID);
        IAlignCamera GetCameraByIPAddress(IPAddress ipAddress);
        void Connect();
        void Disconnect();
        void Reboot();
        void Remove();
        IAlignRecipe GetRecipe(string recipeName);
        /// <summary>
        /// When not given, the configuration is Default, both custom paths are null and the
        /// calibration index is 0.
        /// </summary>
        IAlignRecipe NewRecipe(string name, string description, RecipeConfigurations recipeConfiguration = RecipeConfigurations.Default, string customRecipeConfigurationPath = null, string customInspectionJobTemplatePath = null, int calibrationIndex = 0);
        bool RemoveRecipe(string name);
        IAlignRecipe LoadRecipe(string name);
        /// <summary>
        /// LoadRecipe returns the recipe directly. The task form returns an
        /// ILoadRecipeCompletedInfo with SuccessfullyLoaded and SelectedRecipe.
        /// </summary>
        Task<ILoadRecipeCompletedInfo> LoadRecipeAsync(string recipeName);
        bool SaveSelectedRecipe();
        IAlignRecipe SaveSelectedRecipeAs(string name, string description = "");
        void SetSelectedRecipeConfiguration(RecipeConfigurations newRecipeConfiguration, string customRecipeConfigurationPath = null);
        bool IsRecipeConfigurationValid(RecipeConfigurations recipeConfiguration, bool allowNone = false);
        bool Backup(string backupDirectory);
        /// <summary>
        /// The callback is optional and returns a bool. Backup and Restore both report their
        /// outcome as bool.
        /// </summary>
        bool Restore(string restoreDirectory, Func<bool> overWriteIPAddressCallback = null);
        /// <summary>
        /// Reading returns the concrete AlignSystemSettings, while writing accepts any
        /// IAlignSystemSettings.
        /// </summary>
        AlignSystemSettings GetAlignSystemSettings();
        void SetAlignSystemSettings(IAlignSystemSettings settings);
    }
}
