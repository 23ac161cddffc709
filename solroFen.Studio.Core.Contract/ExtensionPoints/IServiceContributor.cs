namespace solroFen.Studio.Core.Contract.ExtensionPoints
{
	/// <summary>
	/// Implemented by components that contribute services.
	/// </summary>
	public interface IServiceContributor
	{
		void RegisterServices(IServiceRegistry registry);
	}
}
