/*
 * Turns a button entity into three editable properties shown in the property panel: a translatable
 * heading, an icon reference and a class choice. A handler on each property passes the new value
 * to the manager together with the model. The model-change override writes the matching model
 * value back into the same property. Each handler is attached through PropertyChangedEventManager
 * with a property name, so it runs only when Text, ReferencedItem or SelectedItem changes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using solroFen.Studio.Core.Contract.Enums;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.TranslatableText;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.FontAwesome;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.WorkflowEditor.Properties;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Button;

/// <summary>
/// View model of a button of a bar view or of an entry of a context menu. Every edit goes through
/// the button manager; model changes come back through <see cref="Model_PropertyChanged"/>.
/// </summary>
public class ButtonViewModel : WebWorkflowItemViewModel<Entities.Button>
{
    private readonly IButtonManager _manager;

    /// <param name="parent">The bar view or context menu that holds the button.</param>
    public ButtonViewModel(WebWorkflowEditorViewModel editor, Entities.Button model, IWebWorkflowItemViewModel parent, IButtonManager manager)
        : base(editor, model)
    {
        _manager = manager;
        // Parent is kept as given; it is not checked for null.
        Parent = parent;

        // The editor builds the heading from the button model itself rather than from a plain
        // string.
        Heading = Editor.CreateTranslatableText(model);
        PropertyChangedEventManager.AddHandler(Heading, Heading_TextChanged, nameof(TranslatableTextViewModel.Text));

        // The reference starts at the model's current icon and uses IconSelector's SelectIcon to
        // let the user pick another.
        ButtonIcon = new Reference<FontAwesomeIcon>(new IconSelector().SelectIcon, model.ButtonIcon);
        PropertyChangedEventManager.AddHandler(ButtonIcon, ButtonIcon_ReferencedItemChanged, nameof(Reference<FontAwesomeIcon>.ReferencedItem));

        // The selection is set before the handler is attached, so loading writes nothing back.
        Class = new EnumViewModel<ButtonClass>(c => new EnumItem<ButtonClass> { Value = c, Description = c.ToString() });
        // If no item matches the model's class, the selection stays null.
        Class.SelectedItem = Class.Items.FirstOrDefault(i => i.Value == model.Class);
        PropertyChangedEventManager.AddHandler(Class, Class_SelectedItemChanged, nameof(EnumViewModel<ButtonClass>.SelectedItem));
    }

    public override string TypeName => Translations.Button;

    public override bool CanBeTranslated => true;

    public override bool IsEdgeTarget => false;

    public TranslatableTextViewModel Heading { get; }

    public Reference<FontAwesomeIcon> ButtonIcon { get; }

    public EnumViewModel<ButtonClass> Class { get; }

    protected override List<PropertyDefinition> BuildPropertiesOverride()
    {
        var properties = base.BuildPropertiesOverride();
        // Heading and icon go into the General group in that order, and the class goes into the
        // Appearance group.
        properties.Add(new PropertyDefinition(nameof(Heading), Translations.ButtonName, Translations.ButtonNameDescription, "HeaderIcon", Translations.General, 0));
        properties.Add(new PropertyDefinition(nameof(ButtonIcon), Translations.ButtonIcon, Translations.ButtonIconDescription, "ImageIcon", Translations.General, 1));
        properties.Add(new PropertyDefinition(nameof(Class), Translations.ButtonClass, Translations.ButtonClassDescription, "TypeIcon", Translations.Appearance, 0, 1));
        return properties;
    }

    private void Heading_TextChanged(object? sender, PropertyChangedEventArgs e)
    {
        _manager.SetButtonName(Model, Heading.Text);
    }

    private void ButtonIcon_ReferencedItemChanged(object? sender, PropertyChangedEventArgs e)
    {
        _manager.SetButtonIcon(Model, ButtonIcon.ReferencedItem);
    }

    private void Class_SelectedItemChanged(object? sender, PropertyChangedEventArgs e)
    {
        // A cleared selection is sent as ButtonClass.None rather than as null.
        _manager.SetButtonClass(Model, Class.SelectedItem?.Value ?? ButtonClass.None);
    }

    protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // The base handling runs first; only Name, ButtonIcon and Class are mirrored here, and any
        // other property name falls through the switch.
        base.Model_PropertyChanged(sender, e);

        switch (e.PropertyName)
        {
            case nameof(Entities.Button.Name):
                Heading.Text = Model.Name;
                break;
            case nameof(Entities.Button.ButtonIcon):
                ButtonIcon.ReferencedItem = Model.ButtonIcon;
                break;
            case nameof(Entities.Button.Class):
                // This uses the same lookup as the constructor, so a class with no item in Items
                // clears the selection.
                Class.SelectedItem = Class.Items.FirstOrDefault(i => i.Value == Model.Class);
                break;
        }
    }
}
