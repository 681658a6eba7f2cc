// Replacement for the shared WPF helper library: a startable, stoppable timer.
using System;

namespace WPFSharedFiles
{
    /// <summary>
    /// A repeating timer that raises Tick at its interval while started.
    /// </summary>
    public interface ITimerWrapper
    {
        /// <summary>
        /// Raised at every interval while the timer runs.
        /// </summary>
        event EventHandler Tick;

        void StartTimer();

        void StopTimer();
    }
}
