using System;
using CamtasiaRecorder.FileManager;
using EditionConstantsCS;
using SystemInterface.Microsoft.Win32;

namespace CamtasiaRecorder.Config
{
    /// <summary>
    /// Whether the camera is recorded and which one, kept in memory until Save is called.
    /// </summary>
    public class CameraConfig
    {
        private readonly IRegistry _registry;

        public CameraConfig(IRegistry registry)
        {
            _registry = registry ?? throw new ArgumentNullException(nameof(registry));
        }

        public bool RecordCamera { get; set; }
        public string SelectedCameraName { get; set; }

        public void Load()
        {
            using (var key = _registry.CurrentUser.CreateSubKey(RegistryKeyPathProvider.RecorderRegKeyPath))
            {
                // The camera stays off until the user has turned it on once.
                RecordCamera = Convert.ToInt32(key.GetValue(RecorderRegistryIdentifiers.REGKEY_RECORD_CAMERA, 0)) > 0;
                SelectedCameraName = Convert.ToString(key.GetValue(RecorderRegistryIdentifiers.REGKEY_SELECTED_CAMERA, string.Empty));
            }
        }

        public void Save()
        {
            using (var key = _registry.CurrentUser.CreateSubKey(RegistryKeyPathProvider.RecorderRegKeyPath))
            {
                key.SetValue(RecorderRegistryIdentifiers.REGKEY_RECORD_CAMERA, RecordCamera ? 1 : 0);
                key.SetValue(RecorderRegistryIdentifiers.REGKEY_SELECTED_CAMERA, SelectedCameraName ?? string.Empty);
            }
        }
    }
}
