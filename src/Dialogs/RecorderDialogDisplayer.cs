/*
 * Turns the recorder's user prompts into modal WPF dialogs and maps their button results onto the
 * app's own choice types. Every message box goes through Show, and both recovery prompts share
 * ToRecoveryChoice, so a change to either one covers every caller.
 */
using System.Windows;
using CamtasiaRecorder.Properties;
using Microsoft.Win32;

namespace CamtasiaRecorder.Dialogs
{
    /// <summary>
    /// Shows the recorder's messages and prompts as message boxes titled with the recorder's name,
    /// owned by the main window once it is loaded.
    /// </summary>
    public class RecorderDialogDisplayer : IRecorderDialogDisplayer
    {
        public void ShowMessage(string message, MessageBoxImage messageImage)
        {
            Show(message, MessageBoxButton.OK, messageImage);
        }

        /// <summary>
        /// Yes recovers, No deletes and Cancel leaves the recording for the next start.
        /// </summary>
        public RecoveryChoice PromptForRecovery()
        {
            return ToRecoveryChoice(Show(Resources.IDS_RecoveryPrompt, MessageBoxButton.YesNoCancel, MessageBoxImage.Question));
        }

        public RecoveryChoice PromptAfterRecoveryFailed()
        {
            // Same Yes, No and Cancel mapping as the first recovery prompt, shown with a warning
            // icon instead of a question.
            return ToRecoveryChoice(Show(Resources.IDS_RecoveryFailedPrompt, MessageBoxButton.YesNoCancel, MessageBoxImage.Warning));
        }

        public DeleteConfirmChoice ConfirmDeleteAfterSaveIsCancelled()
        {
            // Only Yes leads to Delete; any other result becomes DoNotDelete.
            return Show(Resources.IDS_ConfirmDeleteAfterSaveIsCancelled, MessageBoxButton.YesNo, MessageBoxImage.Question)
                == MessageBoxResult.Yes ? DeleteConfirmChoice.Delete : DeleteConfirmChoice.DoNotDelete;
        }

        public SaveAsResult ShowRecoveredFileSaveAsDialog()
        {
            var dialog = new SaveFileDialog
            {
                Filter = Resources.IDS_TrecFileFilter,
                DefaultExt = RecorderDefines.RecordingExtension,
                FileName = RecorderDefines.RecoveredTrecName
            };
            // ShowDialog returns a nullable bool, and comparing it with true makes a null result
            // count as cancelled.
            var result = dialog.ShowDialog(Application.Current.GetSafeOwner()) == true;
            // FileName is copied whatever the outcome, so Result alone tells whether the user
            // chose a file.
            return new SaveAsResult { Result = result, FileName = dialog.FileName };
        }

        public void ShowRecoveredFileSaveError(string sourceFile, string destFile, string exceptionMessage)
        {
            // The source path, destination path and exception text fill the format string's
            // placeholders in that order.
            ShowMessage(string.Format(Resources.IDS_RecoveredFileSaveError, sourceFile, destFile, exceptionMessage),
                        MessageBoxImage.Error);
        }

        public void ShowErrorSavingRecordingError()
        {
            ShowMessage(Resources.IDS_ErrorSavingRecording, MessageBoxImage.Error);
        }

        private static MessageBoxResult Show(string message, MessageBoxButton buttons, MessageBoxImage image)
        {
            Window owner = Application.Current.GetSafeOwner();
            // Before there is an owner window, the overload without an owner is used, so the box
            // is shown unowned.
            return owner == null
                ? MessageBox.Show(message, RecorderDefines.RecorderName, buttons, image)
                : MessageBox.Show(owner, message, RecorderDefines.RecorderName, buttons, image);
        }

        private static RecoveryChoice ToRecoveryChoice(MessageBoxResult result)
        {
            switch (result)
            {
                case MessageBoxResult.Yes:
                    return RecoveryChoice.Recover;
                case MessageBoxResult.No:
                    return RecoveryChoice.Delete;
                // Cancel, which a YesNoCancel box also reports when it is closed, maps to Ignore,
                // as does any other result.
                default:
                    return RecoveryChoice.Ignore;
            }
        }
    }
}
