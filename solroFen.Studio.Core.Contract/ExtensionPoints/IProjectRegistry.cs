using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Services;

namespace solroFen.Studio.Core.Contract.ExtensionPoints
{
	/// <summary>
	/// Registry of the project types, each a manager and a presenter.
	/// </summary>
	public interface IProjectRegistry
	{
		void RegisterProject<TProjectManager, TProjectPresenter>(string id)
			where TProjectManager : class, IProjectManager
			where TProjectPresenter : class, IProjectPresenter;

		void UnregisterProject(string id);
	}
}
