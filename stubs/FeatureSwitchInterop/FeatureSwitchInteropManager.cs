// Stand-in for the feature switch store: switches held in memory for this process.
using System;
using System.Collections.Generic;

namespace FeatureSwitchInterop
{
    /// <summary>
    /// Keeps the feature switches of one product version in memory; unknown features are off.
    /// </summary>
    public class FeatureSwitchInteropManager : IFeatureSwitchInteropManager
    {
        private readonly Dictionary<string, bool> _switches = new Dictionary<string, bool>();

        /// <summary>
        /// Creates an empty store for the given product version.
        /// </summary>
        public FeatureSwitchInteropManager(string version)
        {
            if (version == null)
            {
                throw new ArgumentNullException(nameof(version));
            }
        }

        /// <summary>
        /// Whether the feature is on; unknown features are off.
        /// </summary>
        public bool IsFeatureEnabled(string featureName)
        {
            return _switches.TryGetValue(featureName, out bool enabled) && enabled;
        }

        /// <summary>
        /// Makes the feature known with the given state, replacing an earlier registration.
        /// </summary>
        public void RegisterFeature(string featureName, bool enabled)
        {
            _switches[featureName] = enabled;
        }
    }
}
