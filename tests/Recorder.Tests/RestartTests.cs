/*
 * Checks what restarting or closing does to a running recording. Recording() gives a started rig
 * whose pauses and resumes succeed. AssertDeleted states what a deletion must leave behind: the
 * gate stopped once, the temp folder deleted recursively, the recovery location emptied, no file
 * moved and the state Stopped.
 */
using CamtasiaRecorder;
using CamtasiaRecorder.Dialogs;
using CamtasiaRecorder.Events;
using CamtasiaRecorder.Properties;
using NSubstitute;
using Xunit;

namespace Recorder.Tests
{
    /// <summary>
    /// Restarting or closing during a recording pauses it and asks whether to delete it.
    /// </summary>
    public class RestartTests
    {
        private static RecorderRig Recording()
        {
            var rig = new RecorderRig();
            rig.Gate.PauseRecording().Returns(true);
            rig.Gate.ResumeRecording().Returns(true);
            rig.Toggle();
            return rig;
        }

        private static void AssertDeleted(RecorderRig rig)
        {
            rig.Gate.Received(1).StopRecording();
            rig.Directory.Received(1).Delete(rig.TempFolder, true);
            // The location is emptied to an empty string, not removed.
            Assert.Equal("", rig.RecoveryLocation);
            // No Move call means nothing from the deleted recording was saved to the output
            // folder.
            rig.File.DidNotReceiveWithAnyArgs().Move(default, default);
            Assert.Equal(RecordingState.Stopped, rig.Vm.RecordingState);
        }

        [Theory]
        [InlineData(DeleteConfirmChoice.Delete)]
        [InlineData(DeleteConfirmChoice.DoNotDelete)]
        public void RestartPausesWhileAskingThenDeletesOrResumes(DeleteConfirmChoice choice)
        {
            var rig = Recording();
            // The answer is given from inside the question, so this checks that the recording is
            // already paused while the user is asked.
            rig.Windows.ConfirmDeleteOnRestartRecording().Returns(_ =>
            {
                Assert.Equal(RecordingState.Paused, rig.Vm.RecordingState);
                return choice;
            });
            Assert.True(rig.Vm.RestartRecordingCommand.CanExecute(null));

            rig.Vm.RestartRecordingCommand.Execute(null);

            if (choice == DeleteConfirmChoice.Delete)
            {
                AssertDeleted(rig);
                // Once stopped, restart can't execute again.
                Assert.False(rig.Vm.RestartRecordingCommand.CanExecute(null));
            }
            else
            {
                rig.Gate.Received(1).ResumeRecording();
                Assert.Equal(RecordingState.Recording, rig.Vm.RecordingState);
            }
        }

        [Fact]
        public void RestartKeptWhilePausedStaysPaused()
        {
            var rig = Recording();
            // Already paused before the restart is asked for.
            rig.Toggle();
            rig.Windows.ConfirmDeleteOnRestartRecording().Returns(DeleteConfirmChoice.DoNotDelete);

            rig.Vm.RestartRecordingCommand.Execute(null);

            // The one pause counted is the Toggle's, so the restart doesn't pause again and, when
            // the recording is kept, doesn't resume.
            rig.Gate.Received(1).PauseRecording();
            rig.Gate.DidNotReceive().ResumeRecording();
            Assert.Equal(RecordingState.Paused, rig.Vm.RecordingState);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ClosingWhileRecordingDeletesAndClosesOnlyWhenTheUserAgrees(bool agrees)
        {
            var rig = Recording();
            var closed = 0;
            rig.Events.GetEvent<CloseRecorderEvent>().Subscribe(() => closed++);
            rig.Windows.ShowMessageWithChoice(Resources.IDS_DeleteRecordingAndQuit, Resources.IDS_Button_Yes,
                Resources.IDS_Button_No).Returns(agrees);

            // The return value lets the window close only when the user agrees, and only then is
            // CloseRecorderEvent published.
            Assert.Equal(agrees, rig.Vm.HandleRecordingWindowClosing());

            Assert.Equal(agrees ? 1 : 0, closed);
            if (agrees)
            {
                AssertDeleted(rig);
            }
            else
            {
                Assert.Equal(RecordingState.Recording, rig.Vm.RecordingState);
            }
        }

        [Fact]
        public void ClosingWhileStoppedNeedsNoAnswer()
        {
            var rig = new RecorderRig();
            var closed = 0;
            rig.Events.GetEvent<CloseRecorderEvent>().Subscribe(() => closed++);

            // Closing while stopped is allowed with no question. CloseRecorderEvent isn't
            // published on this path either.
            Assert.True(rig.Vm.HandleRecordingWindowClosing());

            rig.Windows.DidNotReceiveWithAnyArgs().ShowMessageWithChoice(default, default, default);
            Assert.Equal(0, closed);
        }
    }
}
