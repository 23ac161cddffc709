using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Enums;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Referencing.Attributes;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.TranslatableText;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.WorkflowEditor.Properties;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Form;

namespace solroFen.Studio.Web.WorkflowEditor.Strategies;

/// <summary>
/// One element of a form's title, edited as an entry of the form's title list: a static text or
/// the value of an attribute of the form's class. Every edit goes through the title element
/// manager; model changes come back through <see cref="Model_PropertyChanged"/>.
/// </summary>
public class TitleElementViewModel : ObservableObject, IInspectable
{
    private readonly FormViewModel _form;
    private readonly ViewModelFactory _factory;
    private readonly ITitleElementManager _manager;
    private PropertyDefinition[] _properties = [];

    public TitleElementViewModel(TitleElement titleElement, FormViewModel form, ViewModelFactory factory, ITitleElementManager manager)
    {
        Model = titleElement;
        _form = form;
        _factory = factory;
        _manager = manager;

        PropertyChangedEventManager.AddHandler(titleElement, Model_PropertyChanged, string.Empty);
    }

    public TitleElement Model { get; }

    public Entity Entity => Model;

    public string Name => Model.Name;

    public string TypeName => Translations.TitleElement;

    public string Icon => Model.Icon;

    public bool CanBeRenamed => false;

    public PropertyDefinition[] Properties
    {
        get => _properties;
        private set => SetProperty(ref _properties, value);
    }

    public EnumViewModel<TitleElementType> Type { get; private set; } = null!;

    public TranslatableTextViewModel Text { get; private set; } = null!;

    public Reference<ComplexAttribute> Attribute { get; private set; } = null!;

    /// <summary>
    /// Builds the editable values from the model, then the properties. The handlers are attached
    /// after the values are set, so building writes nothing back.
    /// </summary>
    public void Initialize()
    {
        Type = new EnumViewModel<TitleElementType>(t => new EnumItem<TitleElementType>
        {
            Value = t,
            Description = Translations.ResourceManager.GetString(t.ToString())
        });
        Type.SelectedItem = Type.Items.FirstOrDefault(i => i.Value == Model.Type);
        PropertyChangedEventManager.AddHandler(Type, Type_SelectedItemChanged, nameof(EnumViewModel<TitleElementType>.SelectedItem));

        Text = _factory.CreateTranslatableText(Model.Project.Solution);
        Text.Text = Model.Text;
        PropertyChangedEventManager.AddHandler(Text, Text_TextChanged, nameof(TranslatableTextViewModel.Text));

        // Candidates are the attributes of the class bound to the form, read when the selector
        // opens; an unbound form offers none.
        Attribute = new Reference<ComplexAttribute>(new AttributeSelector(
                () => _form.Binding.ReferencedItem?.Attributes ?? Enumerable.Empty<DomainAttribute>()).SelectComplexAttribute,
            Model.Attribute);
        PropertyChangedEventManager.AddHandler(Attribute, Attribute_ReferencedItemChanged, nameof(Reference<ComplexAttribute>.ReferencedItem));

        BuildProperties();
    }

    /// <summary>
    /// The text is offered for a static element, the attribute for an attribute element; a change
    /// of the type rebuilds the properties.
    /// </summary>
    public void BuildProperties()
    {
        List<PropertyDefinition> properties =
        [
            new PropertyDefinition(nameof(Type), Translations.TitleElementType, Translations.TitleElementTypeDescription, "TypeIcon", Translations.General, 0)
        ];

        if (Model.Type == TitleElementType.Attribute)
        {
            properties.Add(new PropertyDefinition(nameof(Attribute), Translations.TitleElementAttribute, Translations.TitleElementAttributeDescription, "AttributeIcon", Translations.General, 1));
        }
        else
        {
            properties.Add(new PropertyDefinition(nameof(Text), Translations.TitleElementText, Translations.TitleElementTextDescription, "LabelIcon", Translations.General, 1));
        }

        Properties = [.. properties];
    }

    private void Type_SelectedItemChanged(object? sender, PropertyChangedEventArgs e)
    {
        _manager.SetType(Model, Type.SelectedItem?.Value ?? TitleElementType.Static);
    }

    private void Text_TextChanged(object? sender, PropertyChangedEventArgs e)
    {
        _manager.SetStaticText(Model, Text.Text);
    }

    private void Attribute_ReferencedItemChanged(object? sender, PropertyChangedEventArgs e)
    {
        _manager.SetAttribute(Model, Attribute.ReferencedItem);
    }

    private void Model_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            case nameof(TitleElement.Name):
                RaisePropertyChanged(nameof(Name));
                break;
            case nameof(TitleElement.Type):
                Type.SelectedItem = Type.Items.FirstOrDefault(i => i.Value == Model.Type);
                BuildProperties();
                break;
            case nameof(TitleElement.Text):
                Text.Text = Model.Text;
                break;
            case nameof(TitleElement.Attribute):
                Attribute.ReferencedItem = Model.Attribute;
                break;
        }
    }
}
