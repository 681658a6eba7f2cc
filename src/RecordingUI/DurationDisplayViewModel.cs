/*
 * Shows the recording's elapsed time by polling the recorder gate every half second on a
 * DataBind-priority timer. It exposes the time both as a TimeSpan and as formatted text. Setting
 * Duration also notifies DurationDisplay so bindings to the text refresh. StartTimer and StopTimer
 * both reset the duration to zero.
 */
using Prism.Mvvm;
using System;
using System.Windows.Threading;
using WPFRecorderInteropTypes;
using WPFSharedFiles;

namespace CamtasiaRecorder.RecordingUI
{
    public class DurationDisplayViewModel : BindableBase
    {
        /// <summary>
        /// "g" is the general short TimeSpan format, e.g. 75 seconds renders as "0:01:15".
        /// </summary>
        private const string _stringFormat = "g";
        private readonly IRecorderGate _recorderGate;
        private readonly ITimerWrapper _timer;
        private TimeSpan _duration;

        private readonly TimeSpan _updateInterval = TimeSpan.FromSeconds(0.5);

        public DurationDisplayViewModel(IRecorderGate recorderGate, ITimerWrapperFactory timerWrapperFactory)
        {
            _recorderGate = recorderGate ?? throw new ArgumentNullException(nameof(recorderGate));

            if (timerWrapperFactory == null)
            {
                throw new ArgumentNullException(nameof(timerWrapperFactory));
            }

            _timer = timerWrapperFactory.Create(DispatcherPriority.DataBind, _updateInterval);

            _timer.Tick += TimerTick;
        }

        public TimeSpan Duration
        {
            get { return _duration; }
            set
            {
                SetProperty(ref _duration, value);
                // DurationDisplay has no backing field and is derived from Duration, so it needs
                // its own notification. This call runs even when SetProperty found the value
                // unchanged.
                RaisePropertyChanged(nameof(DurationDisplay));
            }
        }

        public string DurationDisplay
        {
            get { return Duration.ToString(_stringFormat); }
        }

        public void StartTimer()
        {
            Duration = TimeSpan.Zero;
            _timer.StartTimer();
        }

        public void StopTimer()
        {
            // Stopping first means no further ticks are scheduled after the reset to zero.
            _timer.StopTimer();
            Duration = TimeSpan.Zero;
        }

        private void TimerTick(object sender, EventArgs e)
        {
            var recordTime = _recorderGate.DurationMS();
            // The milliseconds are divided by 1000 before conversion. With an integral DurationMS
            // result this drops the fraction, e.g. 12750 becomes 12 seconds.
            Duration = TimeSpan.FromSeconds(recordTime / 1000);
        }
    }
}
