// Replacement for the shared WPF helper library: error logging.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace WPFSharedFiles.Logging
{
    /// <summary>
    /// Writes exceptions to the trace listeners and appends them to a log file under the user's
    /// local application data (the temp folder when there is none).
    /// </summary>
    public class ErrorLogger : IErrorLogger
    {
        public void LogException(Exception exception)
        {
            var entry = DateTime.Now.ToString("o", CultureInfo.InvariantCulture) + " " + exception + Environment.NewLine;
            Trace.WriteLine(entry);

            var root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            var folder = Path.Combine(string.IsNullOrEmpty(root) ? Path.GetTempPath() : root, "ObsaDex", "Recorder");
            try
            {
                Directory.CreateDirectory(folder);
                File.AppendAllText(Path.Combine(folder, "errors.log"), entry);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                // The trace above still has the entry.
            }
        }
    }
}
