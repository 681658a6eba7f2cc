// Replacement for the shared WPF helper library: a startable, stoppable timer.
using System;
using System.Windows.Threading;

namespace WPFSharedFiles
{
    /// <summary>
    /// Creates dispatcher timers on the calling thread's dispatcher.
    /// </summary>
    public class TimerWrapperFactory : ITimerWrapperFactory
    {
        public ITimerWrapper Create(DispatcherPriority priority, TimeSpan interval)
        {
            return new TimerWrapper(priority, interval);
        }
    }
}
