/*
 * Creates, edits and deletes Script items by delegating each step to an injected creator, modifier
 * or remover, and keeps no state of its own.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Routines.Managers;

internal class ScriptManager : IScriptManager
{
    private readonly IWorkflowItemCreator _creator;
    private readonly IWorkflowItemModifier _modifier;
    private readonly IMobileWorkflowItemRemover _remover;

    public ScriptManager(IWorkflowItemCreator creator,
        IWorkflowItemModifier modifier,
        IMobileWorkflowItemRemover remover)
    {
        _creator = creator;
        _modifier = modifier;
        _remover = remover;
    }

    public Script CreateScript(Workflow workflow, Point position)
    {
        return _creator.CreateRootItem<Script>(workflow, position, nameof(Script));
    }

    public void SetCode(Script script, string value)
    {
        // The property is named through nameof, so the modifier receives the string Code, and a
        // rename of the property keeps this call in step.
        _modifier.SetValue(script, nameof(Script.Code), value);
    }

    public void DeleteScript(Script script)
    {
        _remover.Remove(script);
    }
}
