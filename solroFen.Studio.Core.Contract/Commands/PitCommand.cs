using System.Windows.Input;

namespace solroFen.Studio.Core.Contract.Commands
{
	/// <summary>
	/// A registered command with the key gesture parsed from its key stroke.
	/// </summary>
	public class PitCommand
	{
		private readonly CommandDefinition _definition;
		private KeyGesture? _keyGesture;

		public PitCommand(CommandDefinition definition)
		{
			_definition = definition;
		}

		public ICommand Command => _definition.Command;

		/// <summary>
		/// Null when the command has no key stroke. Parsed on first access, so creating a command
		/// needs no input system.
		/// </summary>
		public KeyGesture? KeyGesture
		{
			get
			{
				if (_keyGesture is null && !string.IsNullOrEmpty(_definition.KeyStroke))
				{
					_keyGesture = (KeyGesture?)new KeyGestureConverter().ConvertFromInvariantString(_definition.KeyStroke);
				}
				return _keyGesture;
			}
		}

		public bool CanExecute() => Command.CanExecute(null);

		public void Execute() => Command.Execute(null);
	}
}
