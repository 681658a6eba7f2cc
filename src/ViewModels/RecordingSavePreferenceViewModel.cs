/*
 * Binds the recording save preference to one option object, writing each changed value straight
 * back to it. The constructor assigns through the property setter. If the stored value differs
 * from the field's default, SetProperty reports a change and the same value is written back to the
 * option once.
 */
using CamtasiaRecorder.Models;
using System;

namespace CamtasiaRecorder.ViewModels
{
    public class RecordingSavePreferenceViewModel : RecorderOptionViewModel
    {
        private readonly RecorderOption<RecordingSavePreference> _model;
        private RecordingSavePreference _recordingSavePreference;

        public RecordingSavePreference RecordingSavePreference
        {
            get => _recordingSavePreference;
            set
            {
                if (SetProperty(ref _recordingSavePreference, value))
                {
                    _model.Value = value;
                }
            }
        }

        public RecordingSavePreferenceViewModel(RecorderOption<RecordingSavePreference> model)
        {
            _model = model ?? throw new ArgumentNullException(nameof(model));

            // The title comes from the resources instead of a constructor argument.
            Title = Properties.Resources.IDS_Recorder_Options_Dialog_Files_Tab_Output_File_Name_Section;
            RecordingSavePreference = model.Value;
        }
    }
}
