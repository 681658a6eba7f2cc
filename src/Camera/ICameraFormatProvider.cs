/*
 * Declares a lookup that returns the capture formats supported by a camera with a given name.
 */
using System.Collections.Generic;
using WPFRecorderInteropTypes.DataTypes;

namespace CamtasiaRecorder.Camera
{
    public interface ICameraFormatProvider
    {
        List<CameraFormat> RetrieveCameraFormats(string cameraName);
    }
}
