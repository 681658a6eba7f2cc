/*
 * Gets a recording file name from the user through a save dialog, and also builds the date-based
 * default name that the automatic rule uses too. The dialog is prefilled with that default name.
 * An unsupported extension shows an error and reopens the dialog, and cancelling returns an empty
 * string.
 */
using System;
using System.Text.RegularExpressions;
using NeverTranslateNS;
using WPFSharedFiles;
using WPFSharedFiles.Dialogs;
using System.Globalization;
using System.IO;

namespace CamtasiaRecorder.FileManager
{
    public class UserChosenFileNameRule : IRecordingFileNameRule
    {
        private readonly ISaveFileDialogWrapper _saveFileDialogWrapper;
        private readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;
        private readonly Dialogs.IRecorderDialogDisplayer _recorderDialogDisplayer;

        public UserChosenFileNameRule(ISaveFileDialogWrapper saveFileDialogWrapper, IApplicationMainWindowWrapper applicationMainWindowWrapper, Dialogs.IRecorderDialogDisplayer recorderDialogDisplayer)
        {
            _saveFileDialogWrapper = saveFileDialogWrapper ?? throw new ArgumentNullException(nameof(saveFileDialogWrapper));
            _applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException(nameof(applicationMainWindowWrapper));
            _recorderDialogDisplayer = recorderDialogDisplayer ?? throw new ArgumentNullException(nameof(recorderDialogDisplayer));
        }

        /// <summary>
        /// Recreates the dialog on every call, so each retry starts again from the default name
        /// rather than the rejected one.
        /// </summary>
        public string CreateFileName()
        {
            _saveFileDialogWrapper.CreateFileDialog();
            _saveFileDialogWrapper.Title = Properties.Resources.IDS_Recorder_Recording_Finished_Save_Dialog_Header;
            _saveFileDialogWrapper.Filter = Properties.Resources.IDS_TrecFileFilter;
            _saveFileDialogWrapper.FileName = TrecNameGenerator.Generate(DateTime.Now, CultureInfo.CurrentCulture);

            if (_saveFileDialogWrapper.ShowDialog(_applicationMainWindowWrapper.Window))
            {
                var extension = Path.GetExtension(_saveFileDialogWrapper.FileName);
                // The comparison is exact, so an extension that differs only in letter case is
                // rejected too.
                if (extension != RecorderDefines.RecordingExtension)
                {
                    _recorderDialogDisplayer.ShowMessage(string.Format(Properties.Resources.IDS_Recorder_Recorder_Save_Prompt_Invalid_Extension, extension), System.Windows.MessageBoxImage.Hand);
                    // Recurses until the user picks a valid extension or cancels, adding one stack
                    // frame for each rejection.
                    return CreateFileName();
                }

                return _saveFileDialogWrapper.FileName;
            }

            return string.Empty;
        }
    }

    public static class TrecNameGenerator
    {
        /// <summary>
        /// Formats the date with the culture's short date pattern and replaces every character
        /// other than letters, digits, space and hyphen with a hyphen. The result is wrapped as
        /// "Rec &lt;date&gt;&lt;extension&gt;", so a date separated by slashes or dots ends up
        /// separated by hyphens.
        /// </summary>
        public static string Generate(DateTime date, CultureInfo cultureInfo)
        {
            string trecName = date.ToString(NeverTranslateClass.NeverTranslate("d"), cultureInfo);

            Regex rgx = new Regex(NeverTranslateClass.NeverTranslate("[^a-zA-Z0-9 -]"));
            trecName = rgx.Replace(trecName, NeverTranslateClass.NeverTranslate("-"));
            return NeverTranslateClass.NeverTranslate("Rec ") + trecName + RecorderDefines.RecordingExtension;
        }
    }
}
