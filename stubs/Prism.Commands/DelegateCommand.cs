// Replacement for the Prism MVVM library: command that calls delegates.
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading;
using System.Windows.Input;

namespace Prism.Commands
{
    /// <summary>
    /// An ICommand that runs an action, enabled by an optional predicate.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action _executeMethod;
        private readonly Func<bool> _canExecuteMethod;
        private readonly SynchronizationContext _synchronizationContext = SynchronizationContext.Current;

        /// <summary>
        /// Creates a command that can always execute.
        /// </summary>
        public DelegateCommand(Action executeMethod)
            : this(executeMethod, () => true)
        {
        }

        /// <summary>
        /// Creates a command that can execute while the predicate returns true.
        /// </summary>
        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
        {
            _executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
            _canExecuteMethod = canExecuteMethod ?? throw new ArgumentNullException(nameof(canExecuteMethod));
        }

        /// <summary>
        /// Raised when the result of CanExecute may have changed.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Returns the predicate's answer.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return _canExecuteMethod();
        }

        /// <summary>
        /// Runs the action.
        /// </summary>
        public void Execute(object parameter)
        {
            _executeMethod();
        }

        /// <summary>
        /// Raises CanExecuteChanged whenever the given property of its owner reports a change.
        /// </summary>
        public DelegateCommand ObservesProperty<T>(Expression<Func<T>> propertyExpression)
        {
            var member = (MemberExpression)propertyExpression.Body;
            var owner = (INotifyPropertyChanged)Expression.Lambda<Func<object>>(
                Expression.Convert(member.Expression, typeof(object))).Compile()();
            string propertyName = member.Member.Name;
            owner.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == propertyName)
                {
                    RaiseCanExecuteChanged();
                }
            };
            return this;
        }

        private void RaiseCanExecuteChanged()
        {
            // Listeners are UI elements, so a change reported on another thread is posted to the creating thread.
            if (_synchronizationContext != null && _synchronizationContext != SynchronizationContext.Current)
            {
                _synchronizationContext.Post(_ => CanExecuteChanged?.Invoke(this, EventArgs.Empty), null);
            }
            else
            {
                CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
