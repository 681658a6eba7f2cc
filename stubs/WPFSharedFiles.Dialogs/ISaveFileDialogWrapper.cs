// Replacement for the shared WPF helper library: a save-file dialog.
using System.Windows;

namespace WPFSharedFiles.Dialogs
{
    /// <summary>
    /// A save-file dialog: create it, set it up, then show it.
    /// </summary>
    public interface ISaveFileDialogWrapper
    {
        /// <summary>
        /// Starts a new dialog; the properties below apply to it.
        /// </summary>
        void CreateFileDialog();

        string Title { get; set; }

        string Filter { get; set; }

        string FileName { get; set; }

        /// <summary>
        /// Shows the dialog over owner; true when the user chose a file.
        /// </summary>
        bool ShowDialog(Window owner);
    }
}
