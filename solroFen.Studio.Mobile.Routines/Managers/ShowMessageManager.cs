/*
 * Creates, edits and deletes ShowMessage items by delegating to the injected creator, modifier and
 * remover; new items are placed as workflow root items at the given position and named after the
 * type.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Routines.Managers;

internal class ShowMessageManager : IShowMessageManager
{
    private readonly IWorkflowItemCreator _creator;
    private readonly IWorkflowItemModifier _modifier;
    private readonly IMobileWorkflowItemRemover _remover;

    public ShowMessageManager(IWorkflowItemCreator creator,
        IWorkflowItemModifier modifier,
        IMobileWorkflowItemRemover remover)
    {
        _creator = creator;
        _modifier = modifier;
        _remover = remover;
    }

    public ShowMessage CreateShowMessage(Workflow workflow, Point position)
    {
        return _creator.CreateRootItem<ShowMessage>(workflow, position, nameof(ShowMessage));
    }

    public void SetMessage(ShowMessage showMessage, string message)
    {
        // The modifier gets the property by name, taken from the entity type through nameof so a
        // rename stays in step; the message is passed as given.
        _modifier.SetValue(showMessage, nameof(Mobile.Entities.ShowMessage.Message), message);
    }

    public void DeleteShowMessage(ShowMessage showMessage)
    {
        _remover.Remove(showMessage);
    }
}
