/*
 * One tab of the options dialog: a bindable title and the option view models listed under it.
 */
using Prism.Mvvm;
using System.Collections.ObjectModel;

namespace CamtasiaRecorder.ViewModels
{
    public class OptionsDialogTabViewModel : BindableBase
    {
        public ObservableCollection<RecorderOptionViewModel> SubOptions { get; } = new ObservableCollection<RecorderOptionViewModel>();

        private string _title;
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }
    }
}
