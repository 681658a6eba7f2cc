// Stand-in for the maker's help pages: opens help pages for the recorder.
namespace WPFRecorderInteropTypes
{
    /// <summary>
    /// Opens the recorder's help pages.
    /// </summary>
    public interface IRecorderUrlLauncherGate
    {
        /// <summary>
        /// Opens the page about the screen frame rate.
        /// </summary>
        void LaunchScreenFrameRateLearnMore();
    }
}
