/*
 * Checks that the feature manager's overrides sit over the store passed in. An override changes
 * what the manager reports without writing to the store, and clearing it returns to the store's
 * value.
 */
using FeatureSwitchInterop;
using WPFFeatureSwitching;
using Xunit;

namespace Recorder.Tests
{
    /// <summary>
    /// The feature manager's overrides over the switch store the program hands in.
    /// </summary>
    public class FeatureSwitchTests
    {
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AnOverrideWinsOverTheStoreUntilCleared(bool stored)
        {
            var store = new FeatureSwitchInteropManager("1");
            var manager = new CamtasiaFeatureManager(store);
            manager.RegisterFeature("Feature", stored);
            Assert.Equal(stored, manager.IsFeatureEnabled("Feature"));

            // The second override replaces the first, and the store keeps the stored value
            // throughout.
            manager.OverrideEnabledState("Feature", stored);
            manager.OverrideEnabledState("Feature", !stored);

            Assert.True(manager.IsEnabledStateOverridden("Feature"));
            Assert.Equal(!stored, manager.IsFeatureEnabled("Feature"));
            Assert.Equal(stored, store.IsFeatureEnabled("Feature"));

            manager.ClearOverride("Feature");

            Assert.False(manager.IsEnabledStateOverridden("Feature"));
            Assert.Equal(stored, manager.IsFeatureEnabled("Feature"));
        }
    }
}
