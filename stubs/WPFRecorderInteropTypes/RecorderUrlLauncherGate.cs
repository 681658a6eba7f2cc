// Stand-in for the maker's help pages: they are on a web site that isn't here, so requests are logged.
using System.Diagnostics;

namespace WPFRecorderInteropTypes
{
    /// <summary>
    /// Logs each help page request, since the help pages are not available.
    /// </summary>
    public class RecorderUrlLauncherGate : IRecorderUrlLauncherGate
    {
        /// <summary>
        /// Logs the request for the screen frame rate page.
        /// </summary>
        public void LaunchScreenFrameRateLearnMore()
        {
            Trace.TraceInformation("Help page requested: screen frame rate (help pages are not available).");
        }
    }
}
