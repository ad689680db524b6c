/*
 * Holds one auto-calibration settings entry per camera and finds entries by each entry's CameraID,
 * not by list position. The constructor seeds the list from the given cameras, and the get and set
 * methods both search by camera ID. If several entries share an ID, the first one in the list is
 * used.
 */
using Cognex.AlignmentSDK.Classes;
using Cognex.AlignmentSDK.Interfaces;
using Cognex.AlignmentSDK.Interfaces.Settings;
using System.Collections.Generic;
using System.Linq;

namespace Cognex.AlignmentSDK.Classes.Settings
{
  public class AutoCalibrationSettingsCollection : List<AutoCalibrationSettings>, IAlignSystemSettings, IAlignCameraSettings
  {
    private int version_;

    internal AutoCalibrationSettingsCollection(List<IAlignCamera> cameras)
    {
      version_ = 1;

      // A null camera list gives an empty collection, and Version is still 1.
      if (cameras == null)
        return;

      foreach (var cam in cameras)
      {
        this.Add(new AutoCalibrationSettings(cam));
      }
    }

    public List<int> GetCameraIDs()
    {
      return this.Select(cam => cam.CameraID).ToList();
    }

    public AutoCalibrationSettings GetAutoCalibrationSettingsForCameraID(int cameraID)
    {
      int index = this.FindIndex(cam => cam.CameraID == cameraID);

      if (index == -1)
        throw new System.ArgumentOutOfRangeException("cameraID");

      return this[index];
    }

    public void SetAutoCalibrationSettingsForCameraID(AutoCalibrationSettings autoCalibrationSettings, int cameraID)
    {
      int index = this.FindIndex(cam => cam.CameraID == cameraID);

      if (index == -1)
        throw new System.ArgumentOutOfRangeException("cameraID");

      // The new entry keeps the stored camera's ID, so a camera ID carried inside the passed
      // settings can never move an entry to a different camera.
      int originalCameraID = this[index].CameraID;
      this[index] = new AutoCalibrationSettings(autoCalibrationSettings, originalCameraID);
    }

    public int Version
    {
      get { return version_; }
    }
  }
}
