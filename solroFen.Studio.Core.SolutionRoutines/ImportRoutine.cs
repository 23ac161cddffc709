/*
 * Starts a project import by opening the import wizard. The constructor stores a project registry
 * and a logger, but ImportProjectAsync uses only the dialog presenter.
 */
using System.Threading.Tasks;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Services;

namespace solroFen.Studio.Core.SolutionRoutines;

internal class ImportRoutine : IImporter
{
    private readonly IProjectRegistryInternal _projectRegistry;
    private readonly IFileSystemDialogPresenter _dialogPresenter;
    private readonly ILogger _logger;

    public ImportRoutine(IProjectRegistryInternal projectRegistry,
        IFileSystemDialogPresenter dialogPresenter,
        ILogger logger)
    {
        _projectRegistry = projectRegistry;
        _dialogPresenter = dialogPresenter;
        _logger = logger;
    }

    public async Task ImportProjectAsync()
    {
        // Task.Yield makes the method return an incomplete task to its caller. The wizard is then
        // shown in a continuation rather than synchronously inside the call.
        await Task.Yield();
        _dialogPresenter.ShowImportProjectWizard();
    }
}
