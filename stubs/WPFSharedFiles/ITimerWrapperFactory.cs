// Replacement for the shared WPF helper library: a startable, stoppable timer.
using System;
using System.Windows.Threading;

namespace WPFSharedFiles
{
    /// <summary>
    /// Creates timers that tick on the dispatcher.
    /// </summary>
    public interface ITimerWrapperFactory
    {
        /// <summary>
        /// A stopped timer with the given priority and interval.
        /// </summary>
        ITimerWrapper Create(DispatcherPriority priority, TimeSpan interval);
    }
}
