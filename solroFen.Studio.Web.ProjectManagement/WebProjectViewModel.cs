/*
 * Presents a WebProject through the shared ProjectViewModel behaviour, changing only the icon name
 * it shows.
 */
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.SolutionExplorer;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.ProjectManagement
{
	public class WebProjectViewModel : ProjectViewModel
	{
		//Constructors
		#region Constructors
		public WebProjectViewModel(WebProject project, IEditorManagerRepository editorManagerRepository) : base(project, editorManagerRepository)
		{
			// This runs after the base constructor, so it replaces any Icon value the base set.
			Icon = "WebProjectIcon";
		}
		#endregion Constructors
	}
}
