// Replacement for the Prism MVVM library: registering side of the dependency container.
using Prism.Services.Dialogs;

namespace Prism.Ioc
{
    /// <summary>
    /// Registers types and instances in the application's container.
    /// </summary>
    public interface IContainerRegistry
    {
        /// <summary>
        /// Registers an existing instance as T.
        /// </summary>
        void RegisterInstance<T>(T instance);

        /// <summary>
        /// Maps TFrom to TTo with one shared instance for this mapping.
        /// </summary>
        void RegisterSingleton<TFrom, TTo>() where TTo : TFrom;

        /// <summary>
        /// Makes T resolve to one shared instance.
        /// </summary>
        void RegisterSingleton<T>();

        /// <summary>
        /// Maps TFrom to TTo; TTo is resolved through its own registration (a new instance unless TTo is a singleton).
        /// </summary>
        void Register<TFrom, TTo>() where TTo : TFrom;

        /// <summary>
        /// Registers a dialog view and its view model under a name for IDialogService.
        /// </summary>
        void RegisterDialog<TView, TViewModel>(string name) where TViewModel : IDialogAware;
    }
}
