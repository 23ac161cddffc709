namespace solroFen.Studio.Core.Contract.ExtensionPoints
{
	/// <summary>
	/// Implemented by components that contribute tool windows.
	/// </summary>
	public interface IWindowContributor
	{
		void RegisterWindows(IWindowRegistry registry);

		void UnregisterWindows(IWindowRegistry registry);
	}
}
