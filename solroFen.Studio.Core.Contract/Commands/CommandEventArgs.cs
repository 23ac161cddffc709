using System;

namespace solroFen.Studio.Core.Contract.Commands
{
	public delegate void CommandEventHandler(object sender, CommandEventArgs e);

	/// <summary>
	/// Carries the command that was registered or unregistered.
	/// </summary>
	public class CommandEventArgs : EventArgs
	{
		public CommandEventArgs(PitCommand command)
		{
			Command = command;
		}

		public PitCommand Command { get; }
	}
}
