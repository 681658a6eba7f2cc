using System;
using System.Drawing;
using CamtasiaRecorder.FileManager;
using EditionConstantsCS;
using SystemInterface.Microsoft.Win32;

namespace CamtasiaRecorder.Config
{
    /// <summary>
    /// Whether the screen is recorded and the capture rectangle in pixels, kept in memory until
    /// Save is called. The rectangle sits under the screen recording key, so its short value names
    /// do not mix with the others.
    /// </summary>
    public class ScreenConfig
    {
        private static readonly string ScreenRecordingKeyPath =
            RegistryKeyPathProvider.RecorderRegKeyPath + @"\" + RecorderRegistryIdentifiers.REGKEY_RECORD_SCREEN;

        private readonly IRegistry _registry;

        public ScreenConfig(IRegistry registry)
        {
            _registry = registry ?? throw new ArgumentNullException(nameof(registry));
        }

        public bool RecordScreen { get; set; }

        /// <summary>
        /// Empty when nothing was stored; the screen view model then falls back to its default size.
        /// </summary>
        public Rectangle CaptureRect { get; set; }

        public void Load()
        {
            using (var key = _registry.CurrentUser.CreateSubKey(RegistryKeyPathProvider.RecorderRegKeyPath))
            {
                RecordScreen = Convert.ToInt32(key.GetValue(RecorderRegistryIdentifiers.REGKEY_RECORD_SCREEN, 1)) > 0;
            }

            using (var key = _registry.CurrentUser.CreateSubKey(ScreenRecordingKeyPath))
            {
                CaptureRect = new Rectangle(Convert.ToInt32(key.GetValue(RecorderRegistryIdentifiers.REGKEY_RECORD_SCREEN_LEFT, 0)),
                                            Convert.ToInt32(key.GetValue(RecorderRegistryIdentifiers.REGKEY_RECORD_SCREEN_TOP, 0)),
                                            Convert.ToInt32(key.GetValue(RecorderRegistryIdentifiers.REGKEY_RECORD_SCREEN_WIDTH, 0)),
                                            Convert.ToInt32(key.GetValue(RecorderRegistryIdentifiers.REGKEY_RECORD_SCREEN_HEIGHT, 0)));
            }
        }

        public void Save()
        {
            using (var key = _registry.CurrentUser.CreateSubKey(RegistryKeyPathProvider.RecorderRegKeyPath))
            {
                key.SetValue(RecorderRegistryIdentifiers.REGKEY_RECORD_SCREEN, RecordScreen ? 1 : 0);
            }

            using (var key = _registry.CurrentUser.CreateSubKey(ScreenRecordingKeyPath))
            {
                key.SetValue(RecorderRegistryIdentifiers.REGKEY_RECORD_SCREEN_LEFT, CaptureRect.Left);
                key.SetValue(RecorderRegistryIdentifiers.REGKEY_RECORD_SCREEN_TOP, CaptureRect.Top);
                key.SetValue(RecorderRegistryIdentifiers.REGKEY_RECORD_SCREEN_WIDTH, CaptureRect.Width);
                key.SetValue(RecorderRegistryIdentifiers.REGKEY_RECORD_SCREEN_HEIGHT, CaptureRect.Height);
            }
        }
    }
}
