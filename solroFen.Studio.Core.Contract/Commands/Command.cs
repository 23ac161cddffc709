using System;
using System.Windows.Input;

namespace solroFen.Studio.Core.Contract.Commands
{
	/// <summary>
	/// A command that runs an action. Without a condition it can always execute; WPF asks for the
	/// condition again whenever it requeries its commands.
	/// </summary>
	public class Command : ICommand
	{
		private readonly Action _execute;
		private readonly Func<bool>? _canExecute;

		public Command(Action execute, Func<bool>? canExecute = null)
		{
			_execute = execute;
			_canExecute = canExecute;
		}

		public event EventHandler? CanExecuteChanged
		{
			add => System.Windows.Input.CommandManager.RequerySuggested += value;
			remove => System.Windows.Input.CommandManager.RequerySuggested -= value;
		}

		/// <summary>
		/// The parameter is ignored.
		/// </summary>
		public bool CanExecute(object? parameter) => _canExecute?.Invoke() ?? true;

		public void Execute(object? parameter) => _execute();
	}
}
