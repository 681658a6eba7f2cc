// Replacement for the shared WPF helper library: keeping one running instance of an application.
using System.Diagnostics;
using System.Globalization;

namespace WPFSharedFiles.SingleInstance
{
    /// <summary>
    /// The pipe the running instance listens on: the mutex name (backslashes replaced) plus the
    /// session id, since the mutex is per session and pipe names are machine-wide.
    /// </summary>
    internal static class SingleInstancePipeName
    {
        public static string Get(IMutexNameProvider mutexNameProvider)
        {
            using (var process = Process.GetCurrentProcess())
            {
                return mutexNameProvider.GetMutexName().Replace('\\', '_') + "."
                    + process.SessionId.ToString(CultureInfo.InvariantCulture);
            }
        }
    }
}
