/*
 * Creates, edits and deletes attribute-switch workflow actions by handing most work to shared
 * workflow services: item creation, generic property changes, removal and case handling each go to
 * the injected service for that job. Only SetClass edits the action directly, and it records its
 * own undo unit and log entry. A new action starts with exactly one case, a default case whose
 * value is "default".
 */
using System;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Undo;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Routines.Properties;

namespace solroFen.Studio.Mobile.Routines.Managers;

[Obsolete("This class is deprecated since version 2.7. It will be removed in Version 2.13.")]
internal class SwitchOnAttributeActionManager : ISwitchOnAttributeActionManager
{
    private readonly IWorkflowItemCreator _creator;
    private readonly IWorkflowItemModifier _modifier;
    private readonly IMobileWorkflowItemRemover _remover;
    private readonly ICaseManager _caseManager;
    private readonly IAttributeLocator _attributeLocator;
    private readonly IWorkflowLogger _logger;

    public SwitchOnAttributeActionManager(IWorkflowItemCreator creator,
        IWorkflowItemModifier modifier,
        IMobileWorkflowItemRemover remover,
        ICaseManager caseManager,
        IAttributeLocator attributeLocator,
        IWorkflowLogger logger)
    {
        _creator = creator;
        _modifier = modifier;
        _remover = remover;
        _caseManager = caseManager;
        _attributeLocator = attributeLocator;
        _logger = logger;
    }

    public SwitchOnAttributeAction CreateSwitchOnAttributeAction(Core.Entities.Workflow.Workflow workflow, Point position)
    {
#pragma warning disable CS0618 // Type or member is obsolete
        // The action is built by the root item creator under the base name "AttributeSwitch". The
        // default case is then added so the switch has a fallback branch from the start, and no
        // other case is created here.
        var action = _creator.CreateRootItem<SwitchOnAttributeAction>(workflow, position, "AttributeSwitch");
        var @case = new Case(action) { Value = "default", IsDefault = true };
#pragma warning restore CS0618 // Type or member is obsolete
        action.Cases.Add(@case);

        return action;
    }

    public void SetClass(SwitchOnAttributeAction action, DomainClass binding)
    {
        // The old binding is captured before the change so the undo closure can restore it. An
        // equal binding returns early, so no empty undo step or log line is recorded.
        var oldBinding = action.Class;
        if (oldBinding == binding)
        {
            return;
        }

        // update main class
        action.Class = binding;

        // update parsed attribute
        action.Attribute = _attributeLocator.LocateEquivalentAttribute(action.Attribute, binding);

        // add to the undo manager
        action.Workflow.UndoManager.Add(new UndoUnit(Translations.SetClass, () =>
        {
            // Undo calls SetClass again with the captured binding. That call re-maps the
            // attribute, records its own unit and logs, rather than restoring the old attribute
            // object directly.
            SetClass(action, oldBinding);
        }));

        _logger.Log(action, $"Set binding of attribute switch '{action}' from '{oldBinding}' to '{binding}'.");
    }

    public void SetAttribute(SwitchOnAttributeAction switchOnAttributeAction, ComplexAttribute attribute)
    {
        // The attribute is set through the generic modifier by property name, so this method adds
        // no undo or log handling of its own.
        _modifier.SetValue(switchOnAttributeAction, nameof(SwitchOnAttributeAction.Attribute), attribute);
    }

    public void DeleteSwitchOnAttributeAction(SwitchOnAttributeAction switchOnAttributeAction)
    {
        _remover.Remove(switchOnAttributeAction);
    }

    public Case CreateCase(SwitchOnAttributeAction switchAction)
    {
        return _caseManager.CreateCase(switchAction);
    }

    public void MoveCase(SwitchOnAttributeAction switchAction, int oldIndex, int newIndex)
    {
        _caseManager.MoveCase(switchAction, oldIndex, newIndex);
    }

    public void DeleteCase(Case switchCase)
    {
        _caseManager.DeleteCase(switchCase);
    }
}
