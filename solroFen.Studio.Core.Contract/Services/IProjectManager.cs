using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace solroFen.Studio.Core.Contract.Services
{
	/// <summary>
	/// Interface for project managers.
	/// </summary>
	public interface IProjectManager
	{
		/// <summary>
		/// Gets the extension used by the language the project is written in.
		/// </summary>
		string FileExtension { get; }

		/// <summary>
		/// Creates the project wizard pages.
		/// </summary>
		/// <returns>The project wizard pages.</returns>
		object[] CreateProjectWizardPages();

		/// <summary>
		/// Gets the creation result for the project being created.
		/// </summary>
		/// <param name="pages">The wizard pages created by the <see cref="CreateProjectWizardPages"/> method.</param>
		/// <returns>The project creation result.</returns>
		ProjectCreationResult PrepareCreationResult(object[] pages);

		/// <summary>
		/// Creates a project.
		/// </summary>
		/// <param name="result">The result of the project wizard.</param>
		/// <param name="solution">The solution where the project will be added to.</param>
		/// <returns>A task representing the operation.</returns>
		Task<Project> CreateProjectAsync(ProjectCreationResult result, Solution solution);

		/// <summary>
		/// Loads a project.
		/// </summary>
		/// <param name="id">The ID of the project.</param>
		/// <param name="solution">The solution the project is part of.</param>
		/// <returns>The project.</returns>
		Project LoadProject(string id, Solution solution);

		/// <summary>
		/// Saves a project.
		/// </summary>
		/// <param name="project">The project to save.</param>
		void SaveProject(Project project);

		/// <summary>
		/// Exports all the workflows from a given project.
		/// </summary>
		/// <param name="project">The project to export.</param>
		/// <returns>Export issues that happened during the export.</returns>
		Task<IEnumerable<ExportIssue>> ExportProjectAsync(Project project);

		/// <summary>
		/// Imports a project from the given directory.
		/// </summary>
		/// <param name="request">A request for the project import to happen.</param>
		/// <param name="token">Token that can be used for canceling the operation.</param>
		/// <param name="progress">An optional progress object that can be used to get feedback about the import process.</param>
		/// <returns>The result of the import operation.</returns>
		Task<ImportProjectResult> ImportProjectAsync(ImportProjectRequest request, CancellationToken token, IProgress<double> progress = null);

		/// <summary>
		/// Gets all the entities from the specified project.
		/// </summary>
		/// <param name="project">The project to get the entities from.</param>
		/// <returns>The entities found in the project.</returns>
		Task<IEnumerable<Entity>> GetAllProjectEntitiesAsync(Project project);

		/// <summary>
		/// Determines where a project needs to be upgraded or not.
		/// </summary>
		/// <param name="project">The project to check.</param>
		/// <returns>A value indicating whether the project needs to be upgraded.</returns>
		bool NeedsUpgrade(Project project);

		/// <summary>
		/// Attempts to upgrade the project.
		/// </summary>
		/// <param name="project">The project to upgrade.</param>
		void MigrateProject(FaultyProject project);
	}
}
