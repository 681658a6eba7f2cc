// Replacement for the shared WPF helper library: starting processes.
using System.Diagnostics;

namespace WPFSharedFiles
{
    /// <summary>
    /// Starts processes through Process.Start, without keeping the process object.
    /// </summary>
    public class ProcessWrapper : IProcessWrapper
    {
        public void Start(ProcessStartInfo startInfo)
        {
            Process.Start(startInfo)?.Dispose();
        }
    }
}
