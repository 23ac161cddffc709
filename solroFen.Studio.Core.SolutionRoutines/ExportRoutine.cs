/*
 * Runs the export of a whole solution or a single project and reports its outcome. Both public
 * entry points follow the same sequence: raise an ExportStartedMessage, save, validate, then stop
 * if validation found an error and the "Export.ContinueOnError" setting is false. Otherwise each
 * project is handed to its project manager after its export directory has been connected as a UNC
 * path. Failures during the per-project step are turned into ExportIssue records rather than
 * thrown. The collected issues are published in a SolutionExportedMessage, and the error window
 * opens if any of them has Error severity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.SolutionRoutines.Properties;

namespace solroFen.Studio.Core.SolutionRoutines;

public class ExportRoutine(IProjectRegistryInternal projectRegistry, ISolutionSaver solutionSaver,
    ISettingsProvider settingsProvider, ISolutionValidator solutionValidator, IWindowPresenter windowPresenter,
    IMessageBroker messageBroker, IUncConnector networkConnector, ILogger logger) : Contract.Internal.Services.IExporter
{
    private readonly IProjectRegistryInternal _projectRegistry = projectRegistry;
    private readonly ISolutionSaver _solutionSaver = solutionSaver;
    private readonly ISettingsProvider _settingsProvider = settingsProvider;
    private readonly ISolutionValidator _solutionValidator = solutionValidator;
    private readonly IWindowPresenter _windowPresenter = windowPresenter;
    private readonly IMessageBroker _messageBroker = messageBroker;
    private readonly IUncConnector _networkConnector = networkConnector;
    private readonly ILogger _logger = logger;

    /// <summary>
    /// Saves the solution before validating it, so the validator and the export both see the saved
    /// state. A cancelled export raises ExportStartedMessage but no SolutionExportedMessage.
    /// </summary>
    public async Task ExportSolutionAsync(Solution solution)
    {
        _messageBroker.Raise(new ExportStartedMessage());

        _solutionSaver.SaveSolution(solution);

        // Blocking errors are judged by the severity of each issue's analyzer, not by a severity
        // on the issue itself. An empty validation result gives false here.
        bool hasUnfixableError = (await _solutionValidator.ValidateSolutionAsync(solution)).Any(i =>
                                     i.Analyzer.Severity == Core.Entities.Issues.Severity.Error);
        bool continueOnError = _settingsProvider.LoadSetting<bool>("Export.ContinueOnError");

        // The export stops only when both conditions hold. For example, with one Error issue and
        // the setting true, the export still runs.
        if (hasUnfixableError && continueOnError == false)
        {
            _logger.Log("Export canceled due to validation errors.");
            _windowPresenter.ShowWindow("Pit.Studio.ErrorWindow");
            return;
        }

        var exportIssues = await ExportSolutionCoreAsync(solution);
        _messageBroker.Raise(new SolutionExportedMessage(exportIssues));

        // Export issues carry their own Severity. Warnings alone publish the message but open no
        // window.
        if (exportIssues.Where(i => i.Severity == Core.Entities.Issues.Severity.Error).Any())
        {
            _windowPresenter.ShowWindow("Pit.Studio.ErrorWindow");
        }
    }

    /// <summary>
    /// Same flow as ExportSolutionAsync, but it saves, validates and exports only the one project.
    /// </summary>
    public async Task ExportProjectAsync(Project project)
    {
        _messageBroker.Raise(new ExportStartedMessage());

        _solutionSaver.SaveProject(project);

        var issues = await _solutionValidator.ValidateProjectAsync(project);

        _projectRegistry.GetProjectManagerForProject(project.Id);

        bool hasUnfixableError =
            issues.Any(i => i.Analyzer.Severity == Core.Entities.Issues.Severity.Error);
        bool continueOnError = _settingsProvider.LoadSetting<bool>("Export.ContinueOnError");

        if (hasUnfixableError && continueOnError == false)
        {
            _logger.Log("Export canceled due to validation errors.");
            _windowPresenter.ShowWindow("Pit.Studio.ErrorWindow");
            return;
        }

        var exportIssues = await ExportProjectCoreAsync(project);
        _messageBroker.Raise(new SolutionExportedMessage(exportIssues));

        if (exportIssues.Where(i => i.Severity == Core.Entities.Issues.Severity.Error).Any())
        {
            _windowPresenter.ShowWindow("Pit.Studio.ErrorWindow");
        }
    }

    /// <summary>
    /// Starts every project's export at once and awaits them all with Task.WhenAll. It then
    /// flattens the per-project issue lists into one sequence. Each per-project call catches its
    /// own exceptions, so one failing project still leaves the other projects' issues in the
    /// result.
    /// </summary>
    private async Task<IEnumerable<ExportIssue>> ExportSolutionCoreAsync(Solution solution)
    {
        var lists = await Task.WhenAll(solution.Projects.Select(p => ExportProjectCoreAsync(p)));

        return lists.SelectMany(l => l);
    }

    /// <summary>
    /// Returns the issues for one project. Each failure path becomes a single Error issue with its
    /// own id instead of an exception.
    /// </summary>
    private async Task<IEnumerable<ExportIssue>> ExportProjectCoreAsync(Project project)
    {
        try
        {
            var manager = _projectRegistry.GetProjectManagerForProject(project.Id);

            // A project with no registered manager is skipped silently: it yields no issues and no
            // log entry.
            if (manager is null)
            {
                return [];
            }

            // Connects to the export directory before the manager writes to it. If the connection
            // fails, the manager is never called.
            var connectionResult = await _networkConnector.ConnectToUncPathAsync(project.ExportDirectory);

            if (connectionResult.Success == false)
            {
                _logger.Log(
                    $"The export was canceled because it was not possible to connect to {project.ExportDirectory}: {connectionResult.Error}.");
                // The translated message is formatted with the directory as the first argument and
                // the connection error as the second.
                return [new ExportIssue() { Id = "CEX0002", Message = string.Format(Translations.AuthenticationErrorMessage, project.ExportDirectory, connectionResult.Error), Project = project, Severity = Core.Entities.Issues.Severity.Error }];
            }

            return await manager.ExportProjectAsync(project);
        }
        catch (Exception e)
        {
            // Any exception from the lookup, the connection or the manager's export ends up here.
            // The exception message is formatted into issue CEX0001.
            _logger.LogException(e, "The export was canceled due to an unhandled exception.");
            return [new ExportIssue() { Id = "CEX0001", Message = string.Format(Translations.UnhandledExceptionDescription, e.Message), Project = project, Severity = Core.Entities.Issues.Severity.Error }];
        }
    }
}
