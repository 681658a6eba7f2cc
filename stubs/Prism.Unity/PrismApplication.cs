// Replacement for the Prism MVVM library: application base class that builds the container and the shell.
using System.Windows;
using Prism.Events;
using Prism.Ioc;
using Prism.Services.Dialogs;
using Unity;

namespace Prism.Unity
{
    /// <summary>
    /// On startup builds a Unity container, lets the application register its types, creates and shows the main window.
    /// </summary>
    public abstract class PrismApplication : Application
    {
        /// <summary>
        /// The application's container; set during OnStartup.
        /// </summary>
        public IContainerProvider Container { get; private set; }

        /// <summary>
        /// Builds the container, registers the shared services and the application's types, then creates the shell.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            var container = new UnityContainerExtension(new UnityContainer());
            container.RegisterInstance<IContainerProvider>(container);
            container.RegisterInstance<IContainerRegistry>(container);
            container.RegisterInstance<IEventAggregator>(new EventAggregator());
            container.RegisterSingleton<IDialogService, DialogService>();
            Container = container;

            RegisterTypes(container);
            MainWindow = CreateShell();
            OnInitialized();
        }

        /// <summary>
        /// Registers the application's types.
        /// </summary>
        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        /// <summary>
        /// Creates the main window.
        /// </summary>
        protected abstract Window CreateShell();

        /// <summary>
        /// Called after the shell is created; shows the main window.
        /// </summary>
        protected virtual void OnInitialized()
        {
            MainWindow?.Show();
        }
    }
}
