/*
 * Links a form field's model to the property grid and to the form preview. The constructor builds
 * the Label, Attribute, ColorAttribute and ControlType view models from the model's current values
 * before it attaches their change handlers. Each handler then forwards a user's change to
 * IFormManager, and the Width and HelpText setters do the same. When the manager changes the
 * model, Model_PropertyChanged copies the new value back into those view models or raises the
 * matching property. A change of the attribute or the colour attribute also makes the section's
 * form refresh which preview data it needs, and rebuilds this field's preview strings.
 */
using System.ComponentModel;
using System.Linq;
using solroFen.Studio.Core.Contract.Enums;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Referencing.Attributes;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.TranslatableText;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.External;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Routines;
using solroFen.Studio.Web.WorkflowEditor.Properties;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Form;

/// <summary>
/// View model of a field of a form section. Every edit goes through the form manager; model
/// changes come back through <see cref="Model_PropertyChanged"/>. The preview shows the value of
/// the field's attribute in the form's preview entity.
/// </summary>
public class FieldViewModel : WebWorkflowItemViewModel<Field>
{
    private readonly IFormManager _manager;
    /// <summary>
    /// Builds the key under which BuildPreview looks up the colour value in the preview entity,
    /// from the field's attribute and colour attribute.
    /// </summary>
    private readonly ColorAttributeConverter _converter;
    /// <summary>
    /// These "-" values stay until BuildPreview runs, and the constructor runs it only when the
    /// form already has a preview entity.
    /// </summary>
    private string _previewValue = "-";
    private string _previewColor = "-";

    public FieldViewModel(WebWorkflowEditorViewModel editor, Field model, SectionViewModel section, IFormManager manager, ColorAttributeConverter converter)
        : base(editor, model)
    {
        _manager = manager;
        _converter = converter;
        Section = section;

        Label = Editor.CreateTranslatableText(model);
        // The weak event manager lets Label raise changes without keeping this view model alive.
        // Only Text changes are forwarded, as renames of the field.
        PropertyChangedEventManager.AddHandler(Label, Label_TextChanged, nameof(TranslatableTextViewModel.Text));

        // Candidates are the attributes of the class bound to the form, read when the selector
        // opens; an unbound form offers none.
        Attribute = new Reference<ComplexAttribute>(new AttributeSelector(
                () => Section.Form.Binding.ReferencedItem?.Attributes ?? Enumerable.Empty<DomainAttribute>(),
                AttributeType.All & ~AttributeType.Read).SelectComplexAttribute, model.Attribute);
        // This is registered after the reference is set to model.Attribute, so the initial value
        // is not sent back to the manager.
        PropertyChangedEventManager.AddHandler(Attribute, Attribute_ReferencedItemChanged, nameof(Reference<ComplexAttribute>.ReferencedItem));

        // Colour candidates are the attributes of the class that owns the last attribute of the
        // field's path.
        ColorAttribute = new Reference<ComplexAttribute>(new AttributeSelector(
                () => Attribute.ReferencedItem?.Attributes.LastOrDefault()?.OwningClass?.Attributes.ToArray() ?? Enumerable.Empty<DomainAttribute>(),
                AttributeType.Icon).SelectComplexAttribute, model.ColorAttribute);
        // The selector above reads Attribute.ReferencedItem each time it opens, so the colour
        // candidates follow the chosen attribute. The list is empty when there is no attribute,
        // when its path has no attributes, or when the last attribute has no owning class.
        PropertyChangedEventManager.AddHandler(ColorAttribute, ColorAttribute_ReferencedItemChanged, nameof(Reference<ComplexAttribute>.ReferencedItem));

        // Each enum value is shown with the resource string named after it.
        // ResourceManager.GetString gives null for a name with no resource, which leaves that item
        // without a description.
        ControlType = new EnumViewModel<ControlType>(c => new EnumItem<ControlType>
        {
            Value = c,
            Description = Translations.ResourceManager.GetString(c.ToString())
        });
        // FirstOrDefault gives null when the model's value has no item. The handler is attached on
        // the next line, so this first selection does not reach the manager.
        ControlType.SelectedItem = ControlType.Items.FirstOrDefault(i => i.Value == model.ControlType);
        PropertyChangedEventManager.AddHandler(ControlType, ControlType_SelectedItemChanged, nameof(EnumViewModel<ControlType>.SelectedItem));

        // A field created after the form's preview was loaded shows its value at once.
        if (Section.Form.PreviewEntity is { } entity)
        {
            BuildPreview(entity);
        }
    }

    public SectionViewModel Section { get; }

    public override string TypeName => Translations.Field;

    public override bool IsEdgeSource => false;

    public override bool IsEdgeTarget => false;

    public override bool CanBeTranslated => true;

    public TranslatableTextViewModel Label { get; }

    public Reference<ComplexAttribute> Attribute { get; }

    public Reference<ComplexAttribute> ColorAttribute { get; }

    public EnumViewModel<ControlType> ControlType { get; }

    public int Width
    {
        get => Model.Width;
        // The setter only asks the manager. The getter and the grid show the new value once the
        // manager updates Model and Model_PropertyChanged raises Width.
        set => _manager.SetWidth(Model, value);
    }

    public string HelpText
    {
        get => Model.HelpText;
        set => _manager.SetHelpText(Model, value);
    }

    /// <summary>
    /// The value of the field's attribute in the preview entity; "-" when there is none.
    /// </summary>
    public string PreviewValue
    {
        get => _previewValue;
        private set => SetProperty(ref _previewValue, value);
    }

    /// <summary>
    /// The value of the field's colour attribute in the preview entity; "-" when there is none.
    /// </summary>
    public string PreviewColor
    {
        get => _previewColor;
        private set => SetProperty(ref _previewColor, value);
    }

    protected override System.Collections.Generic.List<PropertyDefinition> BuildPropertiesOverride()
    {
        var properties = base.BuildPropertiesOverride();
        properties.Add(new PropertyDefinition(nameof(Attribute), Translations.Attribute, Translations.FieldAttributeDescription, "AttributeIcon", Translations.General, 0));
        properties.Add(new PropertyDefinition(nameof(ControlType), Translations.FieldControl, Translations.FieldControlDescription, "TypeIcon", Translations.General, 1));
        // The grid limits Width to 1 through 12, but the Width setter itself passes any value on
        // to the manager.
        properties.Add(new PropertyDefinition(nameof(Width), Translations.FieldWidth, Translations.FieldWidthDescription, "WidthIcon", Translations.Appearance, 0, 1) { MinValue = 1, MaxValue = 12 });
        properties.Add(new PropertyDefinition(nameof(HelpText), Translations.HelpText, Translations.HelpTextDescription, "HelpIcon", Translations.Appearance, 1, 1));
        properties.Add(new PropertyDefinition(nameof(ColorAttribute), Translations.ColorAttribute, Translations.FieldColorAttributeDescription, "AttributeIcon", Translations.ColorAccentCategory, 0, 3));
        return properties;
    }

    /// <summary>
    /// Shows the values of the field's attribute and colour attribute in the given entity.
    /// </summary>
    internal void BuildPreview(ExternalEntity? entity)
    {
        object? value = null;
        // The attribute's string form is the key into the entity's attribute values.
        var key = Model.Attribute?.ToString();
        // Each miss gives "-": no entity, no attribute, no such key, or a null stored value. A
        // stored 42 shows as "42".
        PreviewValue = entity is not null && key is not null && entity.Attributes.TryGetValue(key, out value) ? value?.ToString() ?? "-" : "-";

        object? color = null;
        // A colour key exists only when both attributes are set; otherwise PreviewColor falls back
        // to "-" below.
        var colorKey = Model.Attribute is not null && Model.ColorAttribute is not null ? _converter.ConvertColorAttribute(Model.Attribute, Model.ColorAttribute) : null;
        PreviewColor = entity is not null && colorKey is not null && entity.Attributes.TryGetValue(colorKey, out color) ? color?.ToString() ?? "-" : "-";
    }

    private void Label_TextChanged(object? sender, PropertyChangedEventArgs e)
    {
        // The manager renames the field, and the new Model.Name comes back through
        // Model_PropertyChanged, which writes it into Label.Text.
        _manager.RenameField(Model, Label.Text);
    }

    private void Attribute_ReferencedItemChanged(object? sender, PropertyChangedEventArgs e)
    {
        _manager.SetAttribute(Model, Attribute.ReferencedItem);
    }

    private void ColorAttribute_ReferencedItemChanged(object? sender, PropertyChangedEventArgs e)
    {
        _manager.SetColorAttribute(Model, ColorAttribute.ReferencedItem);
    }

    private void ControlType_SelectedItemChanged(object? sender, PropertyChangedEventArgs e)
    {
        // A cleared selection sends default(ControlType), the enum's zero value.
        _manager.SetControlType(Model, ControlType.SelectedItem?.Value ?? default);
    }

    protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // The base handler runs first for every change; this switch covers only the field's own
        // properties.
        base.Model_PropertyChanged(sender, e);

        switch (e.PropertyName)
        {
            case nameof(Field.Name):
                Label.Text = Model.Name;
                break;
            case nameof(Field.Attribute):
                Attribute.ReferencedItem = Model.Attribute;
                // The form requests the new attribute's values for its preview.
                Section.Form.UpdatePreviewDataRequirements();
                // The preview is rebuilt after the requirements are updated. If the current
                // preview entity holds no value under the new key, the preview shows "-".
                BuildPreview(Section.Form.PreviewEntity);
                break;
            case nameof(Field.ColorAttribute):
                ColorAttribute.ReferencedItem = Model.ColorAttribute;
                Section.Form.UpdatePreviewDataRequirements();
                BuildPreview(Section.Form.PreviewEntity);
                break;
            case nameof(Field.ControlType):
                // This is the same lookup as in the constructor, so a value with no item clears
                // the selection.
                ControlType.SelectedItem = ControlType.Items.FirstOrDefault(i => i.Value == Model.ControlType);
                break;
            case nameof(Field.Width):
                // Width and HelpText read straight from Model, so raising the name is enough to
                // refresh them.
                RaisePropertyChanged(nameof(Width));
                break;
            case nameof(Field.HelpText):
                RaisePropertyChanged(nameof(HelpText));
                break;
        }
    }
}
