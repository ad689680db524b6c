/*
 * Wraps one numbered feature of an alignment camera and forwards each operation to the camera's
 * internal sensor object, reached through GetInternalCamera. GetFeatureType, Train and
 * AcquireAndRun turn failures into Unknown or false, while GetResult lets exceptions propagate.
 * Changing the feature type and editing a display region are asynchronous: each attaches a
 * self-removing handler to a sensor or display event, starts the operation, and completes a
 * TaskCompletionSource when that event next fires. The feature type is queried again on every call
 * rather than cached.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Cognex.Alignment.AlignSensorClasses.Enums;
using Cognex.AlignmentSDK.Controls;
using Cognex.AlignmentSDK.Enumerations;
using Cognex.AlignmentSDK.Interfaces;
using Cognex.InSight.Controls.Display;

namespace Cognex.AlignmentSDK
{
    public class AlignCameraFeature : IAlignCameraFeature
    {
        /// <summary>
        /// Both values are stored without checks; a null camera, or one that is not an AlignCamera,
        /// only fails later, when a method reaches GetInternalCamera.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal AlignCameraFeature(int featureID, IAlignCamera alignCamera)
        {
            featureID_ = featureID;
            alignCamera_ = alignCamera;
        }

        public event EventHandler<IEditRegionCompletedInfo> EditRegionCompleted;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void OnEditRegionCompleted(IEditRegionCompletedInfo info)
        {
            // Exceptions from subscribers are swallowed, so the caller is unaffected; as with any
            // multicast delegate, subscribers after the one that threw are not invoked.
            try
            {
                EditRegionCompleted?.Invoke(this, info);
            }
            catch { }
        }

        public int ExposureSettingID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Alternates features between settings 1 and 2: featureID 1 gives (0 % 2) + 1 = 1,
                // 2 gives 2, 3 gives 1. A featureID of 0 gives (-1 % 2) + 1 = 0, because the C#
                // remainder keeps the sign of the dividend.
                return ((featureID_ - 1) % 2) + 1;
            }
        }

        public int FeatureID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return featureID_;
            }
        }

        public int CameraID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return alignCamera_.CameraID;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FeatureTypes GetFeatureType()
        {
            try
            {
                if (GetInternalCamera() != null)
                {
                    var result = GetInternalCamera().GetFeatureType(featureID_);
                    return EnumerationConverters.FeatureTypeConverter(result);
                }
                else
                {
                    return FeatureTypes.Unknown;
                }
            }
            catch
            {
                return FeatureTypes.Unknown;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SetFeatureType(FeatureTypes newFeatureType)
        {
            // The new type is passed boxed in an object array, and the bool comes from the
            // wrapper's task. The wrapper completes that task only with true or with an exception.
            var retVal = TaskHelper.WaitOnTaskWithoutBlockingUI(this.SetFeatureTypeTaskWrapper, new object[] {newFeatureType});
            return retVal;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Task<bool> SetFeatureTypeTaskWrapper(AutoResetEvent signal, params object[] parameters)
        {
            // These checks throw directly out of the wrapper, because no task exists yet to carry
            // the exception.
            if (parameters == null || (parameters.Count() != 1))
            {
                throw new ArgumentOutOfRangeException("parameters.Count is not 1");
            }

            FeatureTypes newFeatureType;
            if (parameters[0] is FeatureTypes) newFeatureType = (FeatureTypes) parameters[0];
            else
            {
                throw new ArgumentOutOfRangeException("newFeatureType is not a FeatureTypes");
            }

            var tcs = new TaskCompletionSource<bool>();


            EventHandler callback = null;
            try
            {
                // The handler removes itself before completing. When the change fails, the handler
                // stays attached until the next ResultsChanged; TrySetResult then leaves the
                // already faulted source as it is, so that later call is not failed.
                callback = (sender, e) =>
                {
                    GetInternalCamera().InSightSensor.ResultsChanged -= callback;
                    signal?.Set();
                    tcs.TrySetResult(true);
                };
                // The handler is subscribed before the change is requested, so a ResultsChanged
                // raised during SetFeatureType is not missed. The task completes with true on the
                // first ResultsChanged after subscription, whatever raised it, and the signal is
                // set before the task completes.
                GetInternalCamera().InSightSensor.ResultsChanged += callback;
                GetInternalCamera().SetFeatureType(featureID_, EnumerationConverters.FeatureTypeConverter(newFeatureType));
            }
            catch (Exception ex)
            {
                tcs.SetException(ex);
            }

            return tcs.Task;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IAlignCameraFeaturePatternSetting GetPatternSetting()
        {
            return new AlignCameraFeaturePatternSetting(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IAlignCameraFeatureEdgeSetting GetEdge0Setting()
        {
            // Any type other than FixtureAndCorner makes both edge accessors throw, including the
            // Unknown returned after a failed query. The edge-setting wrapper receives edge index
            // 0 or 1.
            if(GetFeatureType() != FeatureTypes.FixtureAndCorner)
            {
                throw new NotSupportedException("FeatureType is not FixtureAndCorner, this operation is not supported in this FeatureMode");
            }
            return new AlignCameraFeatureEdgeSetting(this, 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IAlignCameraFeatureEdgeSetting GetEdge1Setting()
        {
            if(GetFeatureType() != FeatureTypes.FixtureAndCorner)
            {
                throw new NotSupportedException("FeatureType is not FixtureAndCorner, this operation is not supported in this FeatureMode");
            }
            return new AlignCameraFeatureEdgeSetting(this, 1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Train()
        {
            try
            {
                // An Unknown type returns false before any button is clicked. Every other type
                // first trains the pattern; for example, featureID 3 clicks
                // "Target.3.Pattern.Train".
                switch (GetFeatureType())
                {
                    case FeatureTypes.Unknown:
                        return false;
                    default:
                        GetInternalCamera().ClickButton(String.Format("Target.{0}.Pattern.Train", featureID_));
                        break;
                }

                // The type is queried again here, and for FixtureAndCorner Edge0 and then Edge1
                // are trained after the pattern. If a click throws, false is returned, but the
                // clicks already made stay in effect.
                if (GetFeatureType() == FeatureTypes.FixtureAndCorner)
                {
                    GetInternalCamera().ClickButton(String.Format("Target.{0}.CornerFinder.Edge0.Train", featureID_));
                    GetInternalCamera().ClickButton(String.Format("Target.{0}.CornerFinder.Edge1.Train", featureID_));
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool AcquireAndRun()
        {
            try
            {
                // Only an AlignCamera can acquire; any other IAlignCamera returns false. A result
                // of true means ManualAcquire returned without throwing.
                if (alignCamera_ is AlignCamera)
                {
                    ((AlignCamera) alignCamera_).GetImpl(true, true).ManualAcquire();
                    return true;
                }
                else return false;
            }
            catch
            {
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IAlignCameraFeatureResult GetResult()
        {
            // Nothing is caught here: the current target info is copied into a new result
            // snapshot, and any failure in reaching the camera propagates to the caller.
            return new CameraFeatureResult(GetInternalCamera().GetTargetInfo(featureID_));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Task<IEditRegionCompletedInfo> PerformEditRegionAwait(DisplayRegionType regionType)
        {
            var tcs = new TaskCompletionSource<IEditRegionCompletedInfo>();
            try
            {
                var alignCameraDisplay = alignCamera_?.ConnectedDisplay as AlignCameraDisplay;
                if (alignCameraDisplay != null)
                {
                    // A display that is already editing graphics rejects every region type except
                    // ResultRegion, and a display in live mode rejects all of them. These
                    // rejections, and a missing display, fault the returned task instead of
                    // throwing.
                    if (alignCameraDisplay.getInternalDisplay().State == CvsDisplayState.EditingGraphics &&
                        regionType != DisplayRegionType.ResultRegion)
                    {
                        throw new InvalidOperationException("The display is already editing graphics");
                    }
                    else if(alignCameraDisplay.isLiveMode)
                    {
                        throw new InvalidOperationException("The display is in live acquisition mode");
                    }
                    
                    CvsEditEventHandler callback = null;
                    callback = (sender, cvsEditEventArg) =>
                    {
                        alignCameraDisplay.getInternalDisplay().EditGraphicsCompleted -= callback;
                        // The task completes on the edit event whether Accept is true or false,
                        // and it carries that flag.
                        tcs.TrySetResult(new EditRegionCompletedInfo(cvsEditEventArg.Accept, EnumerationConverters.EditRegionTypeConverter(regionType), this));
                    };

                    EventHandler callbackMaximizeRegion = null;
                    callbackMaximizeRegion = (sender, e) =>
                    {
                        alignCameraDisplay.getInternalDisplay().ResultsChanged -= callbackMaximizeRegion;
                        // For ResultRegion, the next display ResultsChanged completes the task
                        // with the accepted flag set to true.
                        tcs.TrySetResult(new EditRegionCompletedInfo(true, EnumerationConverters.EditRegionTypeConverter(regionType), this));
                    };
                    
                    // Only one of the two handlers is attached. Each removes itself before
                    // completing, so the source is completed at most once. When the edit fails to
                    // start, the handler stays attached until the display's next event; TrySetResult
                    // then leaves the already faulted source as it is, so that later edit is not failed.
                    if (regionType == DisplayRegionType.ResultRegion)
                    {
                        alignCameraDisplay.getInternalDisplay().ResultsChanged += callbackMaximizeRegion;
                    }
                    else
                    {
                        alignCameraDisplay.getInternalDisplay().EditGraphicsCompleted += callback;
                    }

                    GetInternalCamera()
                        .StartEditRegion(alignCameraDisplay.getInternalDisplay(), featureID_, regionType,
                            null, null, null, null);

                }
                else
                {
                    throw new NullReferenceException("No display is set for the corresponding IAlignCamera");
                }
            }
            catch (Exception ex)
            {
                tcs.SetException(ex);
            }

            return tcs.Task;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal IAlignCamera GetCamera()
        {
            return alignCamera_;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Cognex.AlignSensorClasses.Interfaces.IInSight GetInternalCamera()
        {
            // The hard cast throws InvalidCastException when the stored camera is not an
            // AlignCamera, and a null camera fails on GetImpl. Callers that catch exceptions turn
            // these failures into Unknown or false.
            return ((AlignCamera)alignCamera_).GetImpl(true, false);
        }

        private readonly IAlignCamera alignCamera_;
        private readonly int featureID_;
    }
}
