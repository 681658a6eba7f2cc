// Replacement for the Prism MVVM library: resolving side of the dependency container.
using System;

namespace Prism.Ioc
{
    /// <summary>
    /// Resolves objects from the application's container.
    /// </summary>
    public interface IContainerProvider
    {
        /// <summary>
        /// Resolves an instance of T.
        /// </summary>
        T Resolve<T>();

        /// <summary>
        /// Resolves an instance of the given type.
        /// </summary>
        object Resolve(Type type);
    }
}
