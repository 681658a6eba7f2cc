/*
 * Builds the tab view models for the options dialog from the options and a camera name.
 */
using System.Collections.Generic;
using CamtasiaRecorder.ViewModels;

namespace CamtasiaRecorder.Options
{
    public interface IOptionsViewModelFactory
    {
        IEnumerable<OptionsDialogTabViewModel> CreateTabViewModels(RecorderOptions options, 
            string cameraName);
    }
}
