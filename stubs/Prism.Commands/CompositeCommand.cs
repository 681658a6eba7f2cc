// Replacement for the Prism MVVM library: command that runs several registered commands.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Prism.Commands
{
    /// <summary>
    /// An ICommand that executes every registered command; it can execute when at least one is registered and all can.
    /// </summary>
    public class CompositeCommand : ICommand
    {
        private readonly List<ICommand> _commands = new List<ICommand>();

        /// <summary>
        /// Raised when a command is registered or a registered command's CanExecute may have changed.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Adds a command to run on Execute.
        /// </summary>
        public void RegisterCommand(ICommand command)
        {
            _commands.Add(command ?? throw new ArgumentNullException(nameof(command)));
            command.CanExecuteChanged += (sender, e) => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// True when at least one command is registered and every registered command can execute.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return _commands.Count > 0 && _commands.All(command => command.CanExecute(parameter));
        }

        /// <summary>
        /// Executes every registered command in registration order.
        /// </summary>
        public void Execute(object parameter)
        {
            foreach (ICommand command in _commands.ToArray())
            {
                command.Execute(parameter);
            }
        }
    }
}
