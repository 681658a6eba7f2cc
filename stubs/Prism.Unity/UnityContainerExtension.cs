// Replacement for the Prism MVVM library: the container interfaces over a Unity container.
using System;
using Prism.Ioc;
using Prism.Services.Dialogs;
using Unity;

namespace Prism.Unity
{
    /// <summary>
    /// Hands registration and resolution on to a Unity container.
    /// </summary>
    public class UnityContainerExtension : IContainerProvider, IContainerRegistry
    {
        /// <summary>
        /// Wraps the given Unity container.
        /// </summary>
        public UnityContainerExtension(IUnityContainer container)
        {
            Instance = container ?? throw new ArgumentNullException(nameof(container));
        }

        /// <summary>
        /// The wrapped Unity container.
        /// </summary>
        public IUnityContainer Instance { get; }

        /// <summary>
        /// Resolves T.
        /// </summary>
        public T Resolve<T>()
        {
            return Instance.Resolve<T>();
        }

        /// <summary>
        /// Resolves the type.
        /// </summary>
        public object Resolve(Type type)
        {
            return Instance.Resolve(type);
        }

        /// <summary>
        /// Registers the instance as T.
        /// </summary>
        public void RegisterInstance<T>(T instance)
        {
            Instance.RegisterInstance(instance);
        }

        /// <summary>
        /// Maps TFrom to one shared TTo.
        /// </summary>
        public void RegisterSingleton<TFrom, TTo>() where TTo : TFrom
        {
            Instance.RegisterSingleton<TFrom, TTo>();
        }

        /// <summary>
        /// Makes T a singleton.
        /// </summary>
        public void RegisterSingleton<T>()
        {
            Instance.RegisterSingleton<T>();
        }

        /// <summary>
        /// Maps TFrom to TTo.
        /// </summary>
        public void Register<TFrom, TTo>() where TTo : TFrom
        {
            Instance.RegisterType<TFrom, TTo>();
        }

        /// <summary>
        /// Registers the view (as object) and view model (as IDialogAware) under the name.
        /// </summary>
        public void RegisterDialog<TView, TViewModel>(string name) where TViewModel : IDialogAware
        {
            Instance.RegisterType(typeof(object), typeof(TView), name);
            Instance.RegisterType<IDialogAware, TViewModel>(name);
        }
    }
}
