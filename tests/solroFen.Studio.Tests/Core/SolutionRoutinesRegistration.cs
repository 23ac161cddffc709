using System.Collections.Concurrent;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.SolutionRoutines;

namespace solroFen.Studio.Tests.Core;

/// <summary>
/// The solution routines as the program registers them, through their component.
/// </summary>
internal static class SolutionRoutinesRegistration
{
    public static void Register(IServiceRegistry registry) => new SolutionRoutinesComponent().RegisterServices(registry);
}

/// <summary>
/// Test stand-in for the WPF platform: keeps what is sent to the main thread until the test runs
/// it on its own thread, as the dispatcher would.
/// </summary>
internal class QueuedPlatform : IPlatform
{
    private readonly ConcurrentQueue<Action> _actions = new();

    public void OnMainThread(Action action) => _actions.Enqueue(action);

    public void RunPending()
    {
        while (_actions.TryDequeue(out var action))
            action();
    }

    /// <summary>
    /// Runs what arrives until the condition holds or five seconds have passed.
    /// </summary>
    public bool RunUntil(Func<bool> condition)
    {
        for (var i = 0; i < 100 && !condition(); i++)
        {
            Thread.Sleep(50);
            RunPending();
        }

        return condition();
    }
}

/// <summary>
/// Test stand-in for the solution explorer, the file dialogs and the confirmation dialogs of the
/// shell: the add target and the picked file are set by the test, every deletion is confirmed.
/// </summary>
internal class SolutionExplorerStandIn : ISolutionItemPresenter, IFileSystemDialogPresenter, IDeletionConfirmationPresenter,
    IDialogPresenter, IDocumentPresenter
{
    public FolderAsset? AddTarget { get; set; }

    public string? PickedFile { get; set; }

    public List<SolutionItem> Displayed { get; } = [];

    public FolderAsset FindAddTarget() => AddTarget!;
    public void EditSelectedAsset() { }
    public void DisplaySolutionItem(SolutionItem item) => Displayed.Add(item);
    public void PresentSolutionItems(IEnumerable<SolutionItem> list) { }

    public string ShowAddExistingItemDialog() => PickedFile!;
    public ProjectCreationResult ShowCreateProjectWizard() => null!;
    public void ShowImportProjectWizard() { }
    public ProjectCreationResult ShowAddNewProjectWizard(Solution solution) => null!;
    public string ShowAddExistingProjectDialog(Solution solution) => null!;

    public Task<bool> ShowProjectRemovalDialogAsync(Project project) => Task.FromResult(true);
    public Task<bool> ShowFolderDeletionDialogAsync(FolderAsset folder) => Task.FromResult(true);
    public Task<bool> ShowFileDeletionDialogAsync(FileAsset file) => Task.FromResult(true);
    public Task<bool> ShowClassRemovalDialogAsync(DomainClass domainClass) => Task.FromResult(true);
    public Task<bool> ShowAttributeRemovalDialogAsync(DomainAttribute domainAttribute) => Task.FromResult(true);
    public Task<bool> ShowGenericDeletionDialogAsync() => Task.FromResult(true);
    public Task<bool> ShowGenericRemovalDialogAsync() => Task.FromResult(true);

    public string ShowSolutionSelectionDialog() => null!;
    public Task<bool?> ShowModifiedEditorsDialogAsync(IEnumerable<string> names) => Task.FromResult<bool?>(false);
    public ContentDialogResult ShowContentDialog(string message, string? title = null, string? primaryText = null,
        string? secondaryText = null, string? closeText = null) => default;

    public Document ShowDocument(string id) => null!;
    public bool OpenDocument(object documentControl) => false;
    public void ActivateDocument(Document document) { }
    public void CloseDocument(Document document) { }
    public Document GetLastFocusedDocument() => null!;
}
