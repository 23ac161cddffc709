using System.Windows.Input;

namespace solroFen.Studio.Core.Contract.Commands
{
	/// <summary>
	/// A command as registered: its id, the command itself and an optional key stroke such as
	/// "Ctrl+Shift+S".
	/// </summary>
	public class CommandDefinition
	{
		public CommandDefinition(string id, ICommand command, string? keyStroke = null)
		{
			Id = id;
			Command = command;
			KeyStroke = keyStroke;
		}

		public string Id { get; }

		public ICommand Command { get; }

		public string? KeyStroke { get; }
	}
}
