using System.Windows;
using CamtasiaRecorder;
using Xunit;

namespace Recorder.Tests
{
    /// <summary>
    /// A later launch brings the recorder back only when it is minimized and idle.
    /// </summary>
    public class LaterLaunchTests
    {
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
