// Replacement for the shared feature switch library: the process-wide switch manager.
namespace FeatureSwitching
{
    /// <summary>
    /// Holds the manager that the whole process asks about feature switches.
    /// </summary>
    public static class FeatureSwitch
    {
        /// <summary>
        /// The process-wide manager; the application sets it at startup.
        /// </summary>
        public static ICamtasiaFeatureManager CamtasiaFeatureManager { get; set; }
    }
}
