/*
 * Runs the interactive recovery of a recording left behind after a crash. Recover first asks
 * ICrashRecovery whether a recovery folder is recorded. If one is, it prompts the user and retries
 * recovery when it fails, then asks where to save the recovered file and moves it there. The temp
 * directory and its recovery marker are removed once the file is saved or the user confirms
 * deletion. Choosing Ignore leaves both in place for a later run.
 */
using System;
using CamtasiaRecorder.Dialogs;
using SystemInterface.IO;

namespace CamtasiaRecorder.FileManager
{
    public class CrashRecoveryManager
    {
        private readonly ICrashRecovery _crashRecovery;
        private readonly IRecorderDialogDisplayer _dialogDisplayer;
        private readonly IFile _file;

        public CrashRecoveryManager(ICrashRecovery crashRecovery, IRecorderDialogDisplayer dialogDisplayer, IFile file)
        {
            _crashRecovery = crashRecovery ?? throw new ArgumentNullException(nameof(crashRecovery));
            _dialogDisplayer = dialogDisplayer ?? throw new ArgumentNullException(nameof(dialogDisplayer));
            _file = file ?? throw new ArgumentNullException(nameof(file));
        }

        /// <summary>
        /// Deletes any existing destination first, so the move acts as an overwrite. Any exception
        /// is shown to the user and reported as false, which makes the save loop offer the dialog
        /// again.
        /// </summary>
        private bool MoveWithReplace(string sourceFile, string destFile)
        {
            try
            {
                if (_file.Exists(destFile))
                {
                    _file.Delete(destFile);
                }
                _file.Move(sourceFile, destFile);
                return true;
            }
            catch (Exception e)
            {
                _dialogDisplayer.ShowRecoveredFileSaveError(sourceFile, destFile, e.Message);
                return false;
            }
        }

        public void Recover()
        {
            if(!_crashRecovery.IsRecoveryNeeded())
            {
                // There is nothing to recover
                return;
            }

            var wasRecovered = false;
            // Each pass shows one prompt: the first-time prompt on the first pass and the
            // after-failure prompt on later passes. The loop ends once a recovery succeeds, even
            // if the recovered file is never saved.
            for (var i = 0; i < 10 && ! wasRecovered; ++i) // Just avoiding an infinite loop. It seems very improbable that 10 iterations won't give success.
            {
                var choice = i == 0 ? _dialogDisplayer.PromptForRecovery() : _dialogDisplayer.PromptAfterRecoveryFailed();
                if (choice == RecoveryChoice.Delete)
                {
                    _crashRecovery.DeleteTempRecordingDirectory();
                    return;
                }
                else if (choice == RecoveryChoice.Ignore)
                {
                    return;
                }

                string fullPath;
                try
                {
                    // A RecoveryFailedException skips to the next pass, which prompts the user
                    // again.
                    fullPath = _crashRecovery.Recover();
                    wasRecovered = true;
                }
                catch (RecoveryFailedException)
                {
                    // try again
                    continue;
                }
                // allow multiple attempts to save after deleting
                var wasSaved = false;
                // Allows up to ten save attempts. A failed move, or declining the delete
                // confirmation, loops back to the save dialog.
                for (var j = 0; j < 10 && !wasSaved ; ++ j)
                {
                    var saveResults = _dialogDisplayer.ShowRecoveredFileSaveAsDialog();
                    if (saveResults.Result)
                    {
                        if (MoveWithReplace(fullPath, saveResults.FileName))
                        {
                            _crashRecovery.DeleteTempRecordingDirectory();
                            wasSaved = true;
                        }
                    }
                    else
                    {
                        var confirmResult = _dialogDisplayer.ConfirmDeleteAfterSaveIsCancelled();
                        if (confirmResult == DeleteConfirmChoice.Delete)
                        {
                            _crashRecovery.DeleteTempRecordingDirectory();
                            wasSaved = true;
                        }
                    }
                }
            }
        }
    }
}
