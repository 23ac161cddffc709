/*
 * Manages the setters of an attribute-value action. Each setter pairs a domain attribute with an
 * input data port in the action's Inputs, and the code keeps those ports in the same order as
 * Setters. Each edit made here adds an undo unit to the workflow's undo manager. That unit's
 * callback does the reverse edit and then adds its own inverse, so undo and redo alternate through
 * the same private methods. Removals raise a WorkflowItemsRemovedMessage, and each step is logged.
 * Changes to the class and the inline value go to the generic modifier, and deletion goes to the
 * remover.
 */
using System.Collections.Generic;
using System.Linq;
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Undo;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Routines.Properties;

namespace solroFen.Studio.Mobile.Routines.Managers;

internal class AttributeValueActionManager(IWorkflowItemModifier modifier, IMobileWorkflowItemRemover remover, ITypeToNaturalLanguageConverter typeConverter, IMessageBroker broker, IWorkflowLogger logger) : IAttributeValueActionManager
{
    private readonly IWorkflowItemModifier _modifier = modifier;
    private readonly IMobileWorkflowItemRemover _remover = remover;
    private readonly ITypeToNaturalLanguageConverter _typeConverter = typeConverter;
    private readonly IMessageBroker _broker = broker;
    private readonly IWorkflowLogger _logger = logger;

    public void SetClass(AttributeValueAction attributeValueAction, DomainClass binding)
    {
        _modifier.SetValue(attributeValueAction, nameof(attributeValueAction.Class), binding);
    }

    /// <summary>
    /// Builds one setter and one input per attribute, then adds a single undo unit that removes
    /// them all. The returned sequence is a lazy projection over the metadata list.
    /// </summary>
    public IEnumerable<Setter> CreateSetters(AttributeValueAction action, IEnumerable<DomainAttribute> attributes)
    {
        var metaData = CreateMetaData(action, attributes);
        var undoTitle = Translations.CreateSetters;
        // The undo closure captures this exact metadata list, so undo removes the same Setter and
        // Input instances, and a later redo re-adds them.
        action.Workflow.UndoManager.Add(new UndoUnit(undoTitle, () => RemoveSetters(action, metaData)));
        // An empty attribute sequence still adds an undo unit and logs a count of 0.
        _logger.Log(action, $"Created {metaData.Count} new setter(s) for action '{action}'.");
        return metaData.Select(m => m.Setter);
    }

    /// <summary>
    /// Each new setter is appended to the end of Setters and its input to the end of Inputs, so new
    /// ports follow all existing ones and keep the order rule. The input is named after the
    /// attribute's Name.
    /// </summary>
    private static List<SetterMetaData> CreateMetaData(AttributeValueAction action, IEnumerable<DomainAttribute> attributes)
    {
        var metaData = new List<SetterMetaData>();
        foreach (var attribute in attributes)
        {
            var setter = new Setter(action)
            {
                Attribute = attribute
            };
            action.Setters.Add(setter);
            var input = new Input(
                setter,
                setter.Attribute.Name,
                Entities.Properties.Translations.SetterInputDescription,
                PortType.InputData);
            action.Inputs.Add(input);
            metaData.Add(new SetterMetaData
            {
                Setter = setter,
                Input = input
            });
        }

        return metaData;
    }

    /// <summary>
    /// Redo path of RemoveSetters. It re-appends the setters and inputs at the end of both lists,
    /// not at their former positions, and registers the removal as the next undo.
    /// </summary>
    private void AddSetters(AttributeValueAction attributeValueAction, List<SetterMetaData> metaData)
    {
        foreach (var metaDataItem in metaData)
        {
            attributeValueAction.Setters.Add(metaDataItem.Setter);
            attributeValueAction.Inputs.Add(metaDataItem.Input);
        }

        var undoTitle = Translations.CreateSetters;
        attributeValueAction.Workflow.UndoManager.Add(new UndoUnit(undoTitle, () => RemoveSetters(attributeValueAction, metaData)));
        _logger.Log(attributeValueAction, $"Added {metaData.Count} setter(s) to action '{attributeValueAction}'.");
    }

    private void RemoveSetters(AttributeValueAction action, List<SetterMetaData> metaData)
    {
        // Iterates over a copy of the metadata list. The same list object is then handed to the
        // AddSetters closure for redo.
        foreach (var metaDataItem in metaData.ToList())
        {
            action.Setters.Remove(metaDataItem.Setter);
            action.Inputs.Remove(metaDataItem.Input);
        }

        // Listeners get the setters that were removed, so they can drop anything that refers to
        // them.
        _broker.Raise(new WorkflowItemsRemovedMessage([.. metaData.Select(m => m.Setter)]));
        var undoTitle = Translations.CreateSetters;
        action.Workflow.UndoManager.Add(new UndoUnit(undoTitle, () => AddSetters(action, metaData)));
        _logger.Log(action, $"Removed {metaData.Count} setter(s) from action '{action}'.");
    }

    /// <summary>
    /// Does nothing if the attribute is unchanged. A null attribute creates no input, so the setter
    /// ends up with no port. Otherwise the new input is named from the attribute's ToString().
    /// </summary>
    public void SetAttribute(Setter setter, DomainAttribute attribute)
    {
        if (setter.Attribute == attribute)
            return;

        var input = attribute == null ? null : new Input(setter, attribute.ToString(), Entities.Properties.Translations.SetterInputDescription, PortType.InputData);
        SetAttribute(setter, attribute, input, []);
    }
    
    /// <summary>
    /// Shared by the public call and its own undo. It swaps the setter's current attribute, input
    /// and incoming edges for the given ones, and registers the captured previous values as the
    /// inverse call.
    /// </summary>
    private void SetAttribute(Setter setter, DomainAttribute attribute, Input input, List<DataEdge> edges)
    {
        var actionName = _typeConverter.Convert(setter.AttributeValueAction.GetType());
        var settterName = setter.ToString();
        var currentAttribute = setter.Attribute;
        var currentInput = setter.Inputs.FirstOrDefault();
        // The edges are snapshotted before they are detached below, so undo can reconnect them to
        // the old input.
        var currentEdges = currentInput?.IncomingDataEdges.ToList() ?? [];
        if (currentInput != null)
        {
            // Clears each edge's end port over a copy of the edge list, then removes the old input
            // from the action.
            currentInput.IncomingDataEdges.ToList().ForEach(e => e.EndPort = null);
            setter.AttributeValueAction.Inputs.Remove(currentInput);
        }

        setter.Attribute = attribute;
        if (input != null)
        {
            // Finds the next setter after this one that owns an input. The new input goes just
            // before that setter's input, which keeps Inputs in Setters order. For example, with
            // setters A (port a), B (none) and C (port c), Inputs is [a, c]. Giving B an attribute
            // finds C at index 1, so Inputs becomes [a, b, c]. If no later setter has a port, the
            // input is appended.
            var nextInputSetter = setter.AttributeValueAction.Setters
                .SkipWhile(s => s != setter)
                .Skip(1)
                .FirstOrDefault(s => s.Inputs.Any());
            var index = nextInputSetter != null ? setter.AttributeValueAction.Inputs.IndexOf(nextInputSetter.Inputs.First()) : setter.AttributeValueAction.Inputs.Count;
            setter.AttributeValueAction.Inputs.Insert(index, input);
            // Reattaches the supplied edges to the new input. The public call passes an empty
            // list, and undo passes the edges captured earlier.
            edges.ToList().ForEach(e => e.EndPort = input);
        }

        var undoTitle = Translations.SetAttribute;
        setter.Workflow.UndoManager.Add(new UndoUnit(undoTitle, () => SetAttribute(setter, currentAttribute, currentInput, currentEdges)));

        if (attribute == null)
            _logger.Log(setter, $"Reset attribute for setter '{settterName}' of {actionName} '{setter.AttributeValueAction}'.");
        else
            _logger.Log(setter, $"Set attribute for setter '{settterName}' of {actionName} '{setter.AttributeValueAction}' from '{currentAttribute}' to '{attribute}'.");
    }

    public void SetValue(Setter setter, string value)
    {
        _modifier.SetValue(setter, nameof(setter.InlineValue), value);
    }

    /// <summary>
    /// Ignores equal or out-of-range indices. The port shift is computed before the move, because
    /// the helper reads setters at their pre-move positions. Undo is the same move with the indices
    /// swapped.
    /// </summary>
    public void MoveSetter(AttributeValueAction attributeValueAction, int oldIndex, int newIndex)
    {
        if (oldIndex == newIndex)
            return;
        if (oldIndex < 0 || oldIndex >= attributeValueAction.Setters.Count)
            return;
        if (newIndex < 0 || newIndex >= attributeValueAction.Setters.Count)
            return;

        var actionTypeName = _typeConverter.Convert(attributeValueAction.GetType());
        var setter = attributeValueAction.Setters[oldIndex];
        var indexChange = GetSetterPortIndexChange(attributeValueAction, oldIndex, newIndex);
        attributeValueAction.Setters.Move(oldIndex, newIndex);
        MovePort(attributeValueAction, setter, indexChange);
        var undoTitle = Translations.MoveSetter;
        attributeValueAction.Workflow.UndoManager.Add(new UndoUnit(undoTitle, () => MoveSetter(attributeValueAction, newIndex, oldIndex)));
        _logger.Log(setter, $"Moved setter '{setter}' in {actionTypeName} '{attributeValueAction}' from position {oldIndex} to position {newIndex}.");
    }

    /// <summary>
    /// Counts how many setters that own an input the moved setter passes over. The count is
    /// positive when moving down and negative when moving up. For oldIndex 1 to newIndex 3, it
    /// looks at setters 2 and 3, giving +2 if both have ports. For 3 to 1, it looks at setters 1
    /// and 2 and negates the count.
    /// </summary>
    private static int GetSetterPortIndexChange(AttributeValueAction attributeValueAction, int oldIndex, int newIndex)
    {
        var indexChange = 0;
        var start = System.Math.Min(oldIndex, newIndex);
        var stop = System.Math.Max(oldIndex, newIndex);
        var moveStart = oldIndex == start ? start + 1 : start;
        var moveOffset = stop - start;
        foreach (var movedSetter in attributeValueAction.Setters.Skip(moveStart).Take(moveOffset))
        {
            if (movedSetter.Inputs.Any())
                indexChange++;
        }
        if (oldIndex > newIndex)
            indexChange = -indexChange;

        return indexChange;
    }

    /// <summary>
    /// Shifts the setter's port within the action's Inputs by the computed offset. It does nothing
    /// if the setter has no attribute, no port, or a zero offset.
    /// </summary>
    private void MovePort(AttributeValueAction action, Setter setter, int indexChange)
    {
        if (setter.Attribute == null)
            return;
        if (indexChange == 0)
            return;
        var port = setter.Inputs.FirstOrDefault();
        if (port == null)
            return;
        var portIndex = action.Inputs.IndexOf(port);
        var offsetIndex = portIndex + indexChange;
        action.Inputs.Move(portIndex, offsetIndex);
    }

    public void DeleteSetter(Setter setter)
    {
        _remover.Remove(setter);
    }
}
