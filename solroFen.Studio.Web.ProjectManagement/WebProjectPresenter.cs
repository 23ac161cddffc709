using solroFen.Studio.Core.Contract.Controls;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.ProjectManagement.Properties;

namespace solroFen.Studio.Web.ProjectManagement
{
	/// <summary>
	/// Presents the web project type in the wizards and the solution explorer.
	/// </summary>
	public class WebProjectPresenter : IProjectPresenter
	{
		//Fields, Properties and Indexers
		#region Fields, Properties and Indexers
		private readonly IApplicationKernel _kernel;

		public string ShortName => Translations.WebProjectShortName;

		public string Name => Translations.WebProjectName;

		public string Description => Translations.WebProjectDescription;

		/// <summary>
		/// Workflows, cockpits and menus sit directly in the project folder (a new project's
		/// Main.swf and Menu.smn are created there), so there is no separate source folder.
		/// </summary>
		public string SourceFolderName => string.Empty;

		public string Icon => "WebProjectIcon";

		public string FileExtension => WebConstants.ProjectFileExtension;
		#endregion Fields, Properties and Indexers

		//Constructors
		#region Constructors
		public WebProjectPresenter(IApplicationKernel kernel)
		{
			_kernel = kernel;
		}
		#endregion Constructors

		//Methods
		#region Methods
		/// <summary>
		/// Shows the surface settings of a web project (SurfaceSettingsForm) in a modal dialog; only
		/// OK writes them to the project. Other projects are not shown.
		/// </summary>
		public void ShowProjectSettingsWindow(Project project)
		{
			if (project is not WebProject webProject)
			{
				return;
			}

			var viewModel = _kernel.Resolve<SurfaceSettingsViewModel>(webProject);
			var dialog = new ContentDialog
			{
				Title = string.Format(Translations.ProjectSettingsTitle, webProject.Name),
				Content = new SurfaceSettingsForm { DataContext = viewModel },
				PrimaryButtonText = Translations.OkAccessText,
				CloseButtonText = Translations.CancelAccessText,
			};

			if (dialog.ShowDialog() == true && dialog.ContentDialogResult == ContentDialogResult.Primary)
			{
				viewModel.Apply();
			}
		}

		/// <summary>
		/// The solution explorer node of the web project, built by the kernel with its services.
		/// </summary>
		public object GetProjectViewModelForProject(Project project) => _kernel.Resolve<WebProjectViewModel>((WebProject)project);
		#endregion Methods
	}
}
