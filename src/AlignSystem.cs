/*
 * Wraps an IAlignmentSensor and its InSight cameras as an IAlignSystem, covering connection,
 * cameras, recipes, settings, backup and restore. Nearly every member reaches the sensor through
 * GetImpl, which throws NotConnectedException when the sensor is null or disconnected; many public
 * getters catch that and fall back to cached or empty values. Recipe work is chained: NewRecipe
 * adds a recipe, loads it through the RecipeLoaded event, applies a configuration and saves it.
 * Settings objects are dispatched by runtime type to setters that write to the sensor or to a
 * camera's ClassInSight. Each setter then calls ProcessNewSettings, which pushes the settings and
 * reboots when the sensor reports that a reset is needed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Cognex.AlignmentSDK.Exceptions;
using Cognex.AlignmentSDK.Interfaces;
using Cognex.AlignmentSDK.Interfaces.Settings;
using Cognex.AlignmentSDK.Classes.Settings;
using Cognex.AlignmentSDK.Enumerations;
using Cognex.AlignSensorClasses;
using Cognex.AlignSensorClasses.Services;
using StrobeSettings = Cognex.AlignmentSDK.Classes.Settings.StrobeSettings;

namespace Cognex.AlignmentSDK
{
	public class AlignSystem : IAlignSystem, IDisposable
	{
		/// <summary>
		/// Checks firmware on every InSight before the sensor is stored. Name and description start
		/// empty so their getters have a fallback while disconnected. A null sensor is accepted,
		/// and the movable-origin push swallows its own errors, so construction does not need a
		/// connection.
		/// </summary>
		internal AlignSystem(IAlignmentSensor sensor)
		{
			if (sensor?.InSights != null)
			{
				foreach (var i in sensor.InSights)
				{
					FirmwareUpdateService.CheckFirmware(i, true);
				}
			}

			name_ = "";
			description_ = "";
			this.sensor_ = sensor;
			SetUseMovableOriginToCamerasImpl();
		}

		public override bool Equals(object other)
		{
			if (other == null || !(this.GetType().Equals(other.GetType())))
			{
				return false;
			}

			// Because other is typed object, this is reference equality rather than the overloaded
			// operator, so it cannot recurse back into Equals.
			if (this == other)
			{
				return true;
			}

			var otherAlignSystem = other as AlignSystem;
			if (otherAlignSystem == null)
			{
				return false;
			}

			if (otherAlignSystem.sensor_ == null)
			{
				return false;
			}

			if (sensor_ == null)
			{
				return false;
			}

			// The two Except calls compare the MAC addresses as sets, and the count check covers
			// duplicates. For example, {A,B} vs {B,A} is equal, but {A,A} vs {A,B} fails because
			// {B} is left over from the other side. Name falls back to its cached value when
			// disconnected.
			var sameCameraCount = (sensor_.InSights.Count == otherAlignSystem.sensor_.InSights.Count);
			var sameName = (this.Name == otherAlignSystem.Name);
			var noMacMissingFromOther = sensor_.InSights.Select(i => i.MACAddress).ToList().Except(otherAlignSystem.sensor_.InSights.Select(i => i.MACAddress).ToList()).ToList().Count == 0;
			var noMacMissingFromThis = otherAlignSystem.sensor_.InSights.Select(i => i.MACAddress).ToList().Except(sensor_.InSights.Select(i => i.MACAddress).ToList()).ToList().Count == 0;

			return (sameCameraCount && sameName && noMacMissingFromOther && noMacMissingFromThis);
		}

		/// <summary>
		/// Delegates to Equals, so this is value equality, not reference equality. A null lhs equals
		/// only a null rhs.
		/// </summary>
		public static bool operator ==(AlignSystem lhs, IAlignSystem rhs)
		{
			return lhs?.Equals(rhs) ?? rhs is null;
		}

		public static bool operator !=(AlignSystem lhs, IAlignSystem rhs)
		{
			return !(lhs == rhs);
		}

		/// <summary>
		/// Combines what Equals compares: the camera count, the name and the set of MAC addresses.
		/// For example, 2 cameras give 13 * 7 + 2 = 93 after the first step.
		/// </summary>
		public override int GetHashCode()
		{
			var value = 13;
			value = (value * 7) + (sensor_?.InSights.Count ?? 0).GetHashCode();
			value = (value * 7) + Name.GetHashCode();
			// XOR over the distinct MACs makes the result independent of camera order, matching
			// the set comparison in Equals. A null MAC adds 0.
			value = (value * 7) + (sensor_?.InSights.Select(i => i.MACAddress).Distinct().Aggregate(0, (hash, mac) => hash ^ (mac?.GetHashCode() ?? 0)) ?? 0);
			return value;
		}

		/// <summary>
		/// Raised by Reboot with a snapshot list of the cameras, after each AlignCamera has been
		/// told through OnRebootStarted.
		/// </summary>
		public event EventHandler<List<IAlignCamera>> RebootStarted;

		/// <summary>
		/// Walks the Cameras property, which may build the cache, rather than the list passed in;
		/// entries that are not AlignCamera are skipped by the as-cast.
		/// </summary>
		private void OnRebootStarted(List<IAlignCamera> cameras)
		{
			foreach (var i in Cameras)
			{
				var cam = i as AlignCamera;
				cam?.OnRebootStarted();
			}

			this.RebootStarted?.Invoke(this, cameras);
		}

		/// <summary>
		/// Raised only if ResetSystem returns without throwing, after each AlignCamera has been
		/// told through OnRebootCompleted.
		/// </summary>
		public event EventHandler<List<IAlignCamera>> RebootCompleted;

		private void OnRebootCompleted(List<IAlignCamera> cameras)
		{
			foreach (var i in Cameras)
			{
				var cam = i as AlignCamera;
				cam?.OnRebootCompleted();
			}

			this.RebootCompleted?.Invoke(this, cameras);
		}

		/// <summary>
		/// When connected, refreshes name_ from the sensor. If GetImpl throws, the last cached name
		/// is returned, so the name survives a disconnect.
		/// </summary>
		public string Name
		{
			get
			{
				try
				{
					if (sensor_ == null)
						return name_ ?? "";

					name_ = this.GetImpl()?.Name ?? "";
					return name_;
				}
				catch
				{
					return (name_ ?? "");
				}
			}
		}

		/// <summary>
		/// Same caching pattern as Name: refreshed from the sensor when connected, otherwise the
		/// last value or "".
		/// </summary>
		public string Description
		{
			get
			{
				try
				{
					if (sensor_ == null)
						return description_ ?? "";

					description_ = this.GetImpl()?.Description ?? "";
					return description_;
				}
				catch
				{
					return (description_ ?? "");
				}
			}
		}

		/// <summary>
		/// Built lazily on first connected access and then kept; nothing in this class clears it,
		/// so later calls return the same list instance. Camera IDs are 1-based positions in the
		/// sensor's InSights order, e.g. three InSights give IDs 1, 2, 3.
		/// </summary>
		public List<IAlignCamera> Cameras
		{
			get
			{
				try
				{
					if (sensor_ == null)
						return cameras_ ?? new List<IAlignCamera>();

					if (cameras_ == null)
					{
						if (this.GetImpl()?.InSights != null)
						{
							cameras_ = new List<IAlignCamera>();
							int cameraID = 1;
							foreach (var i in this.GetImpl().InSights)
							{
								cameras_.Add(new AlignCamera(i, cameraID++));
							}
						}
					}
				}
				catch
				{

				}

				// Before the first successful build, a new empty list is returned on each call and
				// is not cached.
				return cameras_ ?? new List<IAlignCamera>();
			}
		}

		/// <summary>
		/// Unlike Name, the checks at the top sit outside the try. A sensor that exists but is
		/// disconnected therefore makes this getter throw NotConnectedException instead of
		/// returning an empty list.
		/// </summary>
		public List<string> RecipeNames
		{
			get
			{
				if (sensor_ == null)
					return new List<string>();

				if (this.GetImpl()?.InSights == null)
					return new List<string>();

				if (this.GetImpl()?.Recipes == null)
					return new List<string>();

				try
				{
					return this.GetImpl().Recipes.Select(o => o.Name).ToList();
				}
				catch
				{
					return new List<string>();
				}
			}
		}

		/// <summary>
		/// A disconnected sensor makes GetImpl throw, which is caught here and reported as false.
		/// </summary>
		public bool IsConnected
		{
			get
			{
				try
				{
					if (sensor_ == null)
						return false;

					return this.GetImpl().IsConnected;
				}
				catch
				{
					return false;
				}
			}
		}

		/// <summary>
		/// IDs are the 1-based positions assigned when Cameras was built; returns null when no
		/// camera matches.
		/// </summary>
		public IAlignCamera GetCameraByCameraID(int cameraID)
		{
			return
				this.Cameras.Where(cam => cam.CameraID == cameraID).FirstOrDefault();
		}

		/// <summary>
		/// object.Equals handles null on either side and compares IPAddress by value, not by
		/// reference.
		/// </summary>
		public IAlignCamera GetCameraByIPAddress(System.Net.IPAddress ipAddress)
		{
			return
				this.Cameras.Where(cam => object.Equals(cam.IPAddress, ipAddress)).FirstOrDefault();
		}

		/// <summary>
		/// No-op when there is no sensor. Unlike Disconnect, exceptions from the sensor reach the
		/// caller.
		/// </summary>
		public void Connect()
		{
			this.sensor_?.Connect();
		}

		public void Disconnect()
		{
			try
			{
				this.sensor_?.Disconnect();
			}
			catch
			{

			}
		}

		/// <summary>
		/// The copy gives event handlers a list separate from the cached Cameras list. If GetImpl
		/// or ResetSystem throws, RebootStarted has already been raised but RebootCompleted is not.
		/// </summary>
		public void Reboot()
		{
			var cameras = new List<IAlignCamera>();
			foreach (var i in this.Cameras)
			{
				cameras.Add(i);
			}

			this.OnRebootStarted(cameras);
			this.GetImpl().ResetSystem(true);
			this.OnRebootCompleted(cameras);
		}

		/// <summary>
		/// Used by the public Remove for each camera address.
		/// </summary>
		private void Remove(String ip)
		{
			this.GetImpl().RemoveCamera(ip, true);
		}

		/// <summary>
		/// Case-sensitive exact match; returns a new AlignRecipe wrapper on each call, or null when
		/// the name is not found.
		/// </summary>
		public IAlignRecipe GetRecipe(String recipeName)
		{
			var recipe = this.GetImpl().Recipes
							.Where(r => r.Name == recipeName)
							.FirstOrDefault();

			if (recipe == null)
			{
				return null;
			}
			else
			{
				return new AlignRecipe(recipe);
			}
		}

		/// <summary>
		/// A new wrapper is created on each access. GetImpl throws NotConnectedException before the
		/// null-conditional can help.
		/// </summary>
		public IAlignRecipe SelectedRecipe
		{
			get
			{
				if (this.GetImpl()?.SelectedRecipe == null)
					return null;

				return new AlignRecipe(this.GetImpl()?.SelectedRecipe);
			}
		}

		/// <summary>
		/// Order matters: add, load (which selects), configure the selected recipe, then save.
		/// SetRecipeConfiguration only works on the selected recipe, so it cannot run before the
		/// load.
		/// </summary>
		public IAlignRecipe NewRecipe(String name
			, String description
			, RecipeConfigurations recipeConfiguration = RecipeConfigurations.Default
			, String customRecipeConfigurationPath = null
			, String customInspectionJobTemplatePath = null
			, int calibrationIndex = 0)
		{

			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException("Argument name was null or empty string");
			}

			// The duplicate check ignores case, unlike GetRecipe's exact match. If "Job1" exists,
			// "job1" is rejected.
			if (this.GetImpl()?.Recipes?.Count(r => r.Name.ToLower() == name.ToLower()) > 0)
			{
				throw new Exception("A recipe with the name " + name + " already exists in this AlignSystem");
			}

			var alignSensorConfiguration = EnumerationConverters.RecipeConfigurationsConverter(recipeConfiguration);
			try
			{
				// Only the job template path is used here; customRecipeConfigurationPath is
				// applied later by SetRecipeConfiguration.
				this.GetImpl().AddRecipe(name, description
                                , calibrationIndex, alignSensorConfiguration, customInspectionJobTemplatePath);
            }
			catch (Cognex.AlignSensorClasses.Exceptions.OutOfRecipeStorageException)
			{
				// Translates the sensor-layer exception into the SDK's own
				// OutOfRecipeStorageException type.
				throw new Cognex.AlignmentSDK.Exceptions.OutOfRecipeStorageException("");
			}
			this.LoadRecipe(name);

			// Guards that the load actually switched the selection to the new recipe before
			// configuring it.
			if (this.SelectedRecipe?.Name != name)
			{
				throw new Exception("Unable to set the new recipe to be selected");
			}

			// The bool result is not checked; this method signals failure by throwing.
			this.SetRecipeConfiguration(recipeConfiguration, customRecipeConfigurationPath);

			var newRecipe = this.GetRecipe(name);
			if (newRecipe == null)
			{
				throw new NullReferenceException("Creating a new recipe " + name + " failed");
			}

			// The save result is ignored; the recipe is returned even if the save reported false.
			this.SaveSelectedRecipe();

			return newRecipe;
		}

		/// <summary>
		/// The last-recipe check runs before the name lookup, so with one recipe this throws even
		/// for a name that does not exist. Lookup is case-sensitive; a missing name or a failed
		/// removal returns false.
		/// </summary>
		public bool RemoveRecipe(String name)
		{
			if (this.RecipeNames.Count <= 1)
			{
				throw new IndexOutOfRangeException(name + " is the only recipe in the AlignSystem. Removing the last recipe is not permitted");
			}

			var targetRecipe = this.GetImpl().Recipes
							.Where(r => r.Name == name)
							.FirstOrDefault();

			if (targetRecipe == null)
			{
				return false;
			}

			try
			{
				this.GetImpl().RemoveRecipe(targetRecipe);
			}
			catch
			{
				return false;
			}
			return true;
		}

        /// <summary>
        /// Blocking form of LoadRecipeAsync. Both pass the name as the single parameter to
        /// LoadRecipeTaskWrapper; returns null if the completion info is null.
        /// </summary>
        public IAlignRecipe LoadRecipe(String name)
        {
            var loadInfo = TaskHelper.WaitOnTaskWithoutBlockingUI(LoadRecipeTaskWrapper, name);
            return loadInfo?.SelectedRecipe;
        }

		public async Task<ILoadRecipeCompletedInfo> LoadRecipeAsync(String recipeName)
		{
            return await TaskHelper.AwaitTaskAsync(LoadRecipeTaskWrapper, recipeName);
        }

        /// <summary>
        /// Parameter and name errors are thrown directly rather than through the returned task. The
        /// task completes only when the sensor raises RecipeLoaded.
        /// </summary>
        private Task<ILoadRecipeCompletedInfo> LoadRecipeTaskWrapper(AutoResetEvent signal, params object[] parameters)
        {
            if ((parameters?.Count() != 1))
                throw new ArgumentOutOfRangeException("parameters.Count is not 1");

            String recipeName;
            if ((recipeName = parameters[0] as String) == null)
            {
                throw new ArgumentOutOfRangeException("recipeName is not a string");
            }

            if (String.IsNullOrEmpty(recipeName))
            {
                throw new NullReferenceException("Loading recipe failed");
            }

            var recipeListing = this.GetImpl().Recipes
                .Where(r => r.Name == recipeName)
                .FirstOrDefault();

            if (recipeListing == null)
            {
                throw new NullReferenceException("Loading recipe " + recipeName + " failed");
            }

            TaskCompletionSource<ILoadRecipeCompletedInfo> tcs = new TaskCompletionSource<ILoadRecipeCompletedInfo>();

            // Declared as null first so the lambda can refer to itself and unsubscribe.
            EventHandler callback = null;
            try
            {
                callback = (sender, e) =>
                {
                    // Removing the handler first means a later RecipeLoaded cannot call SetResult
                    // again, which would throw InvalidOperationException.
                    this.GetImpl().RecipeLoaded -= callback;
                    signal?.Set();
                    tcs.SetResult(new LoadRecipeCompletedInfo(true, this.SelectedRecipe));
                };

                // Subscribed before LoadRecipe is called so that a RecipeLoaded raised during that
                // call is not missed.
                sensor_.RecipeLoaded += callback;

                this.GetImpl().LoadRecipe(recipeListing, true);
            }
            catch (Exception e)
            {
                // If starting the load fails, the handler is detached and the task is faulted with
                // the exception instead of being thrown here.
                sensor_.RecipeLoaded -= callback;
                tcs.SetException(e);
            }

            return tcs.Task;
        }

		/// <summary>
		/// Returns false when nothing is selected or when GetImpl or SaveRecipe throws, including
		/// when disconnected.
		/// </summary>
		public bool SaveSelectedRecipe()
		{

			try
			{
				if (this.GetImpl()?.SelectedRecipe != null)
				{
					this.GetImpl().SaveRecipe(this.GetImpl().SelectedRecipe);
					return true;
				}
			}
			catch
			{
				return false;
			}

			return false;
		}

		/// <summary>
		/// The copy keeps the selected recipe's calibration index. Name duplicates are checked
		/// case-insensitively, as in NewRecipe.
		/// </summary>
		public IAlignRecipe SaveSelectedRecipeAs(string name
								, String description = "")
		{
			// Runs before the name check, so a missing selection is reported ahead of a bad name.
			if (this.GetImpl()?.SelectedRecipe == null)
			{
				throw new NullReferenceException("Saving recipe failed, SelectedRecipe is not set");
			}

			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException("name");
			}

			if (this.GetImpl()?.Recipes?.Count(r => r.Name.ToLower() == name.ToLower()) > 0)
			{
				throw new Exception("A recipe with the name " + name + " already exists in this AlignSystem");
			}

			if (this.GetImpl()?.SelectedRecipe != null)
			{
				var newRecipe = this.GetImpl().SaveAsRecipe(this.GetImpl().SelectedRecipe, name, description, this.GetImpl().SelectedRecipe.CalibrationIndex);
				if (newRecipe == null)
				{
					throw new NullReferenceException(String.Format("Saving recipe {0} failed", name));
				}

				return new AlignRecipe(newRecipe);
			}

			return null;
		}

		/// <summary>
		/// Both a failed configuration and a failed save produce the same exception message.
		/// </summary>
		public void SetSelectedRecipeConfiguration(RecipeConfigurations newRecipeConfiguration
			, string customRecipeConfigurationPath= null)
		{
			if (!this.SetRecipeConfiguration(newRecipeConfiguration, customRecipeConfigurationPath))
			{
				throw new Exception("Error updating the Recipe configuration for the selected recipe in the AlignSystem");
			}

			if (!this.SaveSelectedRecipe())
			{
				throw new Exception("Error updating the Recipe configuration for the selected recipe in the AlignSystem");
			}
		}

		/// <summary>
		/// RecipeConfigurations.None is answered from allowNone without asking the sensor; other
		/// values are converted and validated by the sensor.
		/// </summary>
		public bool IsRecipeConfigurationValid(RecipeConfigurations recipeConfiguration, bool allowNone = false)
		{
			if (this.GetImpl() == null)
			{
				throw new ArgumentNullException("Cannot access the internal system");
			}

			if (recipeConfiguration == RecipeConfigurations.None)
			{
				return allowNone;
			}

			return this.GetImpl().ValidateRecipeConfiguration(EnumerationConverters.RecipeConfigurationsConverter(recipeConfiguration));
		}

		/// <summary>
		/// First checks that the wrapper and the sensor agree on the selected recipe's name, then
		/// applies one of three branches. customRecipeConfigurationPath is used only for Custom.
		/// Returns true or throws.
		/// </summary>
		private bool SetRecipeConfiguration(RecipeConfigurations newRecipeConfiguration
												, string customRecipeConfigurationPath = null)
		{
			if (this.SelectedRecipe == null)
			{
				throw new NullReferenceException("No Selected Recipe");
			}

			if (this.GetImpl() == null)
			{
				throw new NullReferenceException("No internal sensor connected");
			}

			if (this.GetImpl()?.SelectedRecipe == null)
			{
				throw new NullReferenceException("No Selected Recipe");
			}

			if (this.SelectedRecipe.Name != this.GetImpl()?.SelectedRecipe.Name)
			{
				throw new Exception("Error retrieving the selected recipe of the AlignSystem");
			}

			if (newRecipeConfiguration == RecipeConfigurations.None)
			{
				this.GetImpl().SetDefaultConfiguration(null);
			}
			else if (newRecipeConfiguration == RecipeConfigurations.Custom)
			{
				this.GetImpl().SetCustomConfiguration(customRecipeConfigurationPath, null);
			}
			else
			{
				this.GetImpl()
					.SetConfiguration(EnumerationConverters.RecipeConfigurationsConverter(newRecipeConfiguration)
										, null
										, null);
			}

			return true;
		}

        /// <summary>
        /// Creates a backup of the AlignSystem
        /// </summary>
        /// <param name="backupDirectory">Target backup directory</param>
        /// <returns>True if the backup succeeded</returns>
        public bool Backup(string backupDirectory)
        {

			// Starts as true only for a ClassSensor. The BackupFailed handler or an exception
			// turns it to false.
			var result = this.GetImpl() is Cognex.AlignSensorClasses.ClassSensor;

			// The backup only runs on a ClassSensor. For other sensor types nothing is backed up and
			// the result is false.
			if (this.GetImpl() is Cognex.AlignSensorClasses.ClassSensor cs)
			{
				// The handler is attached only for the duration of the Backup call and removed in
				// finally, even if Backup throws.
				EventHandler eh = (s, e) => result = false;
				try
				{
					cs.BackupFailed += eh;
					this.GetImpl().Backup(backupDirectory);
				}
				catch
				{
					result = false;
				}
				finally
				{
					cs.BackupFailed -= eh;
				}
			}

			return result;
		}

        /// <exception cref="Cognex.AlignmentSDK.Exceptions.OutOfRecipeStorageException">Thrown if some recipes failed to restore due to the total number of recipes being greater than the maximum number of recipes the system can hold.</exception>
        public bool Restore(string restoreDirectory, Func<bool> overWriteIPAddressCallback = null)
        {
            bool result = true;
            try
            {
                new RestoreService(null).RestoreSensor(this.GetImpl(), restoreDirectory, null, overWriteIPAddressCallback);
                if (!this.GetImpl().CheckSpaceForRecipe())
                    throw new Cognex.AlignmentSDK.Exceptions.OutOfRecipeStorageException("");

                this.SetUseMovableOriginToCamerasImpl();
                this.ProcessNewSettings();

                if (this.RecipeNames.Count() > 0)
                {
                    // The first name in the sensor's recipe order becomes the selected recipe.
                    this.LoadRecipe(this.RecipeNames.FirstOrDefault());
                }
            }
            catch (Cognex.AlignSensorClasses.Exceptions.OutOfRecipeStorageException)
            {
                throw new Cognex.AlignmentSDK.Exceptions.OutOfRecipeStorageException("");
            }
            catch (Cognex.AlignmentSDK.Exceptions.OutOfRecipeStorageException)
            {
                throw;
            }
            catch
            {
                result = false;
            }

            return result;
		}


        /// <summary>
        /// Returns a new settings object built from this system on each call.
        /// </summary>
        public AlignSystemSettings GetAlignSystemSettings()
		{
			return new AlignSystemSettings(this);
		}
		/// <summary>
		/// The type checks run in the order below and the first match handles the call; any other
		/// type throws NotSupportedException. Each single-type setter processes settings itself, so
		/// it may reboot.
		/// </summary>
		public void SetAlignSystemSettings(IAlignSystemSettings settings)
		{
			if (settings == null)
				throw new ArgumentNullException("settings");

			var alignSystemSettings = settings as AlignSystemSettings;
			if (alignSystemSettings != null)
			{
				this.SetAlignSystemSettingsInternal(alignSystemSettings);
				return;
			}

			var networkSettings = settings as NetworkSettings;
			if (networkSettings != null)
			{
				this.SetNetworkSettingsInternal(networkSettings);
				return;
			}

			var ftpSettings = settings as FTPSettings;
			if (ftpSettings != null)
			{
				this.SetFTPSettingsInternal(ftpSettings);
				return;
			}

			var recipeServerSettings = settings as RecipeServerSettings;
			if (recipeServerSettings != null)
			{
				this.SetRecipeServerSettingsInternal(recipeServerSettings);
				return;
			}

			var logImageSettings = settings as LogImageSettings;
			if (logImageSettings != null)
			{
				this.SetLogImageSettingsInternal(logImageSettings);
				return;
			}

			var logDataSettings = settings as LogDataFTPSettings;
			if (logDataSettings != null)
			{
				this.SetLogDataSettingsInternal(logDataSettings);
				return;
			}

			var sntpSettings = settings as SNTPSettings;
			if (sntpSettings != null)
			{
				this.SetSNTPSettingsInternal(sntpSettings);
				return;
			}

			var plcSettings = settings as PLCSettings;
			if (plcSettings != null)
			{
				this.SetPLCSettingsInternal(plcSettings);
				return;
			}

			var plcSettings_SLMP = settings as PLCSettings_SLMP;
			if (plcSettings_SLMP != null)
			{
				this.SetPLC_SLMPSettingsInternal(plcSettings_SLMP);
				return;
			}

			var plcSettings_TCP = settings as PLCSettings_TCP;
			if (plcSettings_TCP != null)
			{
				this.SetPLC_TCPSettingsInternal(plcSettings_TCP);
				return;
			}

			var strobeSettingsCollection = settings as StrobeSettingsCollection;
			if (strobeSettingsCollection != null)
			{
				this.SetStrobeSettingsCollectionInternal(strobeSettingsCollection);
				return;
			}

			var strobeSettings = settings as StrobeSettings;
			if (strobeSettings != null)
			{
				this.SetStrobeSettingsInternal(strobeSettings);
				return;
			}

			var autoCalibrationSettingsCollection = settings as AutoCalibrationSettingsCollection;
			if (autoCalibrationSettingsCollection != null)
			{
				this.SetAutoCalibrationSettingsCollectionInternal(autoCalibrationSettingsCollection);
				return;
			}

			var autoCalibrationSettings = settings as AutoCalibrationSettings;
			if (autoCalibrationSettings != null)
			{
				this.SetAutoCalibrationSettingsInternal(autoCalibrationSettings);
				return;
			}

			var robotMountedSettingsCollection = settings as RobotMountedSettingsCollection;
			if (robotMountedSettingsCollection != null)
			{
				this.SetRobotMountedSettingsCollectionInternal(robotMountedSettingsCollection);
				return;
			}

			var robotMountedSettings = settings as RobotMountedSettings;
			if (robotMountedSettings != null)
			{
				this.SetRobotMountedSettingsInternal(robotMountedSettings);
				return;
			}

			var displayImageResolutionSettingsCollection = settings as DisplayImageResolutionSettingsCollection;
			if (displayImageResolutionSettingsCollection != null)
			{
				this.SetDisplayImageResolutionSettingsCollectionInternal(displayImageResolutionSettingsCollection);
				return;
			}

			var displayImageResolutionSettings = settings as DisplayImageResolutionSettings;
			if (displayImageResolutionSettings != null)
			{
				this.SetDisplayImageResolutionSettingsInternal(displayImageResolutionSettings);
				return;
			}

			throw new NotSupportedException("Unsupported settings type");
		}

        /// <summary>
        /// Every sub-setter runs with Process false, followed by one ProcessNewSettings at the end,
        /// so applying the full settings triggers at most one reboot. Setters that require a
        /// ClassSensor return silently on other sensor types.
        /// </summary>
        private void SetAlignSystemSettingsInternal(AlignSystemSettings settings)
		{

			this.GetImpl().RunUncalibrated		= settings.RunUncalibrated;
			this.GetImpl().UseMovableOrigin		= settings.UseMoveableOrigin;

			// Runs after UseMovableOrigin is assigned so the cameras receive the new value. It
			// also calls UpdateSettings itself.
			SetUseMovableOriginToCamerasImpl();

			this.GetImpl().UseShuttledCameras   = settings.UseShuttledCameras;

			SetNetworkSettingsInternal(settings.Network, false);
			SetFTPSettingsInternal(settings.FTP, false);
			SetRecipeServerSettingsInternal(settings.RecipeServer, false);
			SetLogImageSettingsInternal(settings.ImageLogging, false);
			SetLogDataSettingsInternal(settings.DataLogging, false);
			SetSNTPSettingsInternal(settings.SNTP, false);
			SetPLCSettingsInternal(settings.PLC, false);
			SetStrobeSettingsCollectionInternal(settings.Strobe, false);
			SetAutoCalibrationSettingsCollectionInternal(settings.AutoCalibration, false);
			SetRobotMountedSettingsCollectionInternal(settings.RobotMounted, false);
			SetDisplayImageResolutionSettingsCollectionInternal(settings.DisplayImageResolution, false);
			ProcessNewSettings();

		}

		/// <summary>
		/// Only the gateway is copied, and it is set on every camera.
		/// </summary>
		private void SetNetworkSettingsInternal(NetworkSettings settings, bool Process = true)
		{
			foreach (var i in this.GetImpl().InSights)
			{
				i.DefaultGateway = settings.Gateway;
			}
			if (Process)
				ProcessNewSettings();

		}
		/// <summary>
		/// Only the passive-transfer flag is copied to every camera.
		/// </summary>
		private void SetFTPSettingsInternal(FTPSettings settings, bool Process = true)
		{
			foreach (var i in this.GetImpl().InSights)
			{
				i.PassiveTransfer = settings.PassiveTransfer;
			}
			if (Process)
				ProcessNewSettings();
		}
		/// <summary>
		/// Both transitions are computed from the current state before it changes. Going on to off
		/// moves recipes back to the cameras before the new settings are applied; off to on applies
		/// them and then creates folders and moves recipes. On a non-ClassSensor nothing is applied
		/// or processed.
		/// </summary>
		private void SetRecipeServerSettingsInternal(RecipeServerSettings settings, bool Process = true)
		{
			var createFolder = !this.GetImpl().JobServerSettings.Enabled && settings.Enabled;
			var moveRecipe = this.GetImpl().JobServerSettings.Enabled && !settings.Enabled;

			var actualSensor = this.GetImpl() as Cognex.AlignSensorClasses.ClassSensor;
			if (actualSensor == null)
				return;

			if (moveRecipe)
			{
				actualSensor.MoveRecipesToInsight();
				actualSensor.RemoveRootFoldersForJobServer();
			}

			this.GetImpl().JobServerSettings.SetJobServerSettings(settings.GetImpl());

			if (createFolder)
			{
				actualSensor.CreateRootFoldersForJobServer();
				actualSensor.MoveRecipesToJobServer();
			}

			if (Process)
				ProcessNewSettings();
		}
		/// <summary>
		/// Root folders are created only when logging goes from off to on, and only after the new
		/// settings are written. Non-ClassSensor sensors are left unchanged.
		/// </summary>
		private void SetLogImageSettingsInternal(LogImageSettings settings, bool Process = true)
		{
			var actualSensor = this.GetImpl() as Cognex.AlignSensorClasses.ClassSensor;
			if (actualSensor == null)
				return;

			var enabledChange = false;
			if ((this.GetImpl().LogImageFtp.Enabled != settings.GetImpl().Enabled) && settings.GetImpl().Enabled)
			{
				enabledChange = true;
			}

			this.GetImpl().LogImageFtp.SetLogImageFtpSettings(settings.GetImpl(), false);

			if (enabledChange)
			{
				actualSensor.CreateRootFoldersForImageLogging();
			}


			if (Process)
				ProcessNewSettings();
		}
		/// <summary>
		/// Applied only on a ClassSensor; otherwise returns without processing.
		/// </summary>
		private void SetSNTPSettingsInternal(SNTPSettings settings, bool Process = true)
		{
			var actualSensor = this.GetImpl() as Cognex.AlignSensorClasses.ClassSensor;
			if (actualSensor == null)
				return;

			this.GetImpl().SNTPSettings.SetFrom(settings.GetImpl());

			if (Process)
				ProcessNewSettings();
		}
		/// <summary>
		/// Same off-to-on folder rule as image logging, using the data-logging folders.
		/// </summary>
		private void SetLogDataSettingsInternal(LogDataFTPSettings settings, bool Process = true)
		{
			var actualSensor = this.GetImpl() as Cognex.AlignSensorClasses.ClassSensor;
			if (actualSensor == null)
				return;

			var enabledChange = false;
			if ((this.GetImpl().LogDataFtp.Enabled != settings.GetImpl().Enabled) && settings.GetImpl().Enabled)
			{
				enabledChange = true;
			}

			this.GetImpl().LogDataFtp.SetLogDataFtpSettings(settings.GetImpl(), false);

			if (enabledChange)
			{
				actualSensor.CreateRootFoldersForDataLogging();
			}

			if (Process)
				ProcessNewSettings();
		}
		/// <summary>
		/// The TCP and SLMP settings are both written regardless of the chosen protocol. The
		/// protocol communication is configured once after all three are set.
		/// </summary>
		private void SetPLCSettingsInternal(PLCSettings settings, bool Process = true)
		{
			this.GetImpl().ComProtocol = settings.CurrentProtocol.As<Cognex.AlignSensorClasses.Enums.CommunicationProtocol>();
			this.SetPLC_TCPSettingsInternal(settings.TCP, false);
			this.SetPLC_SLMPSettingsInternal(settings.SLMP, false);

			this.GetImpl().ConfigurePlcProtocolCommunication();

			if (Process)
				ProcessNewSettings();
		}
		/// <summary>
		/// Writes the port and header fields directly, without validation.
		/// </summary>
		private void SetPLC_TCPSettingsInternal(PLCSettings_TCP settings, bool Process = true)
		{
			this.GetImpl().ComPort = settings.Port;
			this.GetImpl().MessageLenghtHeader = settings.MessageLengthHeader;

			if (Process)
				ProcessNewSettings();
		}
		private void SetPLC_SLMPSettingsInternal(PLCSettings_SLMP settings, bool Process = true)
		{
			this.GetImpl().SlmpConfiguration.SetSlmpConfiguration(settings.GetImpl());

			if (Process)
				ProcessNewSettings();
		}

		/// <summary>
		/// An unknown CameraID throws partway through, leaving earlier entries applied and
		/// ProcessNewSettings not run. The same applies to the other collection setters.
		/// </summary>
		private void SetStrobeSettingsCollectionInternal(StrobeSettingsCollection settingsCollection, bool Process = true)
		{
			foreach (var settings in settingsCollection)
			{
				this.SetStrobeSettingsInternal(settings, false);
			}
			if (Process)
				ProcessNewSettings();
		}
		/// <summary>
		/// Looks up the camera by its 1-based CameraID. Any edge mode other than FallingEdge maps
		/// to RisingEdge.
		/// </summary>
		private void SetStrobeSettingsInternal(StrobeSettings settings, bool Process = true)
		{
			var camera = this.GetCameraByCameraID(settings.CameraID);
			if (camera == null)
			{
				throw new ArgumentOutOfRangeException(String.Format("CameraID {0} was not found in this IAlignSystem", settings.CameraID));
			}
			var alignCamera = camera as AlignCamera;
			if (alignCamera == null)
			{
				throw new Exception("Unable to access the AlignCamera");
			}

			var cls = alignCamera.GetImpl(true, false) as ClassInSight;
			if (cls == null)
			{
				throw new Exception("Unable to access the internal camera implementation");
			}

			cls.StrobeSettings.EdgeMode = (settings.EdgeMode == StrobeEdgeMode.FallingEdge)
											? Cognex.AlignSensorClasses.StrobeSettings.StrobeEdgeMode.FallingEdge
											: Cognex.AlignSensorClasses.StrobeSettings.StrobeEdgeMode.RisingEdge;
			cls.StrobeSettings.Enabled = settings.Enabled;
			cls.StrobeSettings.Supported = settings.Supported;

			if (Process)
				ProcessNewSettings();
		}

		private void SetAutoCalibrationSettingsCollectionInternal(AutoCalibrationSettingsCollection settingsCollection, bool Process = true)
		{
			foreach (var settings in settingsCollection)
			{
				this.SetAutoCalibrationSettingsInternal(settings, false);
			}
			if (Process)
				ProcessNewSettings();
		}
		/// <summary>
		/// Same camera lookup and errors as the strobe setter; the calibration settings are copied
		/// from the wrapped object.
		/// </summary>
		private void SetAutoCalibrationSettingsInternal(AutoCalibrationSettings settings, bool Process = true)
		{
			var camera = this.GetCameraByCameraID(settings.CameraID);
			if (camera == null)
			{
				throw new ArgumentOutOfRangeException(String.Format("CameraID {0} was not found in this IAlignSystem", settings.CameraID));
			}
			var alignCamera = camera as AlignCamera;
			if (alignCamera == null)
			{
				throw new Exception("Unable to access the AlignCamera");
			}

			var cls = alignCamera.GetImpl(true, false) as ClassInSight;
			if (cls == null)
			{
				throw new Exception("Unable to access the internal camera implementation");
			}

			cls.AutoCalibrationSetting.SetAutoCalibrationSettings(settings.GetImpl());

			if (Process)
				ProcessNewSettings();
		}

		private void SetRobotMountedSettingsCollectionInternal(RobotMountedSettingsCollection settingsCollection, bool Process = true)
		{
			foreach (var settings in settingsCollection)
			{
				this.SetRobotMountedSettingsInternal(settings, false);
			}
			if (Process)
				ProcessNewSettings();
		}
		/// <summary>
		/// Same camera lookup as the strobe setter; only the robot-mounted flag is written.
		/// </summary>
		private void SetRobotMountedSettingsInternal(RobotMountedSettings settings, bool Process = true)
		{
			var camera = this.GetCameraByCameraID(settings.CameraID);
			if (camera == null)
			{
				throw new ArgumentOutOfRangeException(String.Format("CameraID {0} was not found in this IAlignSystem", settings.CameraID));
			}
			var alignCamera = camera as AlignCamera;
			if (alignCamera == null)
			{
				throw new Exception("Unable to access the AlignCamera");
			}

			var cls = alignCamera.GetImpl(true, false) as ClassInSight;
			if (cls == null)
			{
				throw new Exception("Unable to access the internal camera implementation");
			}

			cls.IsRobotMounted = settings.IsRobotMounted;

			if (Process)
				ProcessNewSettings();
		}

		private void SetDisplayImageResolutionSettingsCollectionInternal(DisplayImageResolutionSettingsCollection settingsCollection, bool Process = true)
		{
			foreach (var settings in settingsCollection)
			{
				this.SetDisplayImageResolutionSettingsInternal(settings, false);
			}
			if (Process)
				ProcessNewSettings();
		}
		/// <summary>
		/// Waits for the acquire with the new resolution while UI messages are pumped, so its
		/// exceptions reach the caller and ProcessNewSettings runs before the caller returns.
		/// </summary>
		private void SetDisplayImageResolutionSettingsInternal(DisplayImageResolutionSettings settings, bool Process = true)
		{
			var camera = this.GetCameraByCameraID(settings.CameraID);
			if (camera == null)
			{
				throw new ArgumentOutOfRangeException(String.Format("CameraID {0} was not found in this IAlignSystem", settings.CameraID));
			}
			var alignCamera = camera as AlignCamera;
			if (alignCamera == null)
			{
				throw new Exception("Unable to access the AlignCamera");
			}

			var cls = alignCamera.GetImpl(true, false) as ClassInSight;
			if (cls == null)
			{
				throw new Exception("Unable to access the internal camera implementation");
			}



			// Reads the camera sensor's current settings so that only the resolution fields change
			// when they are written back.
			var cvsSettings = alignCamera?.GetImpl(true, false)?.InSightSensor?.InSight.Sensor?.GetSettings();
			if (cvsSettings == null)
			{
				throw new NullReferenceException("Unable to access the AlignCamera's [" + alignCamera?.IPAddress?.ToString()+"] internal DisplayImageResolution");
			}

            // Cameras that cannot change resolution while online are taken offline around the
            // write, but only if they are soft-online. For example, supported false and SoftOnline
            // true gives a toggle; SoftOnline false gives none.
            var toggle = !cvsSettings.OnlineImageResolutionSupported && alignCamera.GetImpl(true, false).SoftOnline;
            if (toggle)
                alignCamera.GetImpl(true, false).Online(false);
            // The same resolution is used for both the online image and live acquisition.
            cvsSettings.OnlineImageResolution = EnumerationConverters.DisplayImageResolutionsConverter(settings.DisplayImageResolution);
			cvsSettings.LiveAcquisitionResolution = EnumerationConverters.DisplayImageResolutionsConverter(settings.DisplayImageResolution);
			alignCamera?.GetImpl(true, false)?.InSightSensor?.InSight.Sensor?.SetSettings(cvsSettings);
            if (toggle)
                alignCamera.GetImpl(true, false).Online(true);

            TaskHelper.WaitOnTaskWithoutBlockingUI((signal, parameters) => alignCamera.AcquireAsync());

			if (Process)
				ProcessNewSettings();
		}
		/// <summary>
		/// The reset flag is read before UpdateSettings as well as after it, so a reset required by
		/// either the old or the new state triggers a reboot. When disconnected, GetImpl throws on
		/// the first line.
		/// </summary>
		private void ProcessNewSettings()
		{
			if (this.GetImpl() == null)
				return;

			var preResetRequired = this.GetImpl().IsSystemResetRequired;
			this.GetImpl().UpdateSettings();
			if (preResetRequired || this.sensor_.IsSystemResetRequired)
				this.Reboot();
		}
		/// <summary>
		/// Returns the cached name when disconnected, since Name falls back to name_.
		/// </summary>
		public override String ToString()
		{
			try
			{
				return Name;
			}
			catch
			{
				return null;
			}
		}                

        /// <summary>
        /// Connects first if needed and disconnects at the end. ToList fixes the address list, so
        /// each removal runs over a snapshot rather than over InSights while it changes.
        /// </summary>
        public void Remove()
        {
            if (!IsConnected)
                Connect();

            GetImpl().InSights.Select(cam => cam.IPAddress)
                                    .ToList()
                                    .ForEach(ip => Remove(ip));

            Disconnect();
        }


		/// <summary>
		/// The single gate to the sensor: throws NotConnectedException for a null or disconnected
		/// sensor. Many public members rely on catching this.
		/// </summary>
		internal IAlignmentSensor GetImpl()
		{
			if (sensor_ == null)
			{
				throw new NotConnectedException("");
			}
			else if (!sensor_.IsConnected)
			{
				throw new NotConnectedException("");
			}

			return sensor_;
		}

		/// <summary>
		/// Only a ClassSensor can be wrapped as a JSensor; any other sensor type throws.
		/// </summary>
		internal Cognex.AlignSensorClasses.JSensor GetInternalAlignSystemSettings()
		{
			var classSensor = GetImpl() as Cognex.AlignSensorClasses.ClassSensor;
			if(classSensor == null)
				throw new NullReferenceException("Internal sensor object");

			return new Cognex.AlignSensorClasses.JSensor(classSensor);
		}

		/// <summary>
		/// Copies UseMovableOrigin into each camera's custom calibration and pushes it with
		/// UpdateSettings. Every error, including not connected, is swallowed, which lets the
		/// constructor call this without a connection.
		/// </summary>
		internal void SetUseMovableOriginToCamerasImpl()
		{
			try
			{
				foreach (var i in GetImpl()?.InSights)
				{
					i.CustomCalibration.Enabled = GetImpl().UseMovableOrigin;
				}
                GetImpl().UpdateSettings();
            }
			catch
			{ }
		}

		/// <summary>
		/// Lazy camera cache filled by the Cameras getter.
		/// </summary>
		private List<IAlignCamera> cameras_;
		/// <summary>
		/// Assigned only in the constructor; every sensor access goes through GetImpl.
		/// </summary>
		private IAlignmentSensor sensor_;
		/// <summary>
		/// Last name and description read from the sensor, returned while disconnected.
		/// </summary>
		private String name_;
		private String description_;

        /// <summary>
        /// Disconnects and swallows any error; the sensor reference is kept, so Connect can still
        /// be called afterwards.
        /// </summary>
        public void Dispose()
        {
            try
            {
                Disconnect();
            }
            catch
            { }
        }

    }
}
