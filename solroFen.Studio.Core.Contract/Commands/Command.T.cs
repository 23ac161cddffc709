using System;
using System.Windows.Input;

namespace solroFen.Studio.Core.Contract.Commands
{
	/// <summary>
	/// A command that passes its parameter to the action. A parameter that is not a T is passed
	/// as the default value.
	/// </summary>
	public class Command<T> : ICommand
	{
		private readonly Action<T?> _execute;
		private readonly Func<T?, bool>? _canExecute;

		public Command(Action<T?> execute, Func<T?, bool>? canExecute = null)
		{
			_execute = execute;
			_canExecute = canExecute;
		}

		public event EventHandler? CanExecuteChanged
		{
			add => System.Windows.Input.CommandManager.RequerySuggested += value;
			remove => System.Windows.Input.CommandManager.RequerySuggested -= value;
		}

		public bool CanExecute(object? parameter) => _canExecute?.Invoke(Convert(parameter)) ?? true;

		public void Execute(object? parameter) => _execute(Convert(parameter));

		private static T? Convert(object? parameter) => parameter is T value ? value : default;
	}
}
