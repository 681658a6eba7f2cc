/*
 * Abstracts the recorder's user prompts: plain messages, crash-recovery choices, delete
 * confirmation after a cancelled save, and the save-as and save-error dialogs for recovered or
 * finished recordings.
 */
using System.Windows;

namespace CamtasiaRecorder.Dialogs
{
    public interface IRecorderDialogDisplayer
    {
        void ShowMessage(string message, MessageBoxImage messageImage);
        RecoveryChoice PromptForRecovery();
        RecoveryChoice PromptAfterRecoveryFailed();
        DeleteConfirmChoice ConfirmDeleteAfterSaveIsCancelled();
        SaveAsResult ShowRecoveredFileSaveAsDialog();
        void ShowRecoveredFileSaveError(string sourceFile, string destFile, string exceptionMessage);
        void ShowErrorSavingRecordingError();
    }
}
