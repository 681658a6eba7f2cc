// Replacement for the shared feature switch library: the application-side switch manager.
namespace FeatureSwitching
{
    /// <summary>
    /// Answers whether a named feature is on, with in-process overrides.
    /// </summary>
    public interface ICamtasiaFeatureManager
    {
        /// <summary>
        /// Whether the feature is on; an override wins over the stored state.
        /// </summary>
        bool IsFeatureEnabled(string featureName);

        /// <summary>
        /// Makes the feature known with its default state.
        /// </summary>
        void RegisterFeature(string featureName, bool enabled);

        /// <summary>
        /// Forces the feature's state for this process.
        /// </summary>
        void OverrideEnabledState(string featureName, bool enabled);

        /// <summary>
        /// Removes the feature's override.
        /// </summary>
        void ClearOverride(string featureName);

        /// <summary>
        /// Whether the feature has an override.
        /// </summary>
        bool IsEnabledStateOverridden(string featureName);
    }
}
