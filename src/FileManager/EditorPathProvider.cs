/*
 * Finds the editor executable path in the registry and falls back to a default path under Program
 * Files. The first path read without error is cached in the instance and returned on later calls
 * without touching the registry.
 */
using System;
using System.IO;
using EditionConstantsCS;
using WPFSharedFiles;
using WPFSharedFiles.Logging;

namespace CamtasiaRecorder.FileManager
{
    public class EditorPathProvider : IEditorPathProvider
    {
        /// <summary>
        /// Stays null until a registry read completes; once it is non-empty, EditorExePath returns
        /// it straight away.
        /// </summary>
        private string _editorExePath;
        private readonly IErrorLogger _errorLogger;

        /// <summary>
        /// Builds Program Files\ObsaDex\Camtasia 2021\CamtasiaStudio.exe.
        /// </summary>
        public static string DefaultEditorExePath()
        {
            return Path.Combine(ProgramInfo.GetProgramFilesPath(),
                "ObsaDex",
                "Camtasia" +
                NeverTranslateNS.NeverTranslateClass.NeverTranslate(" 20") +
                "21",
                RecorderDefines.EditorExeName);
        }

        public EditorPathProvider(IErrorLogger errorLogger)
        {
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
        }

        public string EditorExePath(IRegistryKey registryKey)
        {
            if (!string.IsNullOrEmpty(_editorExePath))
            {
                // we cache the valid editor path so it is not read every time.
                return _editorExePath;
            }

            var keyPath = RegistryKeyPathProvider.CamtasiaRegistryKeyPath;
            var defaultEditorExe = DefaultEditorExePath();
            IRegistryKey hKey = null;

            try
            {
                // The key is opened read-only.
                hKey = registryKey.OpenSubKey(keyPath, false);
                // A missing key (hKey null) yields the default install path, which is cached and
                // returned to the caller.
                var editorExe = Convert.ToString(hKey?.GetValue("InstallExe", defaultEditorExe) ?? defaultEditorExe);
                _editorExePath = editorExe;
                return editorExe;
            }
            catch (SystemException e)
            {
                _errorLogger.LogException(e);
            }
            finally
            {
                hKey?.Close();
            }
            // After a registry error the default is returned but not cached, so the next call
            // tries the registry again.
            return defaultEditorExe;
        }
    }
}
