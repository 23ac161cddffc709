/*
 * Creates Less workflow items through the shared creator at a given position with the base name
 * "Less", and deletes them through the remover. Unlike the grid manager, it keeps no state and
 * registers no undo units of its own.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Contract.Managers;

namespace solroFen.Studio.Mobile.Routines.Managers;

public class LessManager : ILessManager
{
    private readonly IMobileWorkflowItemRemover _remover;
    private readonly IWorkflowItemCreator _creator;

    public LessManager(IWorkflowItemCreator creator, IMobileWorkflowItemRemover remover)
    {
        _creator = creator;
        _remover = remover;
    }
    
    public Less CreateLess(Core.Entities.Workflow.Workflow workflow, Point position)
    {
        return _creator.CreateRootItem<Less>(workflow, position, "Less");
    }

    public void DeleteLess(Less less)
    {
        _remover.Remove(less);
    }
}
