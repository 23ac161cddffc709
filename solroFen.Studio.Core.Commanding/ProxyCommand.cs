using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace solroFen.Studio.Core.Commanding
{
    /// <summary>
    /// Stands for several commands that share one key gesture: it runs the first of them, in the
    /// order they were added, that can currently execute.
    /// </summary>
    public class ProxyCommand : ICommand
    {
        private readonly List<ICommand> _commands = new List<ICommand>();

        public event EventHandler? CanExecuteChanged
        {
            add => System.Windows.Input.CommandManager.RequerySuggested += value;
            remove => System.Windows.Input.CommandManager.RequerySuggested -= value;
        }

        public void AddCommand(ICommand command)
        {
            _commands.Add(command);
        }

        /// <summary>
        /// Returns whether any command is left.
        /// </summary>
        public bool RemoveCommand(ICommand command)
        {
            _commands.Remove(command);
            return _commands.Count > 0;
        }

        public bool CanExecute(object? parameter)
        {
            return _commands.Any(c => c.CanExecute(parameter));
        }

        public void Execute(object? parameter)
        {
            _commands.FirstOrDefault(c => c.CanExecute(parameter))?.Execute(parameter);
        }
    }
}
