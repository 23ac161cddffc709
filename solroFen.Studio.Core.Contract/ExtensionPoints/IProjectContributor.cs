namespace solroFen.Studio.Core.Contract.ExtensionPoints
{
	/// <summary>
	/// Implemented by components that contribute project types.
	/// </summary>
	public interface IProjectContributor
	{
		void RegisterProjects(IProjectRegistry registry);

		void UnregisterProjects(IProjectRegistry registry);
	}
}
