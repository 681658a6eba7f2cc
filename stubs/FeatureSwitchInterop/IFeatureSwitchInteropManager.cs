// Stand-in for the feature switch store: the interface of the store's manager.
namespace FeatureSwitchInterop
{
    /// <summary>
    /// Reads and registers feature switches in the switch store.
    /// </summary>
    public interface IFeatureSwitchInteropManager
    {
        /// <summary>
        /// Whether the feature is on; unknown features are off.
        /// </summary>
        bool IsFeatureEnabled(string featureName);

        /// <summary>
        /// Makes the feature known with the given state.
        /// </summary>
        void RegisterFeature(string featureName, bool enabled);
    }
}
