/*
 * Edits the cases of a switch action: creation, value changes, reordering and deletion. Creation
 * and moves are applied to action.Cases directly and register undo units. Each undo callback does
 * the reverse operation and registers its own inverse, so InsertCase and RemoveCase alternate.
 * Value changes go to the generic modifier, and deletion goes to the remover. Removal raises a
 * WorkflowItemsRemovedMessage, and every operation is logged.
 */
using System.Linq;
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Undo;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Routines.Properties;

namespace solroFen.Studio.Mobile.Routines.Managers;

internal class CaseManager(IWorkflowItemModifier modifier, IMobileWorkflowItemRemover remover, INamingScopeManager namingScopeManager, IMessageBroker broker, IWorkflowLogger logger) : ICaseManager
{
    private readonly IWorkflowItemModifier _modifier = modifier;
    private readonly IMobileWorkflowItemRemover _remover = remover;
    private readonly INamingScopeManager _namingScopeManager = namingScopeManager;
    private readonly IMessageBroker _broker = broker;
    private readonly IWorkflowLogger _logger = logger;

    public Case CreateCase(SwitchAction action)
    {
        var switchCase = new Case(action);
        // A new case goes just before the first default case, so a default stays after it, or is
        // appended if there is none. For example, with [x, y, default] the index is 2, and Cases
        // becomes [x, y, new, default].
        var defaultCase = action.Cases.Where(c => c.IsDefault).FirstOrDefault();
        var index = defaultCase == null ? action.Cases.Count : action.Cases.IndexOf(defaultCase);
        action.Cases.Insert(index, switchCase);
        // The value is set after insertion, using the naming scope with NewCase as the base text.
        switchCase.Value = _namingScopeManager.ApplyNamingScope(switchCase, Translations.NewCase);
        var undoTitle = Translations.CreateCase;
        // The insertion index is captured so that a redo after undo puts the case back at the same
        // position.
        action.Workflow.UndoManager.Add(new UndoUnit(undoTitle, () => RemoveCase(switchCase, action, index)));
        _logger.Log(action, $"Created new case '{switchCase}' for attribute switch '{action}'.");
        return switchCase;
    }

    /// <summary>
    /// Redo path of RemoveCase. Inserts at the stored index, which must still be within the range
    /// of Cases at that time.
    /// </summary>
    private void InsertCase(Case switchCase, SwitchAction switchAction, int index)
    {
        switchAction.Cases.Insert(index, switchCase);
        var undoTitle = Translations.CreateCase;
        switchAction.Workflow.UndoManager.Add(new UndoUnit(undoTitle, () => RemoveCase(switchCase, switchAction, index)));
        _logger.Log(switchCase, $"Added case '{switchCase}' to attribute switch '{switchAction}'.");
    }

    /// <summary>
    /// Undo path of creation. Removes the case, registers re-insertion at the same index, and
    /// notifies listeners.
    /// </summary>
    private void RemoveCase(Case switchCase, SwitchAction switchAction, int index)
    {
        switchAction.Cases.Remove(switchCase);
        var undoTitle = Translations.CreateCase;
        switchAction.Workflow.UndoManager.Add(new UndoUnit(undoTitle, () => InsertCase(switchCase, switchAction, index)));
        _broker.Raise(new WorkflowItemsRemovedMessage(switchCase));
        _logger.Log(switchCase, $"Removed case '{switchCase}' from attribute switch '{switchAction}'.");
    }

    public void SetValue(Case switchCase, string value)
    {
        _modifier.SetValue(switchCase, nameof(switchCase.Value), value);
    }

    /// <summary>
    /// Ignores equal or out-of-range indices. Undo moves the case back by swapping the two indices.
    /// </summary>
    public void MoveCase(SwitchAction action, int currentIndex, int newIndex)
    {
        if (currentIndex == newIndex)
            return;
        if (currentIndex < 0 || currentIndex >= action.Cases.Count)
            return;
        if (newIndex < 0 || newIndex >= action.Cases.Count)
            return;

        var switchCase = action.Cases[currentIndex];
        action.Cases.Move(currentIndex, newIndex);
        var undoTitle = Translations.MoveCase;
        action.Workflow.UndoManager.Add(new UndoUnit(undoTitle, () => MoveCase(action, newIndex, currentIndex)));
        _logger.Log(action, $"Moved case '{switchCase}' in attribute switch '{action}' from position {currentIndex} to position {newIndex}.");
    }

    public void DeleteCase(Case switchCase)
    {
        _remover.Remove(switchCase);
    }
}
