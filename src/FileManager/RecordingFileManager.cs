/*
 * Moves a finished recording from its temp location to the chosen destination. It then deletes the
 * temp folder and clears the crash-recovery marker before opening the file in the editor.
 */
using System;
using System.IO;
using SystemInterface.IO;

namespace CamtasiaRecorder.FileManager
{
    public class RecordingFileManager : IRecordingFileManager
    {
        private readonly IFile _file;
        private readonly ICrashRecoveryState _crashRecoveryState;
        private readonly IEditorLauncher _editorLauncher;
        private readonly ITempTrecFile _tempTrecFile;

        public RecordingFileManager(IFile file, ICrashRecoveryState crashRecoveryState, IEditorLauncher editorLauncher, ITempTrecFile tempTrecFile)
        {
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _crashRecoveryState = crashRecoveryState ?? throw new ArgumentNullException(nameof(crashRecoveryState));
            _editorLauncher = editorLauncher ?? throw new ArgumentNullException(nameof(editorLauncher));
            _tempTrecFile = tempTrecFile ?? throw new ArgumentNullException(nameof(tempTrecFile));
        }

        public void SaveRecording(string source, string destination)
        {
            if (_file.Exists(destination))
                _file.Delete(destination); // Overwrite File.Move default behavior

            _file.Move(source, destination);
            // Cleanup runs only after the move succeeds. If Move throws, the exception propagates
            // and the temp folder and recovery marker stay in place.
            DeleteTemporaryRecording();

            _editorLauncher.LaunchEditor(destination);
        }

        /// <summary>
        /// Deletes the temp folder, then clears the recovery location so that folder no longer
        /// counts as needing recovery.
        /// </summary>
        public void DeleteTemporaryRecording()
        {
            _tempTrecFile.DeleteTempFolder();
            _crashRecoveryState.ClearRecoveryLocation();
        }
    }
}
