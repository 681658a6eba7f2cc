/*
 * Adapts the recorder's dialog service to the single-instance interface. The shared
 * single-instance code can then report, as an error message box, that a later launch could not
 * reach the running recorder.
 */
using CamtasiaRecorder.Dialogs;
using CamtasiaRecorder.Properties;
using System;
using System.Windows;
using WPFSharedFiles.SingleInstance;

namespace CamtasiaRecorder.SingleInstance
{
    /// <summary>
    /// Wrapper to display dialogs in the recorder for single instance operation
    /// </summary>
    public class RecorderSingleInstanceDialogDisplayer : ISingleInstanceDialogDisplayer
    {
        private readonly IRecorderDialogDisplayer _recorderDialogDisplayer;

        public RecorderSingleInstanceDialogDisplayer(IRecorderDialogDisplayer recorderDialogDisplayer)
        {
            _recorderDialogDisplayer = recorderDialogDisplayer
                ?? throw new ArgumentNullException(nameof(recorderDialogDisplayer));
        }

        public void ShowUnableToCommunicateWithFirstInstanceMessage()
        {
            // The recorder name is passed as format argument {0} of the resource text.
            _recorderDialogDisplayer.ShowMessage(
                string.Format(
                    Resources.IDS_Unable_Communicate_FirstInstance,
                    RecorderDefines.RecorderName),
                MessageBoxImage.Error);
        }
    }
}
