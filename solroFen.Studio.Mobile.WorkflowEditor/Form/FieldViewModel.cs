/*
 * Presents one form field to the editor and property grid. Each setter hands the change to the
 * field manager instead of writing the model; the edit comes back through Model_PropertyChanged,
 * which raises the matching notifications and, for the attribute, events and custom action, asks
 * the owning form to refresh its preview data or control outputs. The Attribute reference and the
 * model's attribute are kept equal in both directions. Event view models are rebuilt from the
 * model whenever its events change and are exposed as child items.
 */
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Referencing.Attributes;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.WorkflowEditor.Base;
using solroFen.Studio.Mobile.WorkflowEditor.Properties;
using System.Collections.Generic;
using System.ComponentModel;

namespace solroFen.Studio.Mobile.WorkflowEditor.Form;

/// <summary>
/// View model for a field of a form section. <see cref="Attribute"/> binds the field to an
/// attribute of the form's class; the events the field handles are its children and lead on
/// through control edges.
/// </summary>
public class FieldViewModel : MobileWorkflowItemViewModel<Field>
{
    private readonly IFieldManager _manager;
    private string _preview = string.Empty;

    public FieldViewModel(
        MobileWorkflowEditorViewModel editor,
        Field field,
        SectionViewModel section,
        IFieldManager manager)
        : base(editor, field)
    {
        _manager = manager;
        Section = section;

        Attribute = InitializeAttribute(field);
        // The event view models are created here, so a field that already has events exposes them
        // through Items once it is constructed.
        ResetEvents();
    }

    public Field Field => Model;
    public SectionViewModel Section { get; }
    public override string TypeName => Translations.Field;

    public Reference<ComplexAttribute> Attribute { get; }

    public IMobileWorkflowItemViewModel? ChangedEvent { get; private set; }
    public IMobileWorkflowItemViewModel? DynamicEvent { get; private set; }

    /// <summary>
    /// The label of the field is its name.
    /// </summary>
    public string Label
    {
        get => Field.Name;
        // Renaming goes through the manager; Label is announced only when the model then raises
        // its Name change.
        set => _manager.RenameField(Field, value);
    }

    public int Width
    {
        get => Field.Width;
        set => _manager.SetFieldWidth(Field, value);
    }

    public ControlType ControlType
    {
        get => Field.ControlType;
        set => _manager.SetControlType(Field, value);
    }

    public UserInteraction UserInteraction
    {
        get => Field.UserInteraction;
        set => _manager.SetUserInteraction(Field, value);
    }

    public bool HandleChange
    {
        // True exactly when the model has a changed event; the manager adds or removes it, and the
        // resulting ChangedEvent change raises HandleChange.
        get => Field.ChangedEvent != null;
        set => _manager.SetHandleChange(Field, value);
    }

    public bool HasCustomAction
    {
        get => Field.HasCustomAction;
        set => _manager.SetHasCustomAction(Field, value);
    }

    /// <summary>
    /// The value of the bound attribute in the form's preview entity.
    /// </summary>
    public string Preview
    {
        get => _preview;
        private set => SetProperty(ref _preview, value);
    }

    /// <summary>
    /// A field leads on through a control edge of its own only when it has a custom action.
    /// </summary>
    public override bool IsEdgeSource => Field.HasCustomAction;

    public override bool IsEdgeTarget => false;

    /// <summary>
    /// OfType drops the null events, so a field without either event adds nothing, and a field with
    /// only a changed event adds one child.
    /// </summary>
    public override IEnumerable<Core.WorkflowEditor.IWorkflowItemViewModel> Items =>
        base.Items.Concat(new[] { ChangedEvent, DynamicEvent }.OfType<Core.WorkflowEditor.IWorkflowItemViewModel>());

    private Reference<ComplexAttribute> InitializeAttribute(Field field)
    {
        // The picker offers the attributes of the form's class that the project does not exclude;
        // an unbound form offers none.
        var strategy = new ExcludedMobileAttributesValidationStrategy(field.MobileProject);
        // The attribute list is read through a lambda each time the selector invokes it, so a form
        // binding changed after construction is still seen.
        var reference = new Reference<ComplexAttribute>(new AttributeSelector(() => Section.Form.Binding.ReferencedItem?.Attributes ?? [], AttributeType.All, strategy).SelectComplexAttribute, field.Attribute);
        // The handler is attached through the weak event manager and listens only for
        // ReferencedItem changes, which is how a pick in the property grid reaches the model.
        PropertyChangedEventManager.AddHandler(reference, Attribute_ReferencedItemChanged, nameof(reference.ReferencedItem));

        return reference;
    }

    /// <summary>
    /// Shows the value of the bound attribute in the form's preview entity, or a hint when there is
    /// none.
    /// </summary>
    internal void BuildPreview()
    {
        // The attribute's text is the key into the preview entity's attributes. No bound
        // attribute, no preview entity, a missing key or a null value each give the NoPreview
        // text; a present value shows its text, or an empty string if that text is null.
        var key = Attribute.ReferencedItem?.ToString();
        Preview = key != null && Section.Form.PreviewEntity?.Attributes.TryGetValue(key, out var value) == true && value != null
            ? value.ToString() ?? string.Empty
            : Translations.NoPreview;
    }

    private void ResetEvents()
    {
        // New event view models are made on every call, replacing the old ones, and both
        // notifications are raised even when nothing changed.
        ChangedEvent = Field.ChangedEvent == null ? null : Editor.CreateViewModel<ChangedEventViewModel>(Field.ChangedEvent, this);
        DynamicEvent = Field.DynamicEvent == null ? null : Editor.CreateViewModel<DynamicEventViewModel>(Field.DynamicEvent, this);
        RaisePropertyChanged(nameof(ChangedEvent));
        RaisePropertyChanged(nameof(DynamicEvent));
    }

    protected override List<PropertyDefinition> BuildPropertiesOverride()
    {
        var properties = base.BuildPropertiesOverride();

        // Each definition names its property through nameof, so renaming a property above keeps
        // its grid entry linked.
        properties.AddRange(
        [
            new PropertyDefinition(nameof(Attribute), Translations.Attribute, Translations.FieldAttributeDescription, "AttributeIcon", Translations.General, -100, 0),
            new PropertyDefinition(nameof(Label), Translations.Label, Translations.LabelDescription, "LabelIcon", Translations.General, -90, 0),
            new PropertyDefinition(nameof(Width), Translations.FieldWidth, Translations.FieldWidthDescription, "ColumnIcon", Translations.Appearance, 0, 10),
            new PropertyDefinition(nameof(ControlType), Translations.FieldControl, Translations.FieldControlDescription, "FieldIcon", Translations.Appearance, 10, 10),
            new PropertyDefinition(nameof(UserInteraction), Translations.UserInteraction, Translations.UserInteractionDescription, "LockIcon", Translations.Behavior, 0, 20),
            new PropertyDefinition(nameof(HandleChange), Translations.HandleChange, Translations.HandleChangeDescription, "ActionIcon", Translations.Events, 0, 30),
            new PropertyDefinition(nameof(HasCustomAction), Translations.CustomAction, Translations.CustomActionDescription, "ActionIcon", Translations.Events, 10, 30)
        ]);

        return properties;
    }

    private void Attribute_ReferencedItemChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Setting the same attribute from the model changes nothing, so this does not loop.
        if (Attribute.ReferencedItem != Field.Attribute)
        {
            _manager.SetAttribute(Field, Attribute.ReferencedItem);
        }
    }

    protected override void Model_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        base.Model_PropertyChanged(sender!, e);

        switch (e.PropertyName)
        {
            case nameof(Field.Attribute):
                Attribute.ReferencedItem = Field.Attribute;
                Section.Form.UpdatePreviewDataRequirements();
                // The requirement update is not awaited, so this preview uses the entity the form
                // already holds; the form rebuilds every field's preview once the refreshed entity
                // arrives.
                BuildPreview();
                break;
            case nameof(Field.Name):
                RaisePropertyChanged(nameof(Label));
                break;
            case nameof(Field.Width):
            case nameof(Field.ControlType):
            case nameof(Field.UserInteraction):
                // These view model properties share the model's names, so the incoming name is
                // raised unchanged.
                RaisePropertyChanged(e.PropertyName);
                break;
            case nameof(Field.ChangedEvent):
            case nameof(Field.DynamicEvent):
                // The form's outputs list each field's events, so they are recomputed after the
                // new event view models exist.
                ResetEvents();
                RaisePropertyChanged(nameof(HandleChange));
                Section.Form.ResetControlOutputs();
                break;
            case nameof(Field.HasCustomAction):
                RaisePropertyChanged(nameof(HasCustomAction));
                // IsEdgeSource follows HasCustomAction, and the form's outputs include only fields
                // that are edge sources, so those outputs are recomputed.
                Section.Form.ResetControlOutputs();
                break;
        }
    }
}
