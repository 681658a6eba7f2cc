/*
 * Base for every options page, giving each a Title that raises change notification through Prism's
 * BindableBase.
 */
using Prism.Mvvm;

namespace CamtasiaRecorder.ViewModels
{
    public abstract class RecorderOptionViewModel : BindableBase
    {
        private string _title;
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

    }
}
