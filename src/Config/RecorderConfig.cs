/*
 * Holds recorder settings stored in the current user's registry under the recorder key. The
 * constructor builds the microphone, camera and screen configs on the same registry. Load reads
 * two values and then loads each sub-config, and Save writes the same values back in the same
 * order, so both must be called explicitly.
 */
using System;
using System.Windows;
using SystemInterface.Microsoft.Win32;
using EditionConstantsCS;
using CamtasiaRecorder.FileManager;

namespace CamtasiaRecorder.Config
{
    public class RecorderConfig : IRecorderConfig
    {
        private readonly IRegistry _registry;

        public RecorderConfig(IRegistry registry)
        {
            _registry = registry ?? throw new ArgumentNullException(nameof(registry));
            MicrophoneConfig = new MicrophoneConfig(registry);
            CameraConfig = new CameraConfig(registry);
            ScreenConfig = new ScreenConfig(registry);
        }

        public bool RecordSystemAudio { get; set; }
        public int DelayMSAfterMask { get; set; }

        public MicrophoneConfig MicrophoneConfig { get; set; }
        public CameraConfig CameraConfig { get; set; }
        public ScreenConfig ScreenConfig { get; set; }

        public void Load()
        {
            // CreateSubKey opens the key, or creates it if missing, so Load works on a first run
            // with defaults.
            using (var key = _registry.CurrentUser.CreateSubKey(RegistryKeyPathProvider.RecorderRegKeyPath))
            {
                // Any stored value above zero counts as true; a missing value defaults to 1, so
                // system audio is recorded by default. The delay defaults to 200.
                RecordSystemAudio = Convert.ToInt32(key.GetValue(RecorderRegistryIdentifiers.REGKEY_RECORD_SYSTEMAUDIO, 1)) > 0;
                DelayMSAfterMask = Convert.ToInt32(key.GetValue(RecorderRegistryIdentifiers.REGKEY_DELAYMS_AFTERMASK, 200));
            }

            MicrophoneConfig.Load();
            CameraConfig.Load();
            ScreenConfig.Load();
        }

        public void Save()
        {
            using (var key = _registry.CurrentUser.CreateSubKey(RegistryKeyPathProvider.RecorderRegKeyPath))
            {
                // The flag is stored as 1 or 0, which Load reads back through the
                // greater-than-zero test.
                key.SetValue(RecorderRegistryIdentifiers.REGKEY_RECORD_SYSTEMAUDIO, RecordSystemAudio ? 1 : 0);
                key.SetValue(RecorderRegistryIdentifiers.REGKEY_DELAYMS_AFTERMASK, DelayMSAfterMask);
            }

            MicrophoneConfig.Save();
            CameraConfig.Save();
            ScreenConfig.Save();
        }
    }
}
