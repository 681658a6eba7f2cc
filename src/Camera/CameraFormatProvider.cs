/*
 * Caches the camera formats the recorder gate reports, keyed by camera name.
 */
using System;
using System.Collections.Generic;
using WPFRecorderInteropTypes;
using WPFRecorderInteropTypes.DataTypes;

namespace CamtasiaRecorder.Camera
{
    public class CameraFormatProvider : ICameraFormatProvider
    {
        private readonly IRecorderGate _recorderGate;
        private Dictionary<string, List<CameraFormat>> _cameraFormats = new Dictionary<string, List<CameraFormat>>();

        public CameraFormatProvider(IRecorderGate recorderGate)
        {
            _recorderGate = recorderGate ?? throw new ArgumentNullException(nameof(recorderGate));
        }

        public List<CameraFormat> RetrieveCameraFormats(string cameraName)
        {
            // The gate is asked only on the first request for a name. Later calls return the same
            // cached list instance, so changes a caller makes to it are seen by every later
            // caller.
            if (!_cameraFormats.ContainsKey(cameraName))
            {
                _cameraFormats[cameraName] = _recorderGate.RetrieveCameraFormats(cameraName);
            }

            return _cameraFormats[cameraName];
        }
    }
}
