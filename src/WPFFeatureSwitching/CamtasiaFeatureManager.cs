/*
 * Wraps a feature switch manager with a local table of overrides. A lookup returns the overridden
 * value when one is set for that name, and otherwise the wrapped manager's answer. Registration
 * goes straight to the wrapped manager, and overrides never reach it.
 */
using FeatureSwitching;
using FeatureSwitchInterop;
using System.Collections.Generic;

namespace WPFFeatureSwitching
{
    // All WPF based Core launched applications should use this class, not the non-UI FeatureSwitchInteropManager.
    public class CamtasiaFeatureManager : ICamtasiaFeatureManager
    {
        private readonly IFeatureSwitchInteropManager _featureSwitchManager;
        /// <summary>
        /// Keyed by exact feature name with the default comparer, so names differing only in case
        /// are separate entries.
        /// </summary>
        private readonly Dictionary<string, bool> _overrides = new Dictionary<string, bool>();
        public CamtasiaFeatureManager(IFeatureSwitchInteropManager featureSwitchManager)
        {
            _featureSwitchManager = featureSwitchManager;
        }

        public bool IsFeatureEnabled(string featureName)
        {
            if (_overrides.ContainsKey(featureName))
            {
                return _overrides[featureName];
            }
            return _featureSwitchManager.IsFeatureEnabled(featureName);
        }

        public void RegisterFeature(string featureName, bool enabled)
        {
            _featureSwitchManager.RegisterFeature(featureName, enabled);
        }

        public void OverrideEnabledState(string featureName, bool enabled)
        {
            // Indexer assignment replaces an earlier override for the same name instead of
            // throwing.
            _overrides[featureName] = enabled;
        }

        public void ClearOverride(string featureName)
        {
            _overrides.Remove(featureName);
        }

        public bool IsEnabledStateOverridden(string featureName)
        {
            return _overrides.ContainsKey(featureName);
        }
    }
}
