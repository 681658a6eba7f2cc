// Replacement for the shared WPF helper library: a startable, stoppable timer.
using System;
using System.Windows.Threading;

namespace WPFSharedFiles
{
    /// <summary>
    /// An ITimerWrapper over a DispatcherTimer.
    /// </summary>
    public class TimerWrapper : ITimerWrapper
    {
        private readonly DispatcherTimer _timer;

        public TimerWrapper(DispatcherPriority priority, TimeSpan interval)
        {
            _timer = new DispatcherTimer(priority) { Interval = interval };
            _timer.Tick += (sender, e) => Tick?.Invoke(this, e);
        }

        public event EventHandler Tick;

        public void StartTimer()
        {
            _timer.Start();
        }

        public void StopTimer()
        {
            _timer.Stop();
        }
    }
}
