using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Presentation
{
	/// <summary>
	/// Interface that allows to present projects on the user.
	/// </summary>
	public interface IProjectPresenter
	{
		/// <summary>
		/// Gets a short name for the language managed by this project manager.
		/// </summary>
		string ShortName { get; }
		
		/// <summary>
		/// Gets a long name for the language managed by this project manager.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Gets a descriptive information about the language managed by this project manager.
		/// </summary>
		string Description { get; }

		/// <summary>
		/// Gets the source folder name of the project.
		/// </summary>
		string SourceFolderName { get; }

		/// <summary>
		/// Gets an url for the icon of this project manager.
		/// </summary>
		string Icon { get; }

		/// <summary>
		/// Gets the extension of the files that this project manager uses for storing projects.
		/// </summary>
		string FileExtension { get; }

		/// <summary>
		/// Gets the project window for the specified <see cref="Project"/> instance.
		/// </summary>
		/// <param name="project">The project to show the settings of.</param>
		void ShowProjectSettingsWindow(Project project);

		/// <summary>
		/// Gets the project view model for the specified project instance.
		/// </summary>
		/// <param name="project">The project to get the view model for.</param>
		/// <returns>The view model for the project.</returns>
		object GetProjectViewModelForProject(Project project);
	}
}
