/*
 * Presents one form section and keeps its Fields list in step with the section model's Fields
 * collection in both directions. Model changes come in through Model_FieldsChanged, which adds or
 * removes field view models. Direct changes to Fields, such as reordering or dragging between
 * sections, go out through ItemsChanged as form manager calls. Two flags stop each direction from
 * reacting to the changes the other one causes, and a static list carries a removed field from one
 * section's Remove event to the next Add event. Heading text and the model's Name are mirrored
 * into each other.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Input;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Referencing.Attributes;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.TranslatableText;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.Menus;
using solroFen.Studio.Core.WorkflowEditor;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.WorkflowEditor.Properties;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Form;

public class SectionViewModel : WebWorkflowItemViewModel<Section>
{
#region Fields

    private readonly IFormManager _manager;
    private bool _isSynchronizingCollectionFromModel;
    private bool _isSynchronizingCollectionFromViewModel;
    /// <summary>
    /// Static, so it is shared by every SectionViewModel: a Remove in one section stores the
    /// removed view models here, and the next Add in any section uses the first of them.
    /// </summary>
    private static List<FieldViewModel>? _pendingDragDropField;

#endregion

#region Properties

    public FormViewModel Form { get; }

    public ObservableCollection<FieldViewModel> Fields { get; } = new();

    public override string TypeName => Translations.Section;

    public override bool IsEdgeSource => false;

    public override bool IsEdgeTarget => false;

    public override string Icon => "SectionIcon";

    public override bool CanBeTranslated => true;

    public TranslatableTextViewModel Heading { get; }

    /// <inheritdoc />
    public override IEnumerable<IWorkflowItemViewModel> Items => base.Items.Concat(Fields);

    public ICommand NewFieldCommand { get; }

#endregion

#region Constructors

    public SectionViewModel(WebWorkflowEditorViewModel editor, Section model, FormViewModel form, IFormManager manager)
        : base(editor, model)
    {
        _manager = manager;
        this.Form = form;

        // Both handlers are registered before ResetFields. The initial fill runs with the model
        // flag set, so ItemsChanged ignores it.
        CollectionChangedEventManager.AddHandler(Fields, ItemsChanged);
        CollectionChangedEventManager.AddHandler(model.Fields, Model_FieldsChanged);

        NewFieldCommand = new Command(CreateAndSelectFields);
        Heading = InitializeHeading();

        ResetFields();
    }

#endregion

#region Methods

    private TranslatableTextViewModel InitializeHeading()
    {
        TranslatableTextViewModel heading = Editor.CreateTranslatableText(Model);

        PropertyChangedEventManager.AddHandler(heading, Heading_TextChanged, nameof(TranslatableTextViewModel.Text));

        return heading;
    }

    protected override List<MenuDefinition> BuildContextMenuInternal()
    {
        List<MenuDefinition> list = base.BuildContextMenuInternal();

        list.AddRange(
        [
            new("Section.CreateField", Translations.CreateFieldAccessText, null!, "Pit.Studio.Web.CreateField", "FieldIcon",
                "0_General", 0)
        ]);

        return list;
    }

    /// <inheritdoc />
    protected override List<PropertyDefinition> BuildPropertiesOverride()
    {
        List<PropertyDefinition> list = base.BuildPropertiesOverride();

        list.Add(new ListPropertyDefinition("Fields", Translations.Fields, Translations.FieldsDescription,
            MoveField, CreateAndSelectFields, RemoveField, "SectionIcon")
        {
            Items =
            [
                new PropertyDefinition("Attribute", Translations.Attribute, Translations.FieldAttributeDescription,
                    "AttributeIcon"),
                new PropertyDefinition("Label", Translations.Name, Translations.LabelDescription, "LabelIcon")
            ]
        });

        return list;
    }

    public void CreateAndSelectFields()
    {
        // Takes a snapshot of the bound class's attributes, or an empty array when the form has no
        // bound class.
        IEnumerable<DomainAttribute> AttributeList() => Form.Binding.ReferencedItem?.Attributes.ToArray()
                                                        ?? Array.Empty<DomainAttribute>();

        // The flag mask keeps every attribute type except Read.
        SelectResult<ComplexAttribute> attributeCollection = new AttributeSelector(AttributeList,
                AttributeType.All & ~AttributeType.Read)
            .SelectComplexAttribute();

        if (attributeCollection.Result.Any())
        {
            // Each created field is mapped to its view model in Fields. Fields that have no view
            // model yet are dropped by OfType, so only fields already mirrored get selected.
            IEnumerable<FieldViewModel> viewModels = _manager
                                                     .CreateFields(Model, [.. attributeCollection.Result])
                                                     .Select(f => Fields.FirstOrDefault(i => i.Model == f))
                                                     .OfType<FieldViewModel>();
            Editor.SelectRange(viewModels);
        }
    }

    private void MoveField(int oldIndex, int newIndex)
    {
        // The index from the list property is applied to Model.Fields, which assumes Fields and
        // Model.Fields share one order.
        _manager.MoveField(Model.Fields[oldIndex], Model, newIndex);
    }

    /// <summary>
    /// Only the model is changed here; Fields changes only when Model.Fields raises a change.
    /// </summary>
    private void RemoveField(object field)
    {
        if (field is FieldViewModel viewModel)
        {
            _manager.DeleteField(viewModel.Model);
        }
    }

    private void Heading_TextChanged(object? sender, PropertyChangedEventArgs e)
    {
        _manager.RenameSection(Model, Heading.Text);
    }

    /// <inheritdoc />
    protected override void Model_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        base.Model_PropertyChanged(sender, e);

        // Together with Heading_TextChanged, this keeps Heading.Text and Model.Name in step in
        // both directions.
        if (e.PropertyName == nameof(Model.Name))
        {
            Heading.Text = Model.Name;
        }
    }

    /// <summary>
    /// Ignored while ItemsChanged is sending a Fields change to the manager, so the resulting model
    /// change is not mirrored back a second time.
    /// </summary>
    private void Model_FieldsChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        if (_isSynchronizingCollectionFromViewModel)
        {
            return;
        }

        _isSynchronizingCollectionFromModel = true;

        switch (e.Action)
        {
            case NotifyCollectionChangedAction.Add:
            case NotifyCollectionChangedAction.Remove:
            case NotifyCollectionChangedAction.Replace:
            {
                // Calls the Field overload, which only removes a view model. If the view model is
                // already gone, as after a drag out of this section, nothing happens.
                e.OldItems?.OfType<Field>().ToList().ForEach(f => RemoveField(f));
                e.NewItems?.OfType<Field>().ToList().ForEach(f => AddField(f, e.NewStartingIndex));
                break;
            }

            case NotifyCollectionChangedAction.Move:
                Fields.Move(e.OldStartingIndex, e.NewStartingIndex);
                break;

            case NotifyCollectionChangedAction.Reset:
                ResetFields();
                break;
        }

        _isSynchronizingCollectionFromModel = false;
    }

    private void ResetFields()
    {
        _isSynchronizingCollectionFromModel = true;
        Fields.Clear();

        Model.Fields.ToList().ForEach(f => AddField(f));

        _isSynchronizingCollectionFromModel = false;
    }

    private void AddField(Field field, int? index = null)
    {
        // Allows at most one view model per field: if one exists it is kept and the index is
        // ignored.
        FieldViewModel? fieldViewModel = Fields.FirstOrDefault(f => f.Model == field);

        if (fieldViewModel is not null)
        {
            return;
        }

        fieldViewModel = Editor.CreateViewModel<FieldViewModel>(field, this);

        Fields.Insert(index ?? Fields.Count, fieldViewModel);
    }

    private void RemoveField(Field field)
    {
        FieldViewModel? fieldViewModel = Fields.FirstOrDefault(f => f.Model == field);
        if (fieldViewModel is not null)
        {
            Fields.Remove(fieldViewModel);
        }
    }

    /// <summary>
    /// Updates the current <see cref="ICollection" /> on special
    /// cases, defined by the type of change applied by <see cref="ObservableCollection{T}" />.
    /// </summary>
    /// <param name="sender">The sender event instance.</param>
    /// <param name="e">The event arguments.</param>
    private void ItemsChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        if (_isSynchronizingCollectionFromModel)
        {
            return;
        }

        _isSynchronizingCollectionFromViewModel = true;

        // A Move is sent to the manager using the model item at the old index, which assumes both
        // lists had one order before the move. Replace and Reset are not sent to the model at all.
        if (e.Action == NotifyCollectionChangedAction.Move)
        {
            _manager.MoveField(Model.Fields[e.OldStartingIndex], Model, e.NewStartingIndex);
        }
        else if (e.Action == NotifyCollectionChangedAction.Remove)
        {
            // A Remove leaves the model untouched; the removed view models are kept so that a
            // following Add can move their field into the target section.
            _pendingDragDropField = e.OldItems?.OfType<FieldViewModel>().ToList();
        }
        else if (e.Action == NotifyCollectionChangedAction.Add)
        {
            // An Add with no pending field, such as one that did not follow a Remove, leaves the
            // model unchanged.
            FieldViewModel? f = _pendingDragDropField?.FirstOrDefault();

            if (f is not null)
            {
                // Moves the field's model into this section at the drop index, then clears the
                // pending list so it is used only once. For example, dropping a field at position
                // 2 calls MoveField(field, this section's model, 2).
                _manager.MoveField(f.Model, Model, e.NewStartingIndex);
                _pendingDragDropField = null;
            }
        }

        _isSynchronizingCollectionFromViewModel = false;
    }

#endregion
}
