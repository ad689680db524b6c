/*
 * Exposes the pattern-tool settings of one camera feature. Values are read from and written to the
 * feature's camera, keyed by the feature ID, and region edits are handed to the feature's own edit
 * workflow. The constructor captures the camera and camera ID only when the feature is an
 * AlignCameraFeature, and every accessor except FeatureID and CameraID depends on that camera.
 * Setters report failure by returning false instead of throwing. Each blocking Begin method starts
 * its asynchronous counterpart and rethrows only a fault that is already present when control
 * returns.
 */
using System;
using System.Runtime.CompilerServices;
using Cognex.AlignmentSDK.Enumerations;
using Cognex.AlignmentSDK.Interfaces;
using Cognex.AlignSensorClasses;
using Cognex.AlignSensorClasses.Interfaces;
using Cognex.Alignment.AlignSensorClasses.Enums;
using System.Drawing;
using System.Threading.Tasks;

namespace Cognex.AlignmentSDK
{
	public class AlignCameraFeaturePatternSetting : IAlignCameraFeaturePatternSetting
	{
		private IAlignCameraFeature feature_;
		private IInSight internalCamera_;
		private int cameraID_;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal AlignCameraFeaturePatternSetting(IAlignCameraFeature feature)
		{
			feature_ = feature;
			// For any other IAlignCameraFeature implementation, internalCamera_ stays null and
			// cameraID_ stays 0, so the camera-backed methods below have no camera to call.
			if (feature_ is AlignCameraFeature cameraFeature)
			{
				internalCamera_ = cameraFeature.GetInternalCamera();
				cameraID_ = cameraFeature.CameraID;
			}
		}

		public int FeatureID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return feature_.FeatureID;
			}
		}

		public int CameraID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return cameraID_;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public float GetContrastThreshold()
		{
			return internalCamera_.GetContrastThreshold(FeatureID);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool SetContrastThreshold(float newValue)
		{
			// Every setter in this class passes its value and a final false argument to the
			// camera. Any exception, including one caused by a null camera, is swallowed and
			// turned into a false return.
			try
			{
				internalCamera_.SetContrastThreshold(FeatureID, newValue, false);
				return true;
			}
			catch
			{
				return false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public float GetAngleRange()
		{
			return internalCamera_.GetAngleRange(FeatureID);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool SetAngleRange(float newValue)
		{
			try
			{
				internalCamera_.SetAngleRange(FeatureID, newValue, false);
				return true;
			}
			catch
			{
				return false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public float GetAcceptThreshold()
		{
			return internalCamera_.GetPatternAcceptThreshold(FeatureID);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool SetAcceptThreshold(float newValue)
		{
			try
			{
				internalCamera_.SetPatternAcceptThreshold(FeatureID, newValue, false);
				return true;
			}
			catch
			{
				return false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public float GetNominalScale()
		{
			return internalCamera_.GetNominalScale(FeatureID);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool SetNominalScale(float newValue)
		{
			try
			{
				internalCamera_.SetNominalScale(FeatureID, newValue, false);
				return true;
			}
			catch
			{
				return false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool GetClutterInScoreEnabled()
		{
			// The camera stores this flag as a float. Only values above zero count as enabled, so
			// 0 and negative values both read as false.
			return internalCamera_.GetClutterInScore(FeatureID) > 0f;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool SetClutterInScoreEnabled(bool newValue)
		{
			try
			{
				internalCamera_.SetClutterInScore(FeatureID, newValue, false);
				return true;
			}
			catch
			{
				return false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Rectangle GetPatternTrainRegion()
		{
			try
			{
				// Each coordinate is read as a float and rounded by Convert.ToInt32 to the nearest
				// integer, with ties going to the even value: 40.6 becomes 41 and 12.5 becomes 12.
				int row = Convert.ToInt32(internalCamera_.GetValueAsFloat($"Target.{FeatureID}.Pattern.TrainRegion.Row"));
				int column = Convert.ToInt32(internalCamera_.GetValueAsFloat($"Target.{FeatureID}.Pattern.TrainRegion.Column"));
				int wide = Convert.ToInt32(internalCamera_.GetValueAsFloat($"Target.{FeatureID}.Pattern.TrainRegion.Wide"));
				int high = Convert.ToInt32(internalCamera_.GetValueAsFloat($"Target.{FeatureID}.Pattern.TrainRegion.High"));
				// Rectangle takes x, y, width and height in that order, so column maps to X and
				// row maps to Y.
				return new Rectangle(column, row, wide, high);
			}
			catch
			{
				// A failure reading any of the four values yields this sentinel, with a negative
				// origin and zero size, instead of an exception.
				return new Rectangle(-1, -1, 0, 0);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PatternGraphics GetGraphicsEnabled()
		{
			bool graphicsEnabled = internalCamera_.GetCheckBox($"Target.{feature_.FeatureID}.Pattern.GraphicsEnabled").Checked;
			// When the checkbox is cleared, the display-mode list box is not read at all.
			if (!graphicsEnabled)
			{
				return PatternGraphics.Disabled;
			}
			int listIndex = internalCamera_.GetListBox($"Target.{feature_.FeatureID}.Pattern.GraphicsDisplayMode").Value;
			// This overload maps the list box index back to a PatternGraphics value.
			return EnumerationConverters.PatternGraphicsToListBoxIndexConverter(listIndex);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetGraphicsEnabled(PatternGraphics graphics)
		{
			// Both the enable checkbox and the display-mode index are derived from the single
			// PatternGraphics value, so one call writes both controls.
			internalCamera_.SetCheckBox($"Target.{feature_.FeatureID}.Pattern.GraphicsEnabled", EnumerationConverters.PatternGraphicsToEnabledConverter(graphics));
			internalCamera_.SetListBoxIndex($"Target.{feature_.FeatureID}.Pattern.GraphicsDisplayMode", EnumerationConverters.PatternGraphicsToListBoxIndexConverter(graphics));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool GetInformationEnabled()
		{
			return internalCamera_.GetCheckBox($"Target.{feature_.FeatureID}.Pattern.ShowPatternInfo").Checked;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetInformationEnabled(bool enable)
		{
			internalCamera_.SetCheckBox($"Target.{feature_.FeatureID}.Pattern.ShowPatternInfo", enable);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void BeginEditPatternTrainRegion()
		{
			// The task is not awaited. An exception raised before the first await, such as the
			// unknown-feature-type check, leaves the task already faulted and is rethrown here
			// unwrapped. Faults that occur after that point stay on the discarded task.
			Task<IEditRegionCompletedInfo> task = BeginEditPatternTrainRegionAsync();
			if (task.Exception != null)
			{
				throw task.Exception.InnerException;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public async Task<IEditRegionCompletedInfo> BeginEditPatternTrainRegionAsync()
		{
			// Because this throw happens inside an async method, it surfaces as a faulted task
			// rather than as a direct throw.
			if (feature_.GetFeatureType() == FeatureTypes.Unknown)
			{
				throw new InvalidOperationException("FeatureType is unknown");
			}
			IEditRegionCompletedInfo editRegionInfo = null;
			// A feature that is not an AlignCameraFeature skips the edit entirely, and the method
			// returns null.
			if (feature_ is AlignCameraFeature)
			{
				AlignCameraFeature cameraFeature = feature_ as AlignCameraFeature;
				Task<IEditRegionCompletedInfo> task = cameraFeature.PerformEditRegionAwait(DisplayRegionType.Pattern_TrainEdit);
				editRegionInfo = await task;
				if (task.Exception != null)
				{
					throw task.Exception.InnerException;
				}
				// After the edit finishes, the completion info is passed back to the feature
				// before it is also returned to the caller.
				cameraFeature.OnEditRegionCompleted(editRegionInfo);
			}
			return editRegionInfo;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void BeginEditPatternSearchRegion()
		{
			// This follows the same non-waiting pattern as BeginEditPatternTrainRegion, so only
			// early faults reach the caller.
			Task<IEditRegionCompletedInfo> task = BeginEditPatternSearchRegionAsync();
			if (task.Exception != null)
			{
				throw task.Exception.InnerException;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public async Task<IEditRegionCompletedInfo> BeginEditPatternSearchRegionAsync()
		{
			if (feature_.GetFeatureType() == FeatureTypes.Unknown)
			{
				throw new InvalidOperationException("FeatureType is unknown");
			}
			IEditRegionCompletedInfo editRegionInfo = null;
			if (feature_ is AlignCameraFeature)
			{
				AlignCameraFeature cameraFeature = feature_ as AlignCameraFeature;
				// The flow matches the train-region edit; only the display region mode differs.
				Task<IEditRegionCompletedInfo> task = cameraFeature.PerformEditRegionAwait(DisplayRegionType.Pattern_SearchEdit);
				editRegionInfo = await task;
				if (task.Exception != null)
				{
					throw task.Exception.InnerException;
				}
				cameraFeature.OnEditRegionCompleted(editRegionInfo);
			}
			return editRegionInfo;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void BeginMaximizePatternSearchRegion()
		{
			// Like the other blocking wrappers, this returns without waiting for the maximize
			// operation to complete.
			Task<IEditRegionCompletedInfo> task = BeginMaximizePatternSearchRegionAsync();
			if (task.Exception != null)
			{
				throw task.Exception.InnerException;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public async Task<IEditRegionCompletedInfo> BeginMaximizePatternSearchRegionAsync()
		{
			if (feature_.GetFeatureType() == FeatureTypes.Unknown)
			{
				throw new InvalidOperationException("FeatureType is unknown");
			}
			IEditRegionCompletedInfo editRegionInfo = null;
			if (feature_ is AlignCameraFeature)
			{
				AlignCameraFeature cameraFeature = feature_ as AlignCameraFeature;
				// The maximize mode runs through the same edit-region workflow, and its completion
				// info is reported to the feature.
				Task<IEditRegionCompletedInfo> task = cameraFeature.PerformEditRegionAwait(DisplayRegionType.Pattern_MaximizeEdit);
				editRegionInfo = await task;
				if (task.Exception != null)
				{
					throw task.Exception.InnerException;
				}
				cameraFeature.OnEditRegionCompleted(editRegionInfo);
			}
			return editRegionInfo;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void BeginEditPatternOrigin()
		{
			// Only faults raised before the first await, such as a disabled calibration, are
			// rethrown here.
			Task<IEditRegionCompletedInfo> task = BeginEditPatternOriginAsync();
			if (task.Exception != null)
			{
				throw task.Exception.InnerException;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public async Task<IEditRegionCompletedInfo> BeginEditPatternOriginAsync()
		{
			if (feature_.GetFeatureType() == FeatureTypes.Unknown)
			{
				throw new InvalidOperationException("FeatureType is unknown");
			}
			IEditRegionCompletedInfo editRegionInfo = null;
			if (feature_ is AlignCameraFeature)
			{
				AlignCameraFeature cameraFeature = feature_ as AlignCameraFeature;
				ClassCustomCalibration calibration = cameraFeature?.GetInternalCamera().CustomCalibration;
				// Setting the pattern origin requires the camera's custom calibration to exist and
				// be enabled; otherwise the task faults before any edit starts.
				if (calibration == null || !calibration.Enabled)
				{
					throw new InvalidOperationException("Custom calibration / UseMovableOrigin is not enabled on the System");
				}
				Task<IEditRegionCompletedInfo> task = cameraFeature.PerformEditRegionAwait(DisplayRegionType.Pattern_SetPatternOrigin);
				editRegionInfo = await task;
				if (task.Exception != null)
				{
					throw task.Exception.InnerException;
				}
				// The feature is notified of the origin edit in the same way as for the region
				// edits.
				cameraFeature.OnEditRegionCompleted(editRegionInfo);
			}
			return editRegionInfo;
		}
	}

}
