using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.ProjectManagement
{
	/// <summary>
	/// The web project type (.psproj): creates projects through the web project creator, loads and
	/// saves them through the web project repository, hands export and import to the services the
	/// export and import components register, and upgrades old projects through the web migrator.
	/// </summary>
	public class WebProjectManager : IProjectManager
	{
		//Fields, Properties and Indexers
		#region Fields, Properties and Indexers
		private readonly IApplicationKernel _kernel;
		private readonly IProjectCreator _projectCreator;
		private readonly IProjectRepository _projectRepository;
		private readonly IProjectMigrator _projectMigrator;
		private readonly IWebWorkflowRepository _workflowRepository;
		private readonly ICockpitRepository _cockpitRepository;
		private readonly IMenuRepository _menuRepository;

		public string FileExtension => WebConstants.ProjectFileExtension;
		#endregion Fields, Properties and Indexers

		//Constructors
		#region Constructors
		public WebProjectManager(IApplicationKernel kernel, IProjectCreator projectCreator, IProjectRepository projectRepository,
			IProjectMigrator projectMigrator, IWebWorkflowRepository workflowRepository, ICockpitRepository cockpitRepository,
			IMenuRepository menuRepository)
		{
			_kernel = kernel;
			_projectCreator = projectCreator;
			_projectRepository = projectRepository;
			_projectMigrator = projectMigrator;
			_workflowRepository = workflowRepository;
			_cockpitRepository = cockpitRepository;
			_menuRepository = menuRepository;
		}
		#endregion Constructors

		//Methods
		#region Methods
		/// <summary>
		/// A web project asks for nothing beyond the name, location and service settings of the
		/// common wizard pages, so it adds no pages of its own.
		/// </summary>
		public object[] CreateProjectWizardPages() => [];

		public ProjectCreationResult PrepareCreationResult(object[] pages) => new() { ProjectManager = this };

		/// <summary>
		/// The new project gets Main.swf with a list view and Menu.smn pointing at it, and joins the
		/// solution.
		/// </summary>
		public async Task<Project> CreateProjectAsync(ProjectCreationResult result, Solution solution)
		{
			return await _projectCreator.CreateProjectAsync(result.Name, solution);
		}

		/// <summary>
		/// Null when the file cannot be read; the solution then lists the project as faulty.
		/// </summary>
		public Project LoadProject(string id, Solution solution)
		{
			return _projectRepository.LoadProject(id, solution);
		}

		public void SaveProject(Project project)
		{
			_projectRepository.SaveProject((WebProject)project);
		}

		/// <summary>
		/// The exporter is resolved when an export runs, from the export component's registration.
		/// </summary>
		public Task<IEnumerable<ExportIssue>> ExportProjectAsync(Project project)
		{
			return _kernel.Resolve<IProjectExporter>().ExportProjectAsync((WebProject)project);
		}

		/// <summary>
		/// The importer is resolved when an import runs, from the import component's registration.
		/// </summary>
		public Task<ImportProjectResult> ImportProjectAsync(ImportProjectRequest request, CancellationToken token, IProgress<double> progress = null)
		{
			return _kernel.Resolve<IProjectImporter>().ImportProjectAsync(request, token, progress);
		}

		/// <summary>
		/// The project's files and landing pages, then every workflow, cockpit and menu with all
		/// their items and the default values of their routes. A file open in an editor is taken
		/// from the editor, so unsaved edits are validated; the others are loaded from their files.
		/// </summary>
		public async Task<IEnumerable<Entity>> GetAllProjectEntitiesAsync(Project project)
		{
			var entities = new List<Entity>(project.AllItems);
			var webProject = (WebProject)project;
			entities.AddRange(webProject.LandingPages);

			var editors = project.Workspace.Editors.ToList();
			foreach (var file in project.AllItems.OfType<FileAsset>())
			{
				if (HasExtension(file, WebConstants.WorkflowFileExtension))
				{
					var workflow = editors.OfType<WorkflowEditor>().FirstOrDefault(e => e.File == file)?.Workflow
						?? await _workflowRepository.LoadWorkflowAsync(file);
					if (workflow == null)
					{
						continue;
					}

					entities.Add(workflow);
					entities.AddRange(workflow.AllItems);
				}
				else if (HasExtension(file, WebConstants.CockpitFileExtension))
				{
					var cockpit = editors.OfType<CockpitEditor>().FirstOrDefault(e => e.File == file)?.Cockpit
						?? await _cockpitRepository.LoadCockpitAsync(file);
					if (cockpit == null)
					{
						continue;
					}

					entities.Add(cockpit);
					entities.AddRange(cockpit.AllItems);
				}
				else if (HasExtension(file, WebConstants.MenuFileExtension))
				{
					var menu = editors.OfType<MenuEditor>().FirstOrDefault(e => e.File == file)?.Menu
						?? await _menuRepository.LoadMenuAsync(file);
					if (menu == null)
					{
						continue;
					}

					entities.Add(menu);
					entities.AddRange(menu.AllItems);
				}
			}

			entities.AddRange(entities.OfType<IRouteOwner>().SelectMany(o => o.DefaultValues).ToList());

			return entities;
		}

		/// <summary>
		/// Projects stored before version 1.2 (.wfp files) need an upgrade.
		/// </summary>
		public bool NeedsUpgrade(Project project) => _projectMigrator.NeedsUpgrade(project);

		public void MigrateProject(FaultyProject project) => _projectMigrator.MigrateProject(project);

		private static bool HasExtension(FileAsset file, string extension) => file.Id.EndsWith(extension, StringComparison.OrdinalIgnoreCase);
		#endregion Methods
	}
}
