using System.Collections.Generic;

namespace solroFen.Studio.Core.Contract.Commands
{
	/// <summary>
	/// Gives access to the registered commands.
	/// </summary>
	public interface ICommandManager
	{
		event CommandEventHandler? CommandRegistered;

		event CommandEventHandler? CommandUnregistered;

		/// <summary>
		/// Returns null for an unknown id.
		/// </summary>
		PitCommand? GetCommand(string commandId);

		IEnumerable<PitCommand> GetAllCommands();
	}
}
