using System;
using System.IO;
using EditionConstantsCS;
using SystemInterface.IO;
using SystemInterface.Microsoft.Win32;
using WPFRecorderInteropTypes;

namespace CamtasiaRecorder.FileManager
{
    /// <summary>
    /// Persists the temp recording folder in the per-user registry while recording. A non-empty
    /// value at startup means the last session ended without clearing it.
    /// </summary>
    public class CrashRecovery : ICrashRecovery, ICrashRecoveryState
    {
        private readonly IRegistry _registry;
        private readonly IDirectory _directory;
        private readonly IRecorderGate _recorderGate;

        public CrashRecovery(IRegistry registry, IDirectory directory, IRecorderGate recorderGate)
        {
            _registry = registry ?? throw new ArgumentNullException(nameof(registry));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _recorderGate = recorderGate ?? throw new ArgumentNullException(nameof(recorderGate));
        }

        public void SetRecoveryLocation(string recordingTempFolder)
        {
            SetRecoveryLocationRegKey(recordingTempFolder);
        }

        public void ClearRecoveryLocation()
        {
            // An empty string, not a deleted value, marks "nothing to recover"; IsRecoveryNeeded
            // treats empty and missing the same.
            SetRecoveryLocationRegKey(string.Empty);
        }

        private void SetRecoveryLocationRegKey(string newValue)
        {
            using (var key = _registry.CurrentUser.CreateSubKey(RegistryKeyPathProvider.RecorderRegKeyPath))
            {
                key.SetValue(RecorderRegistryIdentifiers.REGKEY_CRASH_RECOVERY_LOCATION, newValue);
            }
        }

        private string GetRecoveryLocationRegKey()
        {
            // CreateSubKey rather than open, so reading never fails on a missing key; a missing
            // value reads as empty.
            using (var key = _registry.CurrentUser.CreateSubKey(RegistryKeyPathProvider.RecorderRegKeyPath))
            {
                return (string)key.GetValue(RecorderRegistryIdentifiers.REGKEY_CRASH_RECOVERY_LOCATION, string.Empty);
            }
        }

        public bool IsRecoveryNeeded()
        {
            var folder = GetRecoveryLocationRegKey();
            if (string.IsNullOrEmpty(folder))
            {
                // nothing to recover from
                return false;
            }

            // the folder is there, but is the directory not there?
            if (!_directory.Exists(folder))
            {
                // The directory is not there. Recovery is not possible
                ClearRecoveryLocation();
                return false;
            }

            // we have a folder!
            return true;
        }

        private static string EnsureTrailingDirectorySeparator(string folder)
        {
            return folder.EndsWith(Path.DirectorySeparatorChar.ToString()) ? folder : folder + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Attempt to recover a recording that was left in a crash situation. Otherwise, it throws</summary>
        /// <exception cref="RecoveryFailedException">thrown when recovering is not possible</exception>
        /// <returns>full path to the recovered file</returns>
        public string Recover()
        {
            // Ensures the folder passed to the gate ends with a separator whether or not the
            // stored value has one, e.g. "C:\t\trecRec" becomes "C:\t\trecRec\".
            var folder = EnsureTrailingDirectorySeparator(GetRecoveryLocationRegKey()); // may have trailing \ or may not
            var input = Path.Combine(folder, RecorderDefines.DefaultTrecName);
            var output = Path.Combine(folder, RecorderDefines.RecoveredTrecName);

            if (!_recorderGate.RecoverRecording(folder, input, output))
            {
                throw new RecoveryFailedException(string.Format(Properties.Resources.IDS_RecoveryFailedInFolder, folder));
            }

            return output;
        }

        public void DeleteTempRecordingDirectory()
        {
            // The registry value is cleared even when deletion throws, so a locked or missing
            // folder cannot leave recovery pending forever.
            var folder = GetRecoveryLocationRegKey();
            try
            {
                _directory.Delete(folder, true);
            }
            catch (Exception)
            {
                // We want to clean up regkey if directory deletion has failed.
            }
            ClearRecoveryLocation();
        }
    }
}
