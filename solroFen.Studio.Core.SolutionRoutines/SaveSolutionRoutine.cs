/*
 * Saves the whole solution or a single project, and always hands the relevant open editors to the
 * editor saver first. Each project is written through the manager registered for its id. The
 * solution file is written only when the solution itself is marked modified.
 */
namespace solroFen.Studio.Core.SolutionRoutines;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;

public class SaveSolutionRoutine : ISolutionSaver
{
	private readonly Workspace _workspace;
	private readonly ISolutionRepository _solutionRepository;
	private readonly IProjectRegistryInternal _projectRegistry;
	private readonly IEditorSaver _editorSaver;
	private readonly ILogger _logger;

	public SaveSolutionRoutine(Workspace workspace, ISolutionRepository solutionRepository,
		IProjectRegistryInternal projectRegistry, IEditorSaver fileSaver, ILogger logger)
	{
		_workspace = workspace;
		_solutionRepository = solutionRepository;
		_projectRegistry = projectRegistry;
		_editorSaver = fileSaver;
		_logger = logger;
	}

	public void SaveSolution(Solution solution)
	{
		// Every open editor goes to the editor saver, which skips unmodified ones, so editors are
		// saved even when the solution is not modified.
		_workspace.Editors.ToList().ForEach(_editorSaver.SaveEditor);
		if (solution.IsModified)
		{
			// Projects are saved before the solution file, and only when the solution is modified.
			foreach (var project in solution.Projects)
			{
				SaveProjectCore(project);
			}
			_solutionRepository.SaveSolution(solution);
			_logger.Log($"Saved solution '{solution.Name}'.");
		}
	}

	public void SaveProject(Project project)
	{
		// Only editors whose file belongs to this project are saved. The project itself is saved
		// and logged whether or not anything changed.
		_workspace.Editors.Where(e => e.File.Project == project).ToList().ForEach(_editorSaver.SaveEditor);
		SaveProjectCore(project);
		_logger.Log($"Saved project '{project}'.");
	}

	private void SaveProjectCore(Project project)
	{
		// A faulty project stays as it is on disk; projects with no registered manager are skipped.
		if (project is FaultyProject) return;
		_projectRegistry.GetProjectManagerForProject(project.Id)?.SaveProject(project);
	}
}
