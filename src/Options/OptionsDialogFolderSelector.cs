/*
 * Opens the recorder's native folder picker owned by the open Prism dialog window and returns
 * whatever path the recorder gate reports.
 */
using Prism.Services.Dialogs;
using System;
using System.Windows.Interop;
using WPFRecorderInteropTypes;
using WPFSharedFiles;

namespace CamtasiaRecorder.Options
{
    public class OptionsDialogFolderSelector : IOptionsDialogFolderSelector
    {
        private readonly IRecorderGate _recorderGate;
        private readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;

        public OptionsDialogFolderSelector(IRecorderGate recorderGate, IApplicationMainWindowWrapper applicationMainWindowWrapper)
        {
            _recorderGate = recorderGate ?? throw new ArgumentNullException(nameof(recorderGate));
            _applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException(nameof(applicationMainWindowWrapper));
        }

        public string BrowseFolder(string rootDirectory)
        {
            var window = _applicationMainWindowWrapper.GetWindow<DialogWindow>();
            // WindowInteropHelper.Handle is IntPtr.Zero if the dialog window has no native window
            // yet. The handle becomes the picker's owner, and rootDirectory is passed through as
            // its starting folder.
            var rootHWND = new WindowInteropHelper(window).Handle;
            return _recorderGate.SelectFolder(rootHWND, rootDirectory);
        }
    }
}
