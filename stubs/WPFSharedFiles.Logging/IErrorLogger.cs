// Replacement for the shared WPF helper library: error logging.
using System;

namespace WPFSharedFiles.Logging
{
    /// <summary>
    /// Records exceptions that were handled but are worth keeping.
    /// </summary>
    public interface IErrorLogger
    {
        void LogException(Exception exception);
    }
}
