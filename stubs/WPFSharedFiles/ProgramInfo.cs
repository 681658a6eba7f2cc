// Replacement for the shared WPF helper library: well-known folders.
using System;

namespace WPFSharedFiles
{
    /// <summary>
    /// Paths of well-known system folders.
    /// </summary>
    public static class ProgramInfo
    {
        /// <summary>
        /// The Program Files folder.
        /// </summary>
        public static string GetProgramFilesPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
        }

        /// <summary>
        /// The user's Documents folder.
        /// </summary>
        public static string GetCamtasiaDocumentsPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }
    }
}
