namespace solroFen.Studio.Core.Contract.ExtensionPoints
{
	/// <summary>
	/// Implemented by components that contribute pages to the options dialog.
	/// </summary>
	public interface IOptionsContributor
	{
		void RegisterOptions(IOptionsRegistry registry);

		void UnregisterOptions(IOptionsRegistry registry);
	}
}
