/*
 * Exposes recorder settings for post-mask delay, system audio, microphone, camera and screen, read
 * and written through Load and Save.
 */
using System;

namespace CamtasiaRecorder.Config
{
    public interface IRecorderConfig
    {
        Int32 DelayMSAfterMask { get; set; }
        Boolean RecordSystemAudio { get; set; }
        MicrophoneConfig MicrophoneConfig { get; set; }
        CameraConfig CameraConfig { get; set; }
        ScreenConfig ScreenConfig { get; set; }

        void Load();
        void Save();
    }
}
