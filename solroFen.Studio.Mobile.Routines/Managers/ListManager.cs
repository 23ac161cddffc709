/*
 * Edits workflow list items: it creates them with default ports, changes binding and mode, and
 * sets template, accent case, check box and label values. Single property writes go to the
 * modifier by property name. Binding, mode, accent case and check box changes are done here. Each
 * of these pushes an undo unit whose action calls the same method with the captured earlier state,
 * so running an undo adds a new unit, and each writes a log line. Deleting a whole list goes to
 * the remover, and removing an accent case is announced through the broker.
 */
using System.Linq;

namespace solroFen.Studio.Mobile.Routines.Managers;

internal class ListManager : Contract.Managers.IListManager
{
    private readonly Core.Contract.Workflow.IWorkflowItemCreator _creator;
    private readonly Core.Contract.Workflow.IWorkflowItemModifier _modifier;
    private readonly Contract.IMobileWorkflowItemRemover _remover;
    private readonly Core.Contract.Workflow.IAttributeLocator _attributeLocator;
    private readonly Core.Contract.Services.IMessageBroker _broker;
    private readonly Core.Contract.Workflow.IWorkflowLogger _logger;

    public ListManager(Core.Contract.Workflow.IWorkflowItemCreator creator,
        Core.Contract.Workflow.IWorkflowItemModifier modifier,
        Contract.IMobileWorkflowItemRemover remover,
        Core.Contract.Workflow.IAttributeLocator attributeLocator,
        Core.Contract.Services.IMessageBroker broker,
        Core.Contract.Workflow.IWorkflowLogger logger)
    {
        _creator = creator;
        _modifier = modifier;
        _remover = remover;
        _attributeLocator = attributeLocator;
        _broker = broker;
        _logger = logger;
    }

    public Entities.List CreateList(Core.Entities.Workflow.Workflow workflow, Core.Contract.Point position)
    {
        var list = _creator.CreateRootItem<Entities.List>(workflow, position, nameof(Entities.List));
        // SetMode finds this port by the name "attribute" and the EntityLinkAttribute type, and
        // finds the output below by "selectedEntity". If these names change, SetMode will not find
        // these ports and will build new ones instead of reusing them.
        list.Inputs.Add(new Entities.Input(list, "attribute", Entities.Properties.Translations.ListListAttributeDescription, Entities.PortType.EntityLinkAttribute));
        list.Inputs.Add(new Entities.Input(list, "constraint", Entities.Properties.Translations.ListConstraintDescription, Entities.PortType.Expression));
        list.Outputs.Add(new Entities.Output(list, "selectedEntity", Entities.Properties.Translations.ListSelectedEntityDescription, Entities.PortType.Entity));
        list.Search.IsEnabled = true;
        return list;
    }

    public void SetClass(Entities.List list, Core.Entities.Domain.DomainClass binding)
    {
        var currentBinding = list.Binding;

        // Assigning the same binding returns before any undo unit or log entry is created.
        if (currentBinding == binding)
        {
            return;
        }

        list.Binding = binding;
        // The accent attribute is mapped onto the new class by the locator. Undo does not restore
        // the stored value. It calls SetClass with the old binding, which maps the attribute again
        // through the locator.
        list.Template.ColorAccentAttribute = _attributeLocator.LocateEquivalentAttribute(list.Template.ColorAccentAttribute, binding);

        // currentBinding was read before the assignment, so the undo action rebinds to the earlier
        // class.
        list.Workflow.UndoManager.Add(new Core.Entities.Undo.UndoUnit(Properties.Translations.SetClass, () =>
        {
            SetClass(list, currentBinding);
        }));

        _logger.Log(list, $"Set binding of list '{list}' from '{currentBinding}' to '{binding}'.");
    }

    /// <summary>
    /// Like the other one-line setters, this passes the target and property name to the modifier
    /// and adds no undo unit or log entry in this class.
    /// </summary>
    public void SetOrderBy(Entities.List list, string orderBy)
    {
        _modifier.SetValue(list, nameof(Entities.List.OrderBy), orderBy);
    }

    public void SetSearchEnabled(Entities.List list, bool enabled)
    {
        _modifier.SetValue(list.Search, nameof(Entities.Capability.IsEnabled), enabled);
    }

    public void SetMode(Entities.List list, Entities.ListMode mode)
    {
        // The mode is unchanged, so the method returns without rewiring, undo or log.
        if (list.Mode == mode)
        {
            return;
        }

        // Only List mode keeps the outgoing control edge. Any other mode passes null, so the
        // private overload detaches the current edge.
        var edge = mode == Entities.ListMode.List
            ? list.OutgoingControlEdge
            : default;

        // Both attribute variants are resolved on every call: an existing port of the matching
        // type is reused, otherwise a new one is built. After a switch to another mode, the old
        // port has been removed, so switching back builds a fresh port with no edges.
        var attribute = list.Inputs.FirstOrDefault(i => i.Name == "attribute" && i.Type == Entities.PortType.EntityLinkAttribute)
            ?? new Entities.Input(list, "attribute", Entities.Properties.Translations.ListListAttributeDescription, Entities.PortType.EntityLinkAttribute);

        var reference = list.Inputs.FirstOrDefault(i => i.Name == "attribute" && i.Type == Entities.PortType.Reference)
            ?? new Entities.Input(list, "attribute", Entities.Properties.Translations.ListReferenceAttributeDescription, Entities.PortType.Reference);

        var input = mode == Entities.ListMode.List
            ? attribute
            : reference;

        // The edges are copied to an array so the set is fixed before the private overload rewires
        // ports.
        var attributeEdges = input.IncomingDataEdges.ToArray();

        var selectedEntity = list.Outputs.FirstOrDefault(o => o.Name == "selectedEntity")
            ?? new Entities.Output(list, "selectedEntity", Entities.Properties.Translations.ListSelectedEntityDescription, Entities.PortType.Entity);

        var output = mode == Entities.ListMode.List
            ? selectedEntity
            : default;

        // Outside List mode there is no selectedEntity output, so there are no edges to move.
        var selectedEntityEdges = output?.OutgoingDataEdges.ToArray() ?? [];

        SetMode(list, mode, edge, input, attributeEdges, output, selectedEntityEdges);
    }

    /// <summary>
    /// Applies the given edge, attribute port and output, and first records the list's present ones
    /// for undo. Undo passes the same port objects and edge arrays back, which reattaches the old
    /// edges to the old ports.
    /// </summary>
    private void SetMode(Entities.List list, Entities.ListMode mode, Entities.ControlEdge edge, Entities.Input attribute, Entities.DataEdge[] attributeEdges, Entities.Output selectedEntity, Entities.DataEdge[] selectedEntityEdges)
    {
        var currentMode = list.Mode;
        var currentEdge = list.OutgoingControlEdge;
        var currentSelectedEntity = list.Outputs.FirstOrDefault(o => o.Name == "selectedEntity");
        var currentAttribute = list.Inputs.FirstOrDefault(i => i.Name == "attribute");
        // Unlike the public overload, this lookup matches by name alone, so it finds the attribute
        // port of either type.
        var currentAttributeEdges = currentAttribute?.IncomingDataEdges.ToArray() ?? [];
        var currentSelectedEntityEdges = currentSelectedEntity?.OutgoingDataEdges.ToArray() ?? [];

        list.Mode = mode;

        // For example, List to another mode: edge is null and currentEdge is the old edge, so only
        // the old edge loses its start item. Undo passes that edge back and sets its start to the
        // list again.
        if (edge != currentEdge)
        {
            if (currentEdge is not null)
            {
                currentEdge.StartItem = default;
            }

            if (edge is not null)
            {
                edge.StartItem = list;
            }
        }

        if (currentAttribute != attribute)
        {
            if (currentAttribute is not null)
            {
                // The old port is removed, and its edges lose their end item before the new port
                // is inserted.
                list.Inputs.Remove(currentAttribute);
            }

            currentAttributeEdges.ToList().ForEach(e =>
            {
                e.EndItem = default;
            });

            if (attribute is not null)
            {
                // Inserting at index 0 keeps the attribute port first among the inputs.
                list.Inputs.Insert(0, attribute);
            }

            attributeEdges.ToList().ForEach(e =>
            {
                // EndPort is pointed at the new port. For edges detached by an earlier call, this
                // is what links them to the restored port again.
                e.EndPort = attribute;
            });
        }

        if (currentSelectedEntity != selectedEntity)
        {
            if (currentSelectedEntity is not null)
            {
                list.Outputs.Remove(currentSelectedEntity);
            }

            currentSelectedEntityEdges.ToList().ForEach(e =>
            {
                e.StartItem = default;
            });

            if (selectedEntity is not null)
            {
                // The output goes in at index 0, in the same way as the attribute input.
                list.Outputs.Insert(0, selectedEntity);
            }

            selectedEntityEdges.ToList().ForEach(e =>
            {
                e.StartPort = selectedEntity;
            });
        }

        // The undo unit captures all six current values, so one undo restores mode, edge, ports
        // and edge links together.
        list.Workflow.UndoManager.Add(new Core.Entities.Undo.UndoUnit(Properties.Translations.SetValue, () =>
        {
            SetMode(list, currentMode, currentEdge, currentAttribute, currentAttributeEdges, currentSelectedEntity, currentSelectedEntityEdges);
        }));

        _logger.Log(list, $"Set mode of list '{list}' from '{currentMode}' to '{list.Mode}'.");
    }

    public void SetTemplateType(Entities.List list, Entities.ListTemplateType type)
    {
        _modifier.SetValue(list.Template, nameof(Entities.ListTemplate.Type), type);
    }

    public void SetImageType(Entities.List list, Entities.ImageType imageType)
    {
        _modifier.SetValue(list.Template, nameof(Entities.ListTemplate.ImageType), imageType);
    }

    public void SetTemplateIcon(Entities.List list, Core.Entities.FontAwesomeIcon icon)
    {
        _modifier.SetValue(list.Template, nameof(Entities.ListTemplate.TemplateIcon), icon);
    }

    public void SetColorAccentAttribute(Entities.List list, Core.Entities.Domain.ComplexAttribute attribute)
    {
        _modifier.SetValue(list.Template, nameof(Entities.ListTemplate.ColorAccentAttribute), attribute);
    }

    public Entities.TemplateColorAccentCase CreateColorAccentCase(Entities.List list)
    {
        var colorAccentCase = new Entities.TemplateColorAccentCase(list.Template);
        list.Template.ColorAccentCases.Add(colorAccentCase);

        // The undo for creation is plain removal, which itself records a reinsertion unit.
        colorAccentCase.Workflow.UndoManager.Add(new Core.Entities.Undo.UndoUnit(Properties.Translations.CreateColorAccentCase, () =>
        {
            RemoveColorAccentCase(list, colorAccentCase);
        }));

        _logger.Log(list, $"Created new color accent case for list '{list}'.");

        return colorAccentCase;
    }

    public void MoveColorAccentCase(Entities.List list, int oldIndex, int newIndex)
    {
        if (oldIndex == newIndex)
        {
            return;
        }

        // An index out of range returns quietly, with no move, undo or log.
        if (oldIndex < 0 || oldIndex >= list.Template.ColorAccentCases.Count)
        {
            return;
        }

        if (newIndex < 0 || newIndex >= list.Template.ColorAccentCases.Count)
        {
            return;
        }

        var colorAccentCase = list.Template.ColorAccentCases[oldIndex];
        list.Template.ColorAccentCases.Move(oldIndex, newIndex);

        // The undo swaps the indexes. For example, a move from 0 to 2 in three cases is undone by
        // moving from 2 to 0, which restores the earlier order.
        list.Workflow.UndoManager.Add(new Core.Entities.Undo.UndoUnit(Properties.Translations.MoveColorAccentCase, () =>
        {
            MoveColorAccentCase(list, newIndex, oldIndex);
        }));

        _logger.Log(list, $"Moved color accent case '{colorAccentCase}' in list '{list}' from position {oldIndex} to position {newIndex}.");
    }

    /// <summary>
    /// Called only from the undo of RemoveColorAccentCase. It accepts an index equal to Count so
    /// that the last case can be appended back.
    /// </summary>
    private void InsertColorAccentCase(Entities.List list, Entities.TemplateColorAccentCase colorAccentCase, int index)
    {
        if (index < 0 || index > list.Template.ColorAccentCases.Count)
        {
            return;
        }

        list.Template.ColorAccentCases.Insert(index, colorAccentCase);

        list.Workflow.UndoManager.Add(new Core.Entities.Undo.UndoUnit(Properties.Translations.CreateColorAccentCase, () =>
        {
            RemoveColorAccentCase(list, colorAccentCase);
        }));

        _logger.Log(list, $"Added color accent case '{colorAccentCase}' to list '{list}'.");
    }

    public void RemoveColorAccentCase(Entities.List list, Entities.TemplateColorAccentCase colorAccentCase)
    {
        // The index is read before removal, so the undo puts the case back at the same position.
        var index = list.Template.ColorAccentCases.IndexOf(colorAccentCase);
        list.Template.ColorAccentCases.Remove(colorAccentCase);

        list.Workflow.UndoManager.Add(new Core.Entities.Undo.UndoUnit(Properties.Translations.CreateColorAccentCase, () =>
        {
            InsertColorAccentCase(list, colorAccentCase, index);
        }));

        // The removed case is announced through the broker after the undo unit is recorded.
        var message = new Core.Contract.Messages.WorkflowItemsRemovedMessage([colorAccentCase]);
        _broker.Raise(message);
        _logger.Log(list, $"Removed color accent case '{colorAccentCase}' from list '{list}'.");
    }

    public void SetColorAccentCaseValue(Entities.TemplateColorAccentCase colorAccentCase, string value)
    {
        _modifier.SetValue(colorAccentCase, nameof(Entities.TemplateColorAccentCase.Value), value);
    }

    public void SetColorAccentCaseColor(Entities.TemplateColorAccentCase colorAccentCase, Core.Entities.Color color)
    {
        _modifier.SetValue(colorAccentCase, nameof(Entities.TemplateColorAccentCase.Color), color);
    }

    /// <summary>
    /// Removal of the whole list, with its undo and messages, is left to the remover.
    /// </summary>
    public void DeleteList(Entities.List list)
    {
        _remover.Remove(list);
    }

    public void SetCheckBoxAttribute(Entities.TemplateCheckBox checkBox, Core.Entities.Domain.ComplexAttribute attribute)
    {
        _modifier.SetValue(checkBox, nameof(Entities.TemplateCheckBox.Attribute), attribute);
    }

    public void SetCheckBoxReadonly(Entities.TemplateCheckBox checkBox, bool isReadOnly)
    {
        if (checkBox.IsReadOnly == isReadOnly)
        {
            return;
        }

        // Read-only and show-select-all are kept from both being true. For example, if
        // ShowSelectAll is true and read-only is switched on, ShowSelectAll becomes false;
        // otherwise it keeps its value.
        var showSelectAll = isReadOnly && checkBox.ShowSelectAll
            ? false
            : checkBox.ShowSelectAll;

        SetCheckBoxValue(checkBox, isReadOnly, showSelectAll);
    }

    public void SetCheckBoxShowSelectAll(Entities.TemplateCheckBox checkBox, bool showSelectAll)
    {
        if (checkBox.ShowSelectAll == showSelectAll)
        {
            return;
        }

        // This is the mirror rule: turning show-select-all on clears IsReadOnly if it was set.
        var isReadOnly = showSelectAll && checkBox.IsReadOnly
            ? false
            : checkBox.IsReadOnly;

        SetCheckBoxValue(checkBox, isReadOnly, showSelectAll);
    }

    /// <summary>
    /// Both flags are written together so that one undo unit restores the pair. For example,
    /// turning read-only on also clears ShowSelectAll, and a single undo brings both back. A log
    /// line is written only for each flag that actually changed.
    /// </summary>
    private void SetCheckBoxValue(Entities.TemplateCheckBox checkBox, bool isReadOnly, bool showSelectAll)
    {
        var currentReadOnly = checkBox.IsReadOnly;
        var currentShowSelectAll = checkBox.ShowSelectAll;
        checkBox.IsReadOnly = isReadOnly;
        checkBox.ShowSelectAll = showSelectAll;

        checkBox.Workflow.UndoManager.Add(new Core.Entities.Undo.UndoUnit(Properties.Translations.SetValue, () =>
        {
            SetCheckBoxValue(checkBox, currentReadOnly, currentShowSelectAll);
        }));

        if (checkBox.IsReadOnly != currentReadOnly)
        {
            _logger.Log(checkBox.Workflow, $"Set is read only of template check box of list '{checkBox.List}' from {currentReadOnly} to {checkBox.IsReadOnly}.");
        }

        if (checkBox.ShowSelectAll != currentShowSelectAll)
        {
            _logger.Log(checkBox.Workflow, $"Set show select all of template check box of list '{checkBox.List}' from {currentShowSelectAll} to {checkBox.ShowSelectAll}.");
        }
    }

    public void SetLabelValue(Entities.TemplateLabel label, string value)
    {
        _modifier.SetValue(label, nameof(Entities.TemplateLabel.Value), value);
    }

    public void SetLabelIsBold(Entities.TemplateLabel label, bool value)
    {
        _modifier.SetValue(label, nameof(Entities.TemplateLabel.IsBold), value);
    }

    public void SetLabelIsHighlighted(Entities.TemplateLabel label, bool value)
    {
        _modifier.SetValue(label, nameof(Entities.TemplateLabel.IsHighlighted), value);
    }
}
