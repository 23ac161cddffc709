/*
 * Creates text-view workflow items at a given position under the base name "TextView" through the
 * shared root item creator, and deletes them through the mobile item remover. The manager holds no
 * state beyond these two services.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Routines.Managers;

internal class TextViewManager : ITextViewManager
{
    private readonly IWorkflowItemCreator _creator;
    private readonly IMobileWorkflowItemRemover _remover;

    public TextViewManager(IWorkflowItemCreator creator, IMobileWorkflowItemRemover remover)
    {
        _creator = creator;
        _remover = remover;
    }

    public TextView CreateTextView(Core.Entities.Workflow.Workflow workflow, Point position)
    {
        return _creator.CreateRootItem<TextView>(workflow, position, "TextView");
    }

    public void DeleteTextView(TextView textView)
    {
        _remover.Remove(textView);
    }
}
