/*
 * Holds fixed names for recordings, the temporary folder and the editor executable, plus the
 * recorder's display name and offered screen frame rates.
 */
using System.Collections.Generic;

namespace CamtasiaRecorder
{
    public static class RecorderDefines
    {
        public const string TempFolderName = "trecRec";
        public const string DefaultTrecName = "cs_recording.trec";
        public const string RecoveredTrecName = "recovered.trec";
        public const string RecordingExtension = ".trec";
        public const string EditorExeName = "CamtasiaStudio.exe";

        public static string RecorderName { get; } = "Camtasia Recorder";
        public static List<int> ScreenFrameRateCollection { get; } = new List<int> { 30, 60 };
    }
}
