/*
 * Opens a solution either from a path picked in a dialog or from a given id, and makes it the
 * active solution. The new solution is loaded before the current one is closed, so a failed load
 * or a refused close leaves the current solution open and returns null. After closing, the
 * solution is recorded in history, cleaned and its external classes initialized. It is then set
 * active and the main window shown, and only after that are the documents from the saved layout
 * restored and the solution validated.
 */
namespace solroFen.Studio.Core.SolutionRoutines;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Internal.Classes;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Contract.Internal.Repositories;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;

public class OpenSolutionRoutine : ISolutionOpener
{
	private readonly Workspace _workspace;
	private readonly IDialogPresenter _dialogPresenter;
	private readonly ISolutionRepository _solutionRepository;
	private readonly ISolutionCloser _solutionCloser;
	private readonly ISolutionHistory _solutionHistory;
	private readonly ISolutionCleaner _solutionCleaner;
	private readonly IShell _shell;
	private readonly IDocumentLayoutSerializer _documentLayoutSerializer;
	private readonly IWhatsNew _whatsNew;
	private readonly ILicenseManager _licensingService;
	private readonly IExternalClassManager _classManager;
	private readonly ISolutionValidator _validator;
	private readonly ILogger _logger;
	private readonly IMessageBroker _messageBroker;

	public OpenSolutionRoutine(Workspace workspace, IDialogPresenter dialogPresenter, ISolutionRepository solutionRepository,
		ISolutionCloser solutionCloser, ISolutionHistory history, ISolutionCleaner solutionCleaner, IShell shell,
		IDocumentLayoutSerializer layoutSerializer, IWhatsNew whatsNew, ILicenseManager licensingService,
		IExternalClassManager classManager, ISolutionValidator validator, ILogger logger, IMessageBroker messageBroker)
	{
		_workspace = workspace;
		_dialogPresenter = dialogPresenter;
		_solutionRepository = solutionRepository;
		_solutionCloser = solutionCloser;
		_solutionHistory = history;
		_solutionCleaner = solutionCleaner;
		_shell = shell;
		_documentLayoutSerializer = layoutSerializer;
		_whatsNew = whatsNew;
		_licensingService = licensingService;
		_classManager = classManager;
		_validator = validator;
		_logger = logger;
		_messageBroker = messageBroker;
	}

	/// <summary>
	/// Returns null when the dialog is cancelled; otherwise passes the chosen path to the id
	/// overload.
	/// </summary>
	public async Task<Solution> OpenSolutionAsync()
	{
		string? solutionPath = _dialogPresenter.ShowSolutionSelectionDialog();
		if (solutionPath is null)
		{
			return null;
		}
		return await OpenSolutionAsync(solutionPath);
	}

	public bool CanOpenSolution(string solutionId)
	{
		return _solutionRepository.CanLoadSolution(solutionId);
	}

	public async Task<Solution> OpenSolutionAsync(string solutionId)
	{
		Solution solution = _solutionRepository.LoadSolution(solutionId);
		if (solution is null)
		{
			return null;
		}
		// Closing comes after loading so the current solution stays open if the new one cannot be
		// loaded; false from the closer stops the open and returns null.
		if (!await _solutionCloser.CloseActiveSolutionAsync())
		{
			return null;
		}

		_solutionHistory.UpdateHistory(solution);
		_solutionCleaner.CleanSolution(solution);
		await _classManager.InitializeAsync(solution);
		// Class loading is started without being awaited, so it can still be running while
		// documents are restored and validation runs; only initialization is awaited.
		_classManager.LoadClassesAsync(solution).FireAndForget();
		// Reset after history, cleaning and class setup, so the solution becomes active with
		// IsModified false whatever those steps set.
		solution.IsModified = false;
		_workspace.ActiveSolution = solution;
		_shell.ShowMainWindow();

		// The opened message is raised before documents are restored and before validation, so
		// handlers see the solution with no editors open yet.
		ReportSuccess(solution);
		await RestoreDocumentsAsync(solution);
		await _validator.ValidateSolutionAsync(solution);
		_whatsNew.OpenWhatsNewDocumentIfNewVersionDetected();
		_licensingService.UpdateLicense();
		return solution;
	}

	private void ReportSuccess(Solution solution)
	{
		_logger.Log($"Opened solution '{solution.Name}'.");
		_messageBroker.Raise(new SolutionOpenedMessage(solution));
	}

	/// <summary>
	/// Each editor from the saved layout is added to the workspace first, then its manager's load
	/// is started; the loads run concurrently and are awaited together, so one faulting load faults
	/// the whole wait once all have finished.
	/// </summary>
	private async Task RestoreDocumentsAsync(Solution solution)
	{
		var layoutResult = _documentLayoutSerializer.LoadLayout(solution);
		var loadTasks = new List<Task>();
		foreach (var editorLayoutResult in layoutResult)
		{
			_workspace.Documents.Add(editorLayoutResult.Editor);
			_logger.Log($"Opened file '{editorLayoutResult.Editor.File}' with editor '{editorLayoutResult.Manager.Id}'.");
			Task loadTask = editorLayoutResult.Manager.LoadAsync(editorLayoutResult.Editor);
			loadTasks.Add(loadTask);
		}
		await Task.WhenAll(loadTasks);
	}
}
