using solroFen.Studio.Core.Contract.Docking;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities;

namespace solroFen.Studio.Core.Docking;

/// <summary>
/// Opens the file of an entity in its editor, which becomes the active one, and lets that editor
/// select the entity.
/// </summary>
internal class WorkflowItemPresenter : IWorkflowItemPresenter
{
    private readonly IFileOpener _fileOpener;
    private readonly IDockingManager _dockingManager;

    public WorkflowItemPresenter(IFileOpener fileOpener, IDockingManager dockingManager)
    {
        _fileOpener = fileOpener;
        _dockingManager = dockingManager;
    }

    public async Task PresentItemAsync(EditorEntity entity)
    {
        await _fileOpener.OpenFileAsync(entity.File);

        if (_dockingManager.ActiveEditor?.DataContext is ISelector selector)
        {
            selector.Present(entity);
        }
    }
}
