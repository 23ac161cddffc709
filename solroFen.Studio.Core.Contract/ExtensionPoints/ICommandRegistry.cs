using System.Windows.Input;

namespace solroFen.Studio.Core.Contract.ExtensionPoints
{
	/// <summary>
	/// Registry of the commands of the studio, looked up by id.
	/// </summary>
	public interface ICommandRegistry
	{
		/// <summary>
		/// Registers a command; the key stroke (e.g. "Ctrl+Shift+S") is optional.
		/// </summary>
		void RegisterCommand(string id, ICommand command, string? keyStroke = null);

		void UnregisterCommand(string id);
	}
}
