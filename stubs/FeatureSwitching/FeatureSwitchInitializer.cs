// Replacement for the shared feature switch library: registers the known switches at startup.
using System;
using System.Collections.Generic;

namespace FeatureSwitching
{
    /// <summary>
    /// Registers every known feature switch with its default state.
    /// </summary>
    public static class FeatureSwitchInitializer
    {
        /// <summary>
        /// The known switches and their defaults. The recorder asks about none, so the list is empty.
        /// </summary>
        private static readonly Dictionary<string, bool> _knownSwitches = new Dictionary<string, bool>();

        /// <summary>
        /// Registers the known switches with the manager.
        /// </summary>
        public static void InitializeFeatureSwitches(ICamtasiaFeatureManager manager)
        {
            if (manager == null)
            {
                throw new ArgumentNullException(nameof(manager));
            }
            foreach (KeyValuePair<string, bool> featureSwitch in _knownSwitches)
            {
                manager.RegisterFeature(featureSwitch.Key, featureSwitch.Value);
            }
        }
    }
}
