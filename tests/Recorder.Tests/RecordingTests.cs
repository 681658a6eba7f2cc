/*
 * Drives a RecorderRig through Toggle and Stop and checks the calls on the faked gate and windows,
 * together with the view model's recording state. The countdown tests build their own
 * CountDownWindowViewModel on the rig's Events and Options. Its fake timers only tick when a test
 * raises Tick, so each step of the count is under the test's control. The duration test uses
 * DurationDisplayViewModel alone, with its own fake gate and timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using CamtasiaRecorder;
using CamtasiaRecorder.Events;
using CamtasiaRecorder.Options;
using CamtasiaRecorder.Properties;
using CamtasiaRecorder.RecordingUI;
using NSubstitute;
using WPFRecorderInteropTypes;
using WPFRecorderInteropTypes.DataTypes;
using WPFSharedFiles;
using Xunit;

namespace Recorder.Tests
{
    /// <summary>
    /// The record, pause and resume toggle, the countdown and the duration display.
    /// </summary>
    public class RecordingTests
    {
        [Fact]
        public void StartSetsUpTheRecordingBeforeTheGateStarts()
        {
            var rig = new RecorderRig();
            // The order check below expects 60, not this 50, as the gate's maximum frame rate.
            rig.Set(OptionIds.ScreenMaxFrameRate, 50);

            rig.Toggle();

            // The whole recording setup must reach the gate before StartRecording: encoder, output
            // folder, trec name and rectangle. The window goes minimized, then the region
            // indicator appears, then the window goes back to normal. Without a countdown
            // StartRecording gets false, and the duration timer starts last.
            Received.InOrder(() =>
            {
                rig.Gate.SetScreenMaxFrameRate(60);
                rig.Gate.SetScreenEncoder(ScreenEncoderMode.fastest);
                rig.Gate.SetOutputPath(rig.TempFolder);
                rig.Gate.SetTRECFileName(rig.TempFile);
                rig.Gate.SetRecordingRect(rig.CaptureRect);
                rig.Windows.ShowRecordingWindow(WindowState.Minimized);
                rig.Windows.CreateAndShowRecordingRegionIndicator(rig.CaptureRect);
                rig.Windows.ShowRecordingWindow(WindowState.Normal);
                rig.Gate.StartRecording(false);
                rig.DurationTimer.StartTimer();
            });
            // Starting a recording stores the temp folder as the crash recovery location.
            Assert.Equal(rig.TempFolder, rig.RecoveryLocation);
            Assert.Equal(RecordingState.Recording, rig.Vm.RecordingState);
            // The selection frame is hidden while recording.
            Assert.False(rig.Vm.ScreenVM.SelectionWindowIsVisible);
            rig.Windows.DidNotReceive().CreateAndShowCountDown();
        }

        [Fact]
        public void CountdownWaitsThenItsCompletionResumesTheRecording()
        {
            var rig = new RecorderRig();
            rig.Set(OptionIds.ShowCountDown, true);
            rig.Gate.ResumeRecording().Returns(true);
            // Half a second maps to the delay timer and one second to the number timer; any other
            // interval gets a fresh substitute.
            var delayTimer = Substitute.For<ITimerWrapper>();
            var numberTimer = Substitute.For<ITimerWrapper>();
            var timers = Substitute.For<ITimerWrapperFactory>();
            timers.Create(Arg.Any<DispatcherPriority>(), TimeSpan.FromSeconds(0.5)).Returns(delayTimer);
            timers.Create(Arg.Any<DispatcherPriority>(), TimeSpan.FromSeconds(1)).Returns(numberTimer);
            var countDown = new CountDownWindowViewModel(timers, rig.Events, rig.Options);
            var completed = 0;
            rig.Events.GetEvent<CountDownCompletedEvent>().Subscribe(() => completed++);

            rig.Toggle();
            // With the countdown on, StartRecording gets true and the state waits for the count
            // instead of becoming Recording.
            rig.Gate.Received().StartRecording(true);
            rig.Windows.Received().CreateAndShowCountDown();
            Assert.Equal(RecordingState.WaitForCountDown, rig.Vm.RecordingState);

            countDown.StartCountDownCommand.Execute(null);
            delayTimer.Received().StartTimer();
            // The delay's tick stops the delay timer and hands over to the number timer, which
            // makes the count visible.
            delayTimer.Tick += Raise.Event();
            delayTimer.Received().StopTimer();
            numberTimer.Received().StartTimer();
            Assert.True(countDown.IsCountVisible);
            numberTimer.Tick += Raise.Event();
            numberTimer.Tick += Raise.Event();
            // Two ticks leave the count at 1, and the completion event has not been published yet.
            Assert.Equal(1, countDown.Count);
            Assert.Equal(0, completed);
            numberTimer.Tick += Raise.Event();
            numberTimer.Tick += Raise.Event();

            // After four ticks the count is 0 and completion was published once. The view model
            // reacts by closing the countdown window and resuming the gate once.
            Assert.Equal((1, 0), (completed, countDown.Count));
            numberTimer.Received().StopTimer();
            rig.Windows.Received(1).CloseCountDownWindow();
            rig.Gate.Received(1).ResumeRecording();
            Assert.Equal(RecordingState.Recording, rig.Vm.RecordingState);
        }

        [Fact]
        public void StoppingDuringTheCountdownEndsTheCountSoItResumesNothing()
        {
            var rig = new RecorderRig();
            rig.Set(OptionIds.ShowCountDown, true);
            var running = new List<ITimerWrapper>();
            var timers = Substitute.For<ITimerWrapperFactory>();
            // Every timer the factory makes adds itself to running when started and removes itself
            // when stopped. The loop below then ticks only timers that are still going.
            timers.Create(default, default).ReturnsForAnyArgs(_ =>
            {
                var timer = Substitute.For<ITimerWrapper>();
                timer.When(t => t.StartTimer()).Do(_ => running.Add(timer));
                timer.When(t => t.StopTimer()).Do(_ => running.Remove(timer));
                return timer;
            });
            var countDown = new CountDownWindowViewModel(timers, rig.Events, rig.Options);
            rig.Toggle();
            countDown.StartCountDownCommand.Execute(null);

            rig.Stop();
            for (var second = 0; second < 5; second++)
            {
                // ToList copies the list first, because a tick can stop a timer and so remove it
                // from running during the loop.
                running.ToList().ForEach(timer => timer.Tick += Raise.Event());
            }

            rig.Gate.DidNotReceive().ResumeRecording();
            // Neither a resume nor the pause error message may follow the stop, which shows the
            // count no longer runs.
            rig.Dialogs.DidNotReceive().ShowMessage(Resources.IDS_Error_Cannot_Pause_Recording, MessageBoxImage.Hand);
        }

        /// <summary>
        /// The rows show the cursor is put back only when both the option and screen recording are
        /// on.
        /// </summary>
        [Theory]
        [InlineData(true, true, true)]
        [InlineData(false, true, false)]
        [InlineData(true, false, false)]
        public void PauseThenResumePutsTheCursorBackOnlyWhenAskedAndTheScreenIsRecorded(
            bool restoreCursor, bool recordScreen, bool restored)
        {
            var rig = new RecorderRig();
            rig.Set(OptionIds.ShouldRestoreCursor, restoreCursor);
            rig.Gate.PauseRecording().Returns(true);
            rig.Gate.ResumeRecording().Returns(true);
            // The position read at the pause, (5, 6), is the one expected back at the resume.
            rig.Mouse.GetMousePosition().Returns(new Point(5, 6));
            rig.Toggle();
            // Screen recording is switched after the start but before the pause.
            rig.Vm.ScreenVM.RecordScreen = recordScreen;

            rig.Toggle();
            Assert.Equal(RecordingState.Paused, rig.Vm.RecordingState);
            Assert.Equal(Resources.IDS_Resume, rig.Vm.PauseButtonText);
            rig.Toggle();

            Assert.Equal(RecordingState.Recording, rig.Vm.RecordingState);
            rig.Mouse.Received(restored ? 1 : 0).SetMousePosition(new Point(5, 6));
        }

        [Theory]
        [InlineData(false, 2)]
        [InlineData(true, 0)]
        public void ARefusedPauseOrResumeIsToldUnlessTheGateReportedAnError(bool gateHasError, int messages)
        {
            var rig = new RecorderRig();
            rig.Gate.HasSDKError().Returns(gateHasError);
            rig.Gate.PauseRecording().Returns(false, true);
            rig.Gate.ResumeRecording().Returns(false);
            rig.Toggle();

            // Trace with no gate error. The first pause is refused, so the state stays Recording
            // and message 1 is shown. The next pause succeeds and the state becomes Paused. The
            // resume is refused, so the state stays Paused and message 2 is shown. With a gate
            // error neither message appears.
            rig.Toggle();
            Assert.Equal(RecordingState.Recording, rig.Vm.RecordingState);
            rig.Toggle();
            rig.Toggle();

            Assert.Equal(RecordingState.Paused, rig.Vm.RecordingState);
            rig.Dialogs.Received(messages).ShowMessage(Resources.IDS_Error_Cannot_Pause_Recording, MessageBoxImage.Hand);
        }

        /// <summary>
        /// 75999 ms holds 75 whole seconds, which is 1 minute 15, shown as "0:01:15". The fraction
        /// is dropped, not rounded up.
        /// </summary>
        [Fact]
        public void DurationShowsWholeRecordedSecondsAndResetsOnStop()
        {
            var gate = Substitute.For<IRecorderGate>();
            var timer = Substitute.For<ITimerWrapper>();
            var timers = Substitute.For<ITimerWrapperFactory>();
            // Only a half-second timer at DataBind priority gets this fake, which also checks the
            // priority and interval the display asks for.
            timers.Create(DispatcherPriority.DataBind, TimeSpan.FromSeconds(0.5)).Returns(timer);
            var duration = new DurationDisplayViewModel(gate, timers);
            gate.DurationMS().Returns(75999);

            duration.StartTimer();
            timer.Received().StartTimer();
            timer.Tick += Raise.Event();
            Assert.Equal("0:01:15", duration.DurationDisplay);

            duration.StopTimer();
            timer.Received().StopTimer();
            // Stopping also resets the duration to zero.
            Assert.Equal(TimeSpan.Zero, duration.Duration);
        }
    }
}
