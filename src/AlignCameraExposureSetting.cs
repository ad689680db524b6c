using System.Runtime.CompilerServices;
using Cognex.AlignmentSDK.Enumerations;
using Cognex.AlignmentSDK.Interfaces;

namespace Cognex.AlignmentSDK
{
    /// <summary>
    /// Read-only exposure and lighting values for one camera. Nothing in this class writes them
    /// back to the camera.
    /// </summary>
    public class AlignCameraExposureSetting : IAlignCameraExposureSetting
    {
        /// <summary>
        /// Parameter order differs from field order: cameraID comes first and lightMode last.
        /// exposureTime and lightIntensity are both float, so swapping them at a call site still
        /// compiles.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal AlignCameraExposureSetting (int cameraID,ExposureSettingTypes exposureType, int exposureSettingID, float exposureTime, float lightIntensity, bool lightMode )
        {
            exposureType_ = exposureType;
            exposureID_ = exposureSettingID;
            exposureTime_ = exposureTime;
            lightIntensity_ = lightIntensity;
            lightMode_ = lightMode;
            cameraID_ = cameraID;
        }

        //ASEF_REDIRECT_TAG_7QqAUBhH:properties.addCSharpEnumPropertyRedirect:AlignCameraExposureSetting:public:ExposureSettingTypes:ExposureType:property-get:fieldName=exposureType_
        public ExposureSettingTypes ExposureType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return exposureType_;
            }
        }
        //ASEF_END_TAG_7QqAUBhH

        //ASEF_REDIRECT_TAG_EffK7wOD:properties.addCSharpIntPropertyRedirect:AlignCameraExposureSetting:public:ExposureSettingID:property-get:fieldName=exposureID_
        public int ExposureSettingID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return exposureID_;
            }
        }
        //ASEF_END_TAG_EffK7wOD

        //ASEF_REDIRECT_TAG_I4cSZSI7:properties.addCSharpFloatPropertyRedirect:AlignCameraExposureSetting:public:ExposureTime:property-get:wrappedField=exposureTime_
        public float ExposureTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return exposureTime_;
            }
        }
        //ASEF_END_TAG_I4cSZSI7

        //ASEF_REDIRECT_TAG_olvFQl8g:properties.addCSharpBooleanPropertyRedirect:AlignCameraExposureSetting:public:LightEnable:property-get:fieldName=lightMode_
        public bool LightEnable
        {
            // Backed by the lightMode constructor argument. The name differs, but the value is the
            // same.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return lightMode_;
            }
        }
        //ASEF_END_TAG_olvFQl8g

        //ASEF_REDIRECT_TAG_s8XsHXAf:properties.addCSharpFloatPropertyRedirect:AlignCameraExposureSetting:public:LightIntensity:property-get:fieldName=lightIntensity_
        public float LightIntensity
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return lightIntensity_;
            }
        }
        //ASEF_END_TAG_s8XsHXAf

        //ASEF_REDIRECT_TAG_kXE0yTa6:properties.addCSharpIntPropertyRedirect:AlignCameraExposureSetting:public:CameraID:property-get:fieldName=cameraID_
        public int CameraID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return cameraID_;
            }
        }
        //ASEF_END_TAG_kXE0yTa6


        //ASEF_DECLARATIONS_BEGIN
        private readonly ExposureSettingTypes exposureType_;
        private readonly int cameraID_;
        private readonly bool lightMode_;
        private readonly float lightIntensity_;
        private readonly int exposureID_;
        private readonly float exposureTime_;
        //ASEF_DECLARATIONS_END
    }
}
