// Replacement for the shared WPF helper library: starting processes.
using System.Diagnostics;

namespace WPFSharedFiles
{
    /// <summary>
    /// Starts processes.
    /// </summary>
    public interface IProcessWrapper
    {
        /// <summary>
        /// Starts the process described by startInfo.
        /// </summary>
        void Start(ProcessStartInfo startInfo);
    }
}
