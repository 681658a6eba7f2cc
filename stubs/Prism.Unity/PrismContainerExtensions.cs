// Replacement for the Prism MVVM library: access to the Unity container behind the container interfaces.
using Prism.Ioc;
using Unity;

namespace Prism.Unity
{
    /// <summary>
    /// Extension methods for the container interfaces.
    /// </summary>
    public static class PrismContainerExtensions
    {
        /// <summary>
        /// Returns the Unity container that the provider wraps.
        /// </summary>
        public static IUnityContainer GetContainer(this IContainerProvider containerProvider)
        {
            return ((UnityContainerExtension)containerProvider).Instance;
        }
    }
}
