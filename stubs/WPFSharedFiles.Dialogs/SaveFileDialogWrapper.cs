// Replacement for the shared WPF helper library: a save-file dialog.
using System.Windows;
using Microsoft.Win32;

namespace WPFSharedFiles.Dialogs
{
    /// <summary>
    /// An ISaveFileDialogWrapper over WPF's SaveFileDialog.
    /// </summary>
    public class SaveFileDialogWrapper : ISaveFileDialogWrapper
    {
        private SaveFileDialog _dialog;

        public void CreateFileDialog()
        {
            _dialog = new SaveFileDialog();
        }

        public string Title
        {
            get => _dialog.Title;
            set => _dialog.Title = value;
        }

        public string Filter
        {
            get => _dialog.Filter;
            set => _dialog.Filter = value;
        }

        public string FileName
        {
            get => _dialog.FileName;
            set => _dialog.FileName = value;
        }

        public bool ShowDialog(Window owner)
        {
            return (owner == null ? _dialog.ShowDialog() : _dialog.ShowDialog(owner)) == true;
        }
    }
}
