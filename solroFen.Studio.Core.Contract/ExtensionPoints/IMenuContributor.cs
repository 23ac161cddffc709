namespace solroFen.Studio.Core.Contract.ExtensionPoints
{
	/// <summary>
	/// Implemented by components that contribute menu entries.
	/// </summary>
	public interface IMenuContributor
	{
		void RegisterMenus(IMenuRegistry registry);

		void UnregisterMenus(IMenuRegistry registry);
	}
}
