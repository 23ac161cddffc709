namespace solroFen.Studio.Core.Contract.ExtensionPoints
{
	/// <summary>
	/// Registry of the tool windows; the window content of type T is created on first show.
	/// </summary>
	public interface IWindowRegistry
	{
		void RegisterWindow<T>(string id) where T : class;

		void UnregisterWindow(string id);
	}
}
