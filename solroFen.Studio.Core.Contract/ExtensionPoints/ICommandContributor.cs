namespace solroFen.Studio.Core.Contract.ExtensionPoints
{
	/// <summary>
	/// Implemented by components that contribute commands.
	/// </summary>
	public interface ICommandContributor
	{
		void RegisterCommands(ICommandRegistry registry);

		void UnregisterCommands(ICommandRegistry registry);
	}
}
