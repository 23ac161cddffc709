namespace solroFen.Studio.Core.Contract.ExtensionPoints
{
	/// <summary>
	/// Registry of the pages of the options dialog; pages are ordered by priority.
	/// </summary>
	public interface IOptionsRegistry
	{
		void RegisterOptionsForm<T>(string id, string title, int priority) where T : class;

		void UnregisterOptionsForm(string id);
	}
}
