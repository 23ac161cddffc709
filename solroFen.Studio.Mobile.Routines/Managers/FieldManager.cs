/*
 * Manages the fields of form sections: it creates them from complex attributes, moves, renames,
 * resizes and deletes them, and switches their attribute, user interaction, change handling and
 * custom action. Private setters follow one pattern. Each one captures the field's current state,
 * applies the new state and registers an undo unit. That unit calls the same setter, or for add
 * and remove its counterpart, with the captured state, so undoing a change records its own redo. A
 * field's "attribute" output exists only while the field has an attribute and either a changed
 * event or a custom action. UpdateOutput keeps the form's output list in field order.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Internal.Messages;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.External;
using solroFen.Studio.Core.Entities.Localization;
using solroFen.Studio.Core.Entities.Undo;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Routines.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using EntityTranslations = solroFen.Studio.Mobile.Entities.Properties.Translations;

namespace solroFen.Studio.Mobile.Routines.Managers;

/// <summary>
/// Simple property changes go to the injected modifier, and deletion goes to the remover.
/// Structural changes are applied directly and recorded in the workflow's undo manager.
/// </summary>
internal class FieldManager(
    IWorkflowItemModifier modifier,
    IMobileWorkflowItemRemover remover,
    INamingScopeManager namingScopeManager,
    ITranslationManager translationManager,
    IMessageBroker broker,
    IWorkflowLogger logger) : IFieldManager
{
    private readonly IWorkflowItemModifier _modifier = modifier;
    private readonly IMobileWorkflowItemRemover _remover = remover;
    private readonly INamingScopeManager _namingScopeManager = namingScopeManager;
    private readonly ITranslationManager _translationManager = translationManager;
    private readonly IMessageBroker _broker = broker;
    private readonly IWorkflowLogger _logger = logger;

    /// <summary>
    /// Each attribute yields one field, appended to the section in input order. Null attributes are
    /// accepted and produce fields without an attribute.
    /// </summary>
    public IEnumerable<Field> CreateFields(Section section, IEnumerable<ComplexAttribute> attributes)
    {
        // An empty input returns an empty sequence without adding an undo unit or a log entry.
        if (!attributes.Any())
        {
            return [];
        }

        var metaData = CreateMetaData(section, attributes);
        metaData.ForEach(m => section.Fields.Add(m.Field));

        // Undo removes exactly these fields. RemoveFields then registers AddFields, so undo and
        // redo keep alternating over the same metadata list.
        section.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateFields, () => RemoveFields(section, metaData)));

        _logger.Log(section, $"Created {metaData.Count} new fields(s) for section '{section}' of form '{section.Form}'.");

        // The projection is lazy over the metadata list, but the fields are already in the section
        // at this point.
        return metaData.Select(m => m.Field);
    }

    /// <summary>
    /// Builds the fields and their optional default-language translations without adding anything
    /// to the section; the caller does that.
    /// </summary>
    private List<FieldMetaData> CreateMetaData(Section section, IEnumerable<ComplexAttribute> attributes)
    {
        var metaData = new List<FieldMetaData>();

        foreach (var a in attributes)
        {
            // The constructor receives the section, but the field is not placed in section.Fields
            // here.
            var field = new Field(section)
            {
                Attribute = a
            };

            // A null attribute gets the base name "Field". The naming scope manager receives the
            // field and this base name, and its result becomes the field's name.
            string name = a == null ? "Field" : a.ToString();
            field.Name = _namingScopeManager.ApplyNamingScope(field, name);

            Translation translation = CreateTranslation(field);

            metaData.Add(new FieldMetaData
            {
                Field = field,
                Translation = translation
            });
        }

        return metaData;
    }

    /// <summary>
    /// Redo path for creation: it appends the fields to the end of the section, re-adds any
    /// translations, and registers an undo that removes them again.
    /// </summary>
    private void AddFields(Section section, List<FieldMetaData> metaData)
    {
        foreach (var m in metaData)
        {
            section.Fields.Add(m.Field);

            if (m.Translation != null)
            {
                _translationManager.AddTranslation(m.Translation.Language, m.Translation);
            }
        }

        section.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateFields, () => RemoveFields(section, metaData)));

        _logger.Log(section, $"Added {metaData.Count} fields(s) to section '{section}' of form '{section.Form}'.");
    }

    /// <summary>
    /// Undo path for creation and addition. It removes the fields and their translations, then
    /// notifies listeners with a single message listing every removed field.
    /// </summary>
    private void RemoveFields(Section section, List<FieldMetaData> metaData)
    {
        // Iterates over a copy of the metadata list, so the loop does not enumerate the captured
        // list directly.
        foreach (var m in metaData.ToList())
        {
            section.Fields.Remove(m.Field);

            if (m.Translation != null)
            {
                _translationManager.RemoveTranslation(m.Translation.Language, m.Translation);
            }
        }

        _broker.Raise(new WorkflowItemsRemovedMessage(metaData.Select(m => m.Field).ToArray<WorkflowItem>()));

        // The inverse re-adds the same metadata, so the same Field instances return on redo.
        section.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateFields, () => AddFields(section, metaData)));

        _logger.Log(section, $"Removed {metaData.Count} fields(s) from section '{section}' of form '{section.Form}'.");
    }

    /// <summary>
    /// Delegates to the modifier; this class adds no undo unit or log entry for renames, widths or
    /// control types.
    /// </summary>
    public void RenameField(Field field, string text)
    {
        _modifier.Rename(field, text);
    }

    public void SetFieldWidth(Field field, int width)
    {
        _modifier.SetValue(field, nameof(Field.Width), width);
    }

    /// <summary>
    /// Does nothing when the value is unchanged. Otherwise every resulting change is wrapped in one
    /// undo group, so a single undo reverts all of it.
    /// </summary>
    public void SetUserInteraction(Field field, UserInteraction userInteraction)
    {
        if (field.UserInteraction != userInteraction)
        {
            field.Workflow.UndoManager.StartGroup();

            _modifier.SetValue(field, nameof(Field.UserInteraction), userInteraction);

            // A label cannot react to input, so change handling and custom action are switched
            // off. Each call is a no-op if already off.
            if (userInteraction == UserInteraction.Label)
            {
                SetHandleChange(field, false);
                SetHasCustomAction(field, false);
            }

            if (userInteraction == UserInteraction.Calculated)
            {
                // Only a calculated field carries a dynamic event. Passing a null edge leaves the
                // new event unconnected, and any edge of the previous event is detached.
                SetDynamicEvent(field, new DynamicEvent(field), null);
            }
            else
            {
                SetDynamicEvent(field, null, null);
            }

            field.Workflow.UndoManager.FinishGroup(Translations.SetValue);
        }
    }

    /// <summary>
    /// Works out the complete target state, including output, edges and custom action, before
    /// applying it through the private overload. Nothing happens when the attribute object is the
    /// same.
    /// </summary>
    public void SetAttribute(Field field, ComplexAttribute attribute)
    {
        if (field.Attribute != attribute)
        {
            Translation translationToAdd = CreateTranslation(field, attribute);

            // An output is needed when the field handles changes, or when it has a custom action
            // and the attribute's last member is a Reference.
            bool createOutput = attribute != null && (field.ChangedEvent is not null || (field.HasCustomAction && attribute.Attributes.LastOrDefault()?.ExternalAttributeType == ExternalAttributeType.Reference));

            // A Reference attribute gets a Boolean port, any other a String port. An existing
            // "attribute" output is reused only if its port type matches. Otherwise a new output
            // without data edges replaces it.
            bool via = attribute?.Attributes.LastOrDefault()?.ExternalAttributeType == ExternalAttributeType.Reference;
            var portType = via ? PortType.Boolean : PortType.String;
            var output = createOutput
                ? (field.Outputs.FirstOrDefault(o => o.Name == "attribute" && o.Type == portType)
                    ?? new Output(field, "attribute", EntityTranslations.FieldAttributeOutputDescription, portType))
                : null;

            DataEdge[] dataEdges = output?.OutgoingDataEdges.ToArray() ?? [];

            // A custom action and its outgoing control edge survive only for Reference attributes.
            // Switching to a plain attribute detaches that edge and clears the flag.
            var fieldEdge = via && field.HasCustomAction ? field.OutgoingControlEdge : null;
            var eventEdge = field.ChangedEvent?.OutgoingControlEdge;

            bool hasCustomAction = via && field.HasCustomAction;

            var controlType = field.ControlType;

            // A null attribute passes a null name, so the field keeps its current name.
            SetAttribute(field, attribute, attribute == null ? null : _namingScopeManager.ApplyNamingScope(field, attribute.ToString()), controlType, translationToAdd, null, hasCustomAction, fieldEdge, eventEdge, output, dataEdges);
        }
    }

    /// <summary>
    /// Applies a full attribute state and registers its inverse. The inverse receives the captured
    /// state with the two translations swapped, so undo removes the translation that was added
    /// here.
    /// </summary>
    private void SetAttribute(Field field, ComplexAttribute attribute, string name, ControlType controlType, Translation translationToAdd, Translation translationToRemove, bool hasCustomAction, ControlEdge fieldEdge, ControlEdge eventEdge, Output output, DataEdge[] dataEdges)
    {
        string currentName = field.Name;
        var currentAttribute = field.Attribute;
        var currentHasCustomAction = field.HasCustomAction;
        var currentFieldEdge = field.OutgoingControlEdge;
        var currentEventEdge = field.ChangedEvent?.OutgoingControlEdge;

        // The current output is taken as the field's first output, whatever its name.
        var currentOutput = field.Outputs.FirstOrDefault();
        var currentDataEdges = currentOutput?.OutgoingDataEdges.ToArray() ?? [];

        var currentControlType = field.ControlType;
        field.Attribute = attribute;

        // A missing attribute or member yields the type's default value.
        var type = attribute?.Attributes.LastOrDefault()?.ExternalAttribute?.AttributeType ?? default;
        // The requested control type is kept only if its SupportedAttributeTypes attribute lists
        // the attribute's type. A control type without that attribute also falls back to
        // Undefined.
        if (controlType.GetAttributeOfType<SupportedAttributeTypesAttribute>()?.Types.Contains(type) != true)
        {
            controlType = ControlType.Undefined;
        }
        field.ControlType = controlType;

        field.HasCustomAction = hasCustomAction;
        if (name != null)
        {
            field.Name = name;
        }

        if (translationToAdd != null)
        {
            _translationManager.AddTranslation(translationToAdd.Language, translationToAdd);
        }
        if (translationToRemove != null)
        {
            _translationManager.RemoveTranslation(translationToRemove.Language, translationToRemove);
        }

        // Rewiring detaches the old edge by clearing its start item and attaches the given one to
        // the field. Undo passes the captured edge back, which restores the connection.
        if (currentFieldEdge != fieldEdge)
        {
            if (currentFieldEdge != null)
            {
                currentFieldEdge.StartItem = null;
            }
            if (fieldEdge != null)
            {
                fieldEdge.StartItem = field;
            }
        }

        if (currentEventEdge != eventEdge)
        {
            if (currentEventEdge != null)
            {
                currentEventEdge.StartItem = null;
            }
            if (eventEdge != null)
            {
                // The event edge is attached to the field's changed event as it stands, because
                // this method never replaces that event.
                eventEdge.StartItem = field.ChangedEvent;
            }
        }

        // Must run after the field state is set, because output placement reads the form's field
        // order.
        UpdateOutput(field, output, dataEdges, currentOutput, currentDataEdges);

        field.Workflow.UndoManager.Add(new UndoUnit(Translations.SetAttribute, () => SetAttribute(field, currentAttribute, currentName, currentControlType, translationToRemove, translationToAdd, currentHasCustomAction, currentFieldEdge, currentEventEdge, currentOutput, currentDataEdges)));

        if (attribute == null)
        {
            _logger.Log(field, $"Reset attribute for field '{field}' of form '{field.Form}'.");
        }
        else
        {
            _logger.Log(field, $"Set attribute for field '{currentName}' of form '{field.Form}' from '{currentAttribute}' to '{attribute}'.");
        }
    }

    public void SetControlType(Field field, ControlType controlType)
    {
        _modifier.SetValue(field, nameof(Field.ControlType), controlType);
    }

    /// <summary>
    /// Returns null unless the solution has a default language and the attribute's first member has
    /// a non-blank print name. The label is the attribute's string form, and the text is that print
    /// name.
    /// </summary>
    private Translation CreateTranslation(Field field, ComplexAttribute attribute = null)
    {
        if (attribute == null)
        {
            attribute = field.Attribute;
        }

        Language defaultLanguage = field.Solution.Languages.FirstOrDefault(l => l.IsDefault);

        // For a null attribute the lifted comparison gives false, not an exception.
        bool haveMemberShip = attribute?.Attributes.Length > 0;
        bool haveExternalAttribute = haveMemberShip && !string.IsNullOrWhiteSpace(attribute?.Attributes[0].ExternalAttributePrintName);

        if (defaultLanguage != null && haveMemberShip && haveExternalAttribute)
        {
            string label = attribute?.ToString() ?? string.Empty;
            string translation = attribute?.Attributes[0].ExternalAttributePrintName;
            return _translationManager.CreateTranslation(defaultLanguage, label, translation);
        }

        return null;
    }

    /// <summary>
    /// Returns early when the presence of a changed event already matches the request. Enabling
    /// creates a new event; disabling passes null.
    /// </summary>
    public void SetHandleChange(Field field, bool handleChange)
    {
        if ((field.ChangedEvent != null) == handleChange)
        {
            return;
        }

        var changed = handleChange ? new ChangedEvent(field) : null;

        // The output is needed while an attribute is set and the field has either a changed event
        // or a custom action. Here an existing "attribute" output is reused whatever its port
        // type.
        bool createOutput = field.Attribute != null && (changed is not null || field.HasCustomAction);

        bool via = field.Attribute?.Attributes.LastOrDefault()?.ExternalAttributeType == ExternalAttributeType.Reference;
        var portType = via ? PortType.Boolean : PortType.String;
        var output = createOutput
            ? (field.Outputs.FirstOrDefault(o => o.Name == "attribute") ?? new Output(field, "attribute", EntityTranslations.FieldAttributeOutputDescription, portType))
            : null;

        var dataEdges = output?.OutgoingDataEdges.ToArray() ?? [];

        // The null edge leaves a new event unconnected. When disabling, it detaches the old
        // event's edge, which the undo unit reconnects.
        SetHandleChange(field, changed, null, output, dataEdges);
    }

    /// <summary>
    /// Also serves as its own undo. It swaps the event, rewires the event edge, updates the output,
    /// and records the captured previous state.
    /// </summary>
    private void SetHandleChange(Field field, ChangedEvent changedEvent, ControlEdge edge, Output output, DataEdge[] dataEdges)
    {
        var currentChangedEvent = field.ChangedEvent;
        var currentEdge = currentChangedEvent?.OutgoingControlEdge;

        var currentOutput = field.Outputs.FirstOrDefault();
        var currentDataEdges = currentOutput?.OutgoingDataEdges.ToArray() ?? [];

        field.ChangedEvent = changedEvent;

        if (currentEdge != edge)
        {
            if (currentEdge != null)
            {
                currentEdge.StartItem = null;
            }
            if (edge != null)
            {
                edge.StartItem = changedEvent;
            }
        }

        UpdateOutput(field, output, dataEdges, currentOutput, currentDataEdges);

        field.Workflow.UndoManager.Add(new UndoUnit(Translations.SetValue, () => SetHandleChange(field, currentChangedEvent, currentEdge, currentOutput, currentDataEdges)));

        _logger.Log(field, $"Set handle change for field '{field}' of form '{field.Form}' from '{currentChangedEvent}' to '{changedEvent}'.");
    }

    /// <summary>
    /// Returns early if the flag already has the requested value. The output rule matches
    /// SetHandleChange, with the new flag standing in for the current one.
    /// </summary>
    public void SetHasCustomAction(Field field, bool hasCustomAction)
    {
        if (field.HasCustomAction == hasCustomAction)
        {
            return;
        }

        bool createOutput = field.Attribute != null && (field.ChangedEvent is not null || hasCustomAction);
        bool via = field.Attribute?.Attributes.LastOrDefault()?.ExternalAttributeType == ExternalAttributeType.Reference;
        var portType = via ? PortType.Boolean : PortType.String;
        var output = createOutput
            ? (field.Outputs.FirstOrDefault(o => o.Name == "attribute") ?? new Output(field, "attribute", EntityTranslations.FieldAttributeOutputDescription, portType))
            : null;

        var dataEdges = output?.OutgoingDataEdges.ToArray() ?? [];

        SetHasCustomAction(field, hasCustomAction, null, output, dataEdges);
    }

    /// <summary>
    /// A null edge from the public path means enabling leaves the field without an outgoing control
    /// edge, and disabling detaches the existing one.
    /// </summary>
    private void SetHasCustomAction(Field field, bool hasCustomAction, ControlEdge edge, Output output, DataEdge[] dataEdges)
    {
        bool currentValue = field.HasCustomAction;
        var currentEdge = field.OutgoingControlEdge;
        var currentOutput = field.Outputs.FirstOrDefault();
        var currentDataEdges = currentOutput?.OutgoingDataEdges.ToArray() ?? [];

        field.HasCustomAction = hasCustomAction;
        if (currentEdge != edge)
        {
            if (currentEdge != null)
            {
                currentEdge.StartItem = null;
            }
            if (edge != null)
            {
                edge.StartItem = field;
            }
        }

        UpdateOutput(field, output, dataEdges, currentOutput, currentDataEdges);

        field.Workflow.UndoManager.Add(new UndoUnit(Translations.SetValue, () => SetHasCustomAction(field, currentValue, currentEdge, currentOutput, currentDataEdges)));

        _logger.Log(field, $"Set has custom action for field '{field}' of form '{field.Form}' from '{currentValue}' to '{hasCustomAction}'.");
    }

    /// <summary>
    /// Has no early return. It always records an undo unit, even when both old and new events are
    /// null.
    /// </summary>
    private void SetDynamicEvent(Field field, DynamicEvent dynamicEvent, ControlEdge edge)
    {
        var currentDynamicEvent = field.DynamicEvent;
        var currentEdge = currentDynamicEvent?.OutgoingControlEdge;

        field.DynamicEvent = dynamicEvent;
        if (currentEdge != edge)
        {
            if (currentEdge != null)
            {
                currentEdge.StartItem = null;
            }
            if (edge != null)
            {
                edge.StartItem = dynamicEvent;
            }
        }

        field.Workflow.UndoManager.Add(new UndoUnit(Translations.SetValue, () => SetDynamicEvent(field, currentDynamicEvent, currentEdge)));
    }

    /// <summary>
    /// Does nothing when the output object is unchanged. A removed output is taken out of the form
    /// and its data edges lose their start port. An added one takes over the given data edges.
    /// </summary>
    private static void UpdateOutput(Field field, Output output, DataEdge[] dataEdges, Output currentOutput, DataEdge[] currentDataEdges)
    {
        if (currentOutput != output)
        {
            if (currentOutput != null)
            {
                field.Form.Outputs.Remove(currentOutput);
                currentDataEdges.ToList().ForEach(e => e.StartPort = null);
            }
            if (output != null)
            {
                // Inserts before the output of the next field in form order that has any output,
                // or appends. Example: fields A, B, C where only C has an output at index 0.
                // Adding A's output skips B and inserts at 0, ahead of C's.
                var nextField = field.Form.Fields.SkipWhile(f => f != field).Skip(1).FirstOrDefault(f => f.Outputs.Any());
                int index = nextField != null ? field.Form.Outputs.IndexOf(nextField.Outputs.First()) : field.Form.Outputs.Count;
                field.Form.Outputs.Insert(index, output);
                dataEdges.ToList().ForEach(e => e.StartPort = output);
            }
        }
    }

    /// <summary>
    /// Ignores a move to the current position and any index outside 0 to the target section's
    /// count. Undo moves the field back to its recorded section and index.
    /// </summary>
    public void MoveField(Field field, Section section, int index)
    {
        var currentSection = field.Section;
        int currentIndex = currentSection.Fields.IndexOf(field);

        if (currentSection == section && currentIndex == index)
        {
            return;
        }

        // The upper bound is inclusive, so index equal to the count appends when moving into
        // another section.
        if (index < 0 || index > section.Fields.Count)
        {
            return;
        }

        if (currentSection != section)
        {
            field.Section.Fields.Remove(field);
            section.Fields.Insert(index, field);
            field.Section = section;

            _logger.Log(field, $"Moved field '{field}' from section '{currentSection}' position {currentIndex} to section '{field.Section}' position {index} in form '{field.Form}'.");
        }
        else
        {
            // Within one section the target is clamped to the last position. Example: with three
            // fields, moving the first to index 3 becomes Move(0, 2).
            field.Section.Fields.Move(currentIndex, Math.Min(index, field.Section.Fields.Count - 1));

            _logger.Log(field, $"Moved field '{field}' in section '{field.Section}' of form '{field.Form}' from position {currentIndex} to position {index}.");
        }

        // The output moves after the field, because its new position is derived from the updated
        // field order.
        MoveOutput(field);

        field.Workflow.UndoManager.Add(new UndoUnit(Translations.MoveField, () => MoveField(field, currentSection, currentIndex)));
    }

    /// <summary>
    /// Places the field's output at the field's position among the form's fields that have outputs.
    /// Example: outputs on A and C, and C moved before A, puts C's output at index 0.
    /// </summary>
    private void MoveOutput(Field field)
    {
        var output = field.Outputs.FirstOrDefault();
        if (output == null)
        {
            return;
        }

        int outputIndex = field.Form.Outputs.IndexOf(output);
        int toIndex = field.Form.Fields.Where(f => f.Outputs.Any()).ToList().IndexOf(field);

        field.Form.Outputs.Move(outputIndex, toIndex);
    }

    /// <summary>
    /// Removal, including any undo handling it performs, is left entirely to the remover.
    /// </summary>
    public void DeleteField(Field field)
    {
        _remover.Remove(field);
    }
}
