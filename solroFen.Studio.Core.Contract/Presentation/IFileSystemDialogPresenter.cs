using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Presentation
{
	/// <summary>
	/// Presents dialogs that allow creating or selecting files and folders.
	/// </summary>
	public interface IFileSystemDialogPresenter
	{
		/// <summary>
		/// Shows a dialog that allows to create a new project.
		/// </summary>
		/// <returns>The result of the project wizard operation.</returns>
		ProjectCreationResult ShowCreateProjectWizard();

		/// <summary>
		/// Returns nothing, unlike the other wizards here, so callers get no project result from
		/// it.
		/// </summary>
		void ShowImportProjectWizard();

		/// <summary>
		/// Presents a dialog that allows the user to create a new project.
		/// </summary>
		/// <returns>The result  of the project wizard operation.</returns>
		ProjectCreationResult ShowAddNewProjectWizard(Solution solution);

		/// <summary>
		/// Presents a dialog that allows the user to search an existing project.
		/// </summary>
		/// <returns>The file chosen by the user.</returns>
		string ShowAddExistingProjectDialog(Solution solution);

		/// <summary>
		/// Presents a dialog that allows the user to search an existing item.
		/// </summary>
		/// <returns>The file chosen by the user.</returns>
		string ShowAddExistingItemDialog();
	}
}
