/*
 * Shows a count of 3 after a short pause. StartCountDown arms a 0.5 s delay timer, and its single
 * tick shows the count and hands off to a 1 s timer that lowers the count by one per tick. When
 * the count reaches 0, that timer stops and CountDownCompletedEvent is published, about 3.5 s
 * after the start.
 */
using CamtasiaRecorder.Events;
using CamtasiaRecorder.Options;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Windows.Input;
using System.Windows.Threading;
using WPFCommonViewModel.Command;
using WPFSharedFiles;
using WPFSharedFiles.Shortcuts;

namespace CamtasiaRecorder.RecordingUI
{
    public class CountDownWindowViewModel : BindableBase
    {
        private readonly ITimerWrapper _delayBeforeCountdownTimer;
        private readonly ITimerWrapper _countdownNumberTimer;
        private readonly IEventAggregator _eventAggregator;
        private readonly RecorderOptions _recorderOptions;

        /// <summary>
        /// Read from the options on every access, so a changed stop shortcut appears on the next
        /// read.
        /// </summary>
        public ShortcutCombination StopShortcut => _recorderOptions.Get<ShortcutCombination>(OptionIds.StopShortcut).Value;

        private bool _isCountVisible;
        /// <summary>
        /// Displayed value; it starts at 3 and reaches 0 after three ticks of the 1 s timer.
        /// </summary>
        private int _count = 3;

        public CountDownWindowViewModel(ITimerWrapperFactory timerWrapperFactory,
            IEventAggregator eventAggregator, RecorderOptions recorderOptions)
        {
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _recorderOptions = recorderOptions ?? throw new ArgumentNullException(nameof(recorderOptions));
            if (timerWrapperFactory == null)
            {
                throw new ArgumentNullException(nameof(timerWrapperFactory));
            }
            // The delay timer is meant to fire once, which its tick handler enforces by stopping
            // and unhooking it.
            _delayBeforeCountdownTimer = timerWrapperFactory.Create(
                DispatcherPriority.DataBind, TimeSpan.FromSeconds(0.5));
            _countdownNumberTimer = timerWrapperFactory.Create(
                DispatcherPriority.DataBind, TimeSpan.FromSeconds(1));
            _eventAggregator.GetEvent<StopRecordingEvent>().Subscribe(OnStopRecording);
        }

        /// <summary>
        /// A recording stopped or deleted during the count ends the count, so it never completes.
        /// </summary>
        private void OnStopRecording()
        {
            // Unsubscribing first means a second stop event does not reach this instance again.
            _eventAggregator.GetEvent<StopRecordingEvent>().Unsubscribe(OnStopRecording);
            _delayBeforeCountdownTimer.StopTimer();
            _countdownNumberTimer.StopTimer();
        }
        /// <summary>
        /// The first delay tick stops and unhooks the delay timer so it cannot fire again. It then
        /// hooks and starts the number timer and makes the count visible at its starting value of
        /// 3.
        /// </summary>
        private void TimerBeforeNumber_Tick(object sender, EventArgs e)
        {
            _delayBeforeCountdownTimer.StopTimer();
            _delayBeforeCountdownTimer.Tick -= TimerBeforeNumber_Tick;
            _countdownNumberTimer.Tick += TimerForNumber_Tick;
            _countdownNumberTimer.StartTimer();
            IsCountVisible = true;
        }
        private void TimerForNumber_Tick(object sender, EventArgs e)
        {
            // Goes through the setter so PropertyChanged updates the display: 3 → 2 → 1 → 0 over
            // three ticks. At 0 the timer is stopped and unhooked before the completion is
            // published.
            Count--;
            if (Count == 0)
            {
                _countdownNumberTimer.StopTimer();
                _countdownNumberTimer.Tick -= TimerForNumber_Tick;
                _eventAggregator.GetEvent<CountDownCompletedEvent>().Publish();
            }
        }

        public bool IsCountVisible
        {
            get => _isCountVisible;
            set => SetProperty(ref _isCountVisible, value);
        }

        public int Count
        {
            get => _count;
            set => SetProperty(ref _count, value);
        }

        /// <summary>
        /// Created once on first access and reused, so every caller gets the same command.
        /// </summary>
        public ICommand StartCountDownCommand =>
            _startCountDownCommand ?? (_startCountDownCommand = new RelayCommand(StartCountDown));
        private ICommand _startCountDownCommand;

        /// <summary>
        /// Only hooks and starts the delay timer; the visible count and the number timer follow
        /// from its tick.
        /// </summary>
        private void StartCountDown()
        {
            _delayBeforeCountdownTimer.Tick += TimerBeforeNumber_Tick;
            _delayBeforeCountdownTimer.StartTimer();
        }
    }
}
