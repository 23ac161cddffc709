/*
 * Before the solution is left, asks the user whether to save a modified solution and any modified
 * editors, and saves them on yes. It returns false only when the dialog returns null, and returns
 * true both for no and when nothing needs saving.
 */
namespace solroFen.Studio.Core.SolutionRoutines;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;

internal class SaveModifiedEditorsRoutine : IModifiedEditorsSaver
{
	private readonly Workspace _workspace;
	private readonly IDialogPresenter _dialogPresenter;
	private readonly IEditorSaver _editorSaver;
	private readonly ISolutionSaver _solutionSaver;

	public SaveModifiedEditorsRoutine(Workspace workspace, IDialogPresenter dialogPresenter,
		IEditorSaver editorSaver, ISolutionSaver solutionSaver)
	{
		_workspace = workspace;
		_dialogPresenter = dialogPresenter;
		_editorSaver = editorSaver;
		_solutionSaver = solutionSaver;
	}

	public async Task<bool> SaveModifiedEditorsAsync(Solution solution)
	{
		// This query is lazy and is evaluated again at Any, Select and ToList, so each use
		// reflects the editors' state at that moment.
		var modifiedEditors = _workspace.Editors.Where(e => e.IsModified);
		if (solution.IsModified || modifiedEditors.Any())
		{
			List<string> modifiedFiles = new();
			if (solution.IsModified)
			{
				// Each list entry ends in "*"; the solution is listed as its name followed by
				// ".wfs*".
				modifiedFiles.Add(solution.Name + ".wfs*");
			}
			modifiedFiles.AddRange(modifiedEditors.Select(d => $"{d.File}*"));
			var save = await _dialogPresenter.ShowModifiedEditorsDialogAsync(modifiedFiles);
			if (save is null)
			{
				return false;
			}
			if (save == true)
			{
				// Editors are saved before the solution, and the solution is saved only if it is
				// still modified.
				modifiedEditors.ToList().ForEach(_editorSaver.SaveEditor);
				if (solution.IsModified)
				{
					_solutionSaver.SaveSolution(solution);
				}
			}
		}
		return true;
	}
}
