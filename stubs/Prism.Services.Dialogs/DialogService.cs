// Replacement for the Prism MVVM library: shows registered dialogs.
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Unity;

namespace Prism.Services.Dialogs
{
    /// <summary>
    /// Resolves the view and view model registered under a name and shows them modally in a DialogWindow.
    /// </summary>
    public class DialogService : IDialogService
    {
        private readonly IUnityContainer _container;

        /// <summary>
        /// Creates the service over the container that holds the dialog registrations.
        /// </summary>
        public DialogService(IUnityContainer container)
        {
            _container = container ?? throw new ArgumentNullException(nameof(container));
        }

        /// <summary>
        /// Shows the named dialog modally and hands its result to the callback after it closes.
        /// </summary>
        public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback)
        {
            var view = (FrameworkElement)_container.Resolve<object>(name);
            IDialogAware viewModel = _container.Resolve<IDialogAware>(name);
            view.DataContext = viewModel;

            var window = new DialogWindow { Content = view, Title = viewModel.Title };
            Application application = Application.Current;
            Window owner = application?.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive) ?? application?.MainWindow;
            if (owner != null)
            {
                window.Owner = owner;
            }

            IDialogResult result = null;
            Action<IDialogResult> requestClose = dialogResult =>
            {
                result = dialogResult;
                window.Close();
            };
            CancelEventHandler closing = (sender, e) => e.Cancel = !viewModel.CanCloseDialog();
            viewModel.RequestClose += requestClose;
            window.Closing += closing;

            viewModel.OnDialogOpened(parameters);
            window.ShowDialog();

            viewModel.RequestClose -= requestClose;
            window.Closing -= closing;
            viewModel.OnDialogClosed();
            callback?.Invoke(result ?? new DialogResult(ButtonResult.None));
        }
    }
}
