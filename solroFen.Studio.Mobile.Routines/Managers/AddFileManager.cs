/*
 * Creates add-file items as root items of a workflow at a given position and deletes them,
 * delegating both to the injected creator and remover without further logic.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Routines.Managers;

internal class AddFileManager : IAddFileManager
{
    private readonly IWorkflowItemCreator _creator;
    private readonly IMobileWorkflowItemRemover _remover;

    public AddFileManager(IWorkflowItemCreator creator, IMobileWorkflowItemRemover remover)
    {
        _creator = creator;
        _remover = remover;
    }

    public AddFile CreateAddFile(Studio.Core.Entities.Workflow.Workflow workflow, Point position)
    {
        // The item's type name is supplied as the third argument to the creator.
        return _creator.CreateRootItem<AddFile>(workflow, position, nameof(AddFile));
    }

    public void DeleteAddFile(AddFile addFile)
    {
        _remover.Remove(addFile);
    }
}
