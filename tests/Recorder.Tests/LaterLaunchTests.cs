/*
 * A later launch with no arguments publishes ShowRecorderFromCommandLineEvent once. The window
 * logic restores the window only when it is minimized and no recording is under way.
 */
using System.Windows;
using CamtasiaRecorder;
using CamtasiaRecorder.CommandLine;
using CamtasiaRecorder.Events;
using Prism.Events;
using Xunit;

namespace Recorder.Tests
{
    /// <summary>
    /// A later launch brings the recorder back only when it is minimized and idle.
    /// </summary>
    public class LaterLaunchTests
    {
        [Fact]
        public void ALaterLaunchAsksToShowTheRecorder()
        {
            var events = new EventAggregator();
            var asked = 0;
            events.GetEvent<ShowRecorderFromCommandLineEvent>().Subscribe(() => asked++);

            new RecorderCommandLineHandler(events).HandleArgs(new string[0]);

            Assert.Equal(1, asked);
        }

        /// <summary>
        /// The rows cover a minimized idle window (restored), a minimized window while recording,
        /// and a maximized window.
        /// </summary>
        [Theory]
        [InlineData(WindowState.Minimized, false, true)]
        [InlineData(WindowState.Minimized, true, false)]
        [InlineData(WindowState.Maximized, false, false)]
        public void RestoresOnlyAMinimizedIdleWindow(WindowState state, bool inRecording, bool expected)
        {
            Assert.Equal(expected, new RecorderWindowLogic().ShouldRestoreWindow(state, inRecording));
        }
    }
}
