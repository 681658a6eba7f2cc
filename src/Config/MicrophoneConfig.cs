/*
 * Load fills both properties from the recorder's per-user registry key and Save writes them back
 * to that key, which CreateSubKey opens or creates on each call.
 */
using System;
using CamtasiaRecorder.FileManager;
using EditionConstantsCS;
using SystemInterface.Microsoft.Win32;

namespace CamtasiaRecorder.Config
{
    /// <summary>
    /// Whether the microphone is recorded and which one, kept in memory until Save is called.
    /// </summary>
    public class MicrophoneConfig
    {
        private readonly IRegistry _registry;

        public MicrophoneConfig(IRegistry registry)
        {
            _registry = registry ?? throw new ArgumentNullException(nameof(registry));
        }

        public bool RecordMicrophone { get; set; }
        public string SelectedMicrophoneName { get; set; }

        public void Load()
        {
            using (var key = _registry.CurrentUser.CreateSubKey(RegistryKeyPathProvider.RecorderRegKeyPath))
            {
                // Like system audio, the microphone is recorded unless it was saved as 0.
                RecordMicrophone = Convert.ToInt32(key.GetValue(RecorderRegistryIdentifiers.REGKEY_RECORD_MICROPHONE, 1)) > 0;
                // When no value is stored, the name reads as empty.
                SelectedMicrophoneName = Convert.ToString(key.GetValue(RecorderRegistryIdentifiers.REGKEY_SELECTED_MICROPHONE, string.Empty));
            }
        }

        public void Save()
        {
            using (var key = _registry.CurrentUser.CreateSubKey(RegistryKeyPathProvider.RecorderRegKeyPath))
            {
                // The flag is stored as 1 or 0, and Load's greater-than-zero test turns it back
                // into the same bool.
                key.SetValue(RecorderRegistryIdentifiers.REGKEY_RECORD_MICROPHONE, RecordMicrophone ? 1 : 0);
                // A null name is stored as empty, so Load later returns an empty string rather
                // than null.
                key.SetValue(RecorderRegistryIdentifiers.REGKEY_SELECTED_MICROPHONE, SelectedMicrophoneName ?? string.Empty);
            }
        }
    }
}
