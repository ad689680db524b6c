/*
 * Holds one camera exposure configuration as an immutable record. The internal constructor copies
 * six values into readonly fields, and each public getter returns one of them unchanged. Nothing
 * is validated or recomputed, so the object reports exactly what its creator passed in.
 */
using System.Runtime.CompilerServices;
using Cognex.AlignmentSDK.Enumerations;
using Cognex.AlignmentSDK.Interfaces;

namespace Cognex.AlignmentSDK
{
    public class AlignCameraExposureSetting : IAlignCameraExposureSetting
    {
        /// <summary>
        /// Parameter order differs from field order: cameraID comes first and lightEnable last.
        /// exposureTime and lightIntensity are both float, so swapping them at a call site still
        /// compiles.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal AlignCameraExposureSetting (int cameraID,ExposureSettingTypes exposureType, int exposureSettingID, float exposureTime, float lightIntensity, bool lightEnable )
        {
            exposureType_ = exposureType;
            // The exposureSettingID argument is kept in exposureID_, which the ExposureSettingID
            // property returns; the field and the property have different names but hold the same
            // value.
            exposureID_ = exposureSettingID;
            exposureTime_ = exposureTime;
            lightIntensity_ = lightIntensity;
            lightEnable_ = lightEnable;
            cameraID_ = cameraID;
        }

        /// <summary>
        /// Each getter below is a plain read of a readonly field, so repeated reads of one instance
        /// always return the same value.
        /// </summary>
        public ExposureSettingTypes ExposureType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return exposureType_;
            }
        }

        public int ExposureSettingID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return exposureID_;
            }
        }

        public float ExposureTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return exposureTime_;
            }
        }

        public bool LightEnable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return lightEnable_;
            }
        }

        public float LightIntensity
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return lightIntensity_;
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

        /// <summary>
        /// Every field is readonly and is assigned only in the constructor. The order in which the
        /// fields are declared has no effect on the order of the constructor's parameters.
        /// </summary>
        private readonly ExposureSettingTypes exposureType_;
        private readonly int cameraID_;
        private readonly bool lightEnable_;
        private readonly float lightIntensity_;
        private readonly int exposureID_;
        private readonly float exposureTime_;
    }
}
