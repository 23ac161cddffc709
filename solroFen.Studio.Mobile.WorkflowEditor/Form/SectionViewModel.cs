/*
 * Mirrors one form section's fields as FieldViewModels in both directions. Model changes arrive in
 * Model_FieldsChanged and are applied to Fields; edits made directly to Fields, such as a drag and
 * drop in the editor, arrive in ItemsChanged and are turned into manager moves. The two
 * _isSynchronizing flags mark which side started a change, so neither handler echoes the other's
 * edits. Heading text and Section.Name are kept in step: heading edits rename through the manager,
 * and model renames are written back to the heading.
 */
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Referencing.Attributes;
using solroFen.Studio.Core.Contract.TranslatableText;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Menus;
using solroFen.Studio.Core.WorkflowEditor;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.WorkflowEditor.Base;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Mobile.WorkflowEditor.Properties;

namespace solroFen.Studio.Mobile.WorkflowEditor.Form;

public class SectionViewModel : MobileWorkflowItemViewModel<Section>
{
    private readonly IFormManager _manager;
    /// <summary>
    /// True while this class edits Fields because of a model change; ItemsChanged then does
    /// nothing.
    /// </summary>
    private bool _isSynchronizingCollectionFromModel;
    /// <summary>
    /// True while a view-side change is pushed to the manager; Model_FieldsChanged then skips the
    /// resulting model event, since Fields already shows it.
    /// </summary>
    private bool _isSynchronizingCollectionFromViewModel;
    /// <summary>
    /// Static, so it is shared by every section: a Remove in one section's Fields is held here
    /// until an Add in any section turns it into a single move. Only the first item is used.
    /// </summary>
    private static List<FieldViewModel>? _pendingDragDropField;

    public SectionViewModel(
        MobileWorkflowEditorViewModel editor,
        Section section,
        FormViewModel form,
        IFormManager manager)
        : base(editor, section)
    {
        _manager = manager;
        Form = form;

        // Weak registrations; the Fields handler is attached before ResetFields, which sets the
        // model flag so ItemsChanged ignores its Clear and Add events.
        CollectionChangedEventManager.AddHandler(section.Fields, Model_FieldsChanged);
        Heading = InitializeHeading();
        CollectionChangedEventManager.AddHandler(Fields, ItemsChanged);

        ResetFields();
    }

    public ObservableCollection<FieldViewModel> Fields { get; } = [];

    public Section Section => Model;
    public FormViewModel Form { get; }

    public override string Icon => "SectionIcon";
    public override string TypeName => Translations.Section;

    public override bool IsEdgeSource => false;

    public override bool IsEdgeTarget => false;

    public override bool CanBeTranslated => true;

    public TranslatableTextViewModel Heading { get; }

    public override IEnumerable<IWorkflowItemViewModel> Items => base.Items.Concat(Fields);

    /// <summary>
    /// Subscribes weakly and only to the heading's Text property.
    /// </summary>
    private TranslatableTextViewModel InitializeHeading()
    {
        TranslatableTextViewModel test = Editor.CreateTranslatableText(Section);
        PropertyChangedEventManager.AddHandler(test, Heading_TextChanged, "Text");

        return test;
    }

    protected override List<MenuDefinition> BuildContextMenuInternal()
    {
        List<MenuDefinition> result = base.BuildContextMenuInternal();

        result.AddRange([
            new("WorkflowEditor.AddNewField", Translations.AddFieldAccessText, commandId: "Pit.Studio.Mobile.CreateField", icon: "FieldIcon")
        ]);

        return result;
    }

    protected override List<PropertyDefinition> BuildPropertiesOverride()
    {
        List<PropertyDefinition> result = base.BuildPropertiesOverride();
        result.Add(new ListPropertyDefinition(nameof(Fields),
            Translations.Fields,
            Translations.FieldsDescription,
            MoveField,
            CreateAndSelectFields,
            RemoveField,
            "SectionIcon",
            null,
            0,
            0,
            false)
        {
            Items =
            [
                new PropertyDefinition(
                    nameof(Attribute),
                    Translations.Attribute,
                    Translations.FieldAttributeDescription,
                    "AttributeIcon",
                    null
                ),
                new PropertyDefinition(
                    "Label",
                    Translations.Name,
                    Translations.LabelDescription,
                    "LabelIcon",
                    null
                )
            ]
        });


        return result;
    }
    /// <summary>
    /// Offers the bound class's property, state and calculated-property attributes (none if
    /// unbound), filtered by the project's exclusion strategy. A null or empty selection does
    /// nothing. Created fields are matched to view models that Model_FieldsChanged has already
    /// added; any without one are dropped before selection.
    /// </summary>
    internal void CreateAndSelectFields()
    {
        ExcludedMobileAttributesValidationStrategy validationStrategy = new(Section.MobileProject);
        SelectResult<ComplexAttribute> result = new AttributeSelector(() => Form.Binding.ReferencedItem?.Attributes ?? [], AttributeType.Property | AttributeType.State | AttributeType.CalculatedProperty, validationStrategy, true).SelectComplexAttribute();
        if ((result.Result?.Any()).GetValueOrDefault())
        {
            IEnumerable<FieldViewModel> newFields = _manager.CreateFields(Section, [.. result.Result.OfType<ComplexAttribute>()]).Select(f => Fields.FirstOrDefault(i => i.Field == f)).OfType<FieldViewModel>();
            Editor.SelectRange(newFields);
        }
    }

    /// <summary>
    /// The field is looked up by position in Section.Fields, so the view list and the model must be
    /// in the same order.
    /// </summary>
    private void MoveField(int oldIndex, int newIndex)
    {
        _manager.MoveField(Section.Fields[oldIndex], Section, newIndex);
    }

    /// <summary>
    /// The object overload deletes through the manager; the Field overload below only drops the
    /// view model.
    /// </summary>
    private void RemoveField(object field)
    {
        if (field is FieldViewModel sectionViewModel)
        {
            _manager.DeleteField(sectionViewModel.Field);
        }
    }

    /// <summary>
    /// Every heading text change is forwarded to the manager as a rename of the section.
    /// </summary>
    private void Heading_TextChanged(object? sender, PropertyChangedEventArgs e)
    {
        _manager.RenameSection(Section, Heading.Text);
    }

    /// <summary>
    /// Applies a model change unless it came from ItemsChanged, then resets the form's control
    /// outputs, since the set of fields may have changed.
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
                // The Field-typed lambdas select the Field overloads; removing first lets a
                // Replace swap in place.
                e.OldItems?.OfType<Field>().ToList().ForEach(f => RemoveField(f));
                e.NewItems?.OfType<Field>().ToList().ForEach(f => AddField(f, e.NewStartingIndex));
                break;
            case NotifyCollectionChangedAction.Move:
                Fields.Move(e.OldStartingIndex, e.NewStartingIndex);
                break;
            case NotifyCollectionChangedAction.Reset:
                ResetFields();
                break;
        }

        Form.ResetControlOutputs();

        _isSynchronizingCollectionFromModel = false;
    }

    private void ResetFields()
    {
        _isSynchronizingCollectionFromModel = true;
        Fields.Clear();
        foreach (Field field in Section.Fields)
        {
            AddField(field);
        }
        _isSynchronizingCollectionFromModel = false;
    }

    /// <summary>
    /// Keeps one view model per field, so an Add for a field already shown does nothing; a null
    /// index appends.
    /// </summary>
    private void AddField(Field field, int? index = null)
    {
        FieldViewModel? fieldViewModel = Fields.FirstOrDefault(f => f.Field == field);
        if (fieldViewModel is not null)
        {
            return;
        }

        fieldViewModel = Editor.CreateViewModel<FieldViewModel>(field, this);
        Fields.Insert(index ?? Fields.Count, fieldViewModel);
    }

    private void RemoveField(Field field)
    {
        FieldViewModel? fieldViewModel = Fields.FirstOrDefault(f => f.Field == field);
        if (fieldViewModel is not null)
        {
            Fields.Remove(fieldViewModel);
        }
    }

    /// <summary>
    /// Pushes user edits of Fields into the model. For example, dragging within a section from
    /// index 0 to 2 raises Move; Section.Fields has not changed yet, so Section.Fields[0] is still
    /// the dragged field and the manager moves it to 2, while the flag hides the model's own Move
    /// event.
    /// </summary>
    private void ItemsChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        if (_isSynchronizingCollectionFromModel)
        {
            return;
        }

        _isSynchronizingCollectionFromViewModel = true;

        if (e.Action == NotifyCollectionChangedAction.Move)
        {
            _manager.MoveField(Section.Fields[e.OldStartingIndex], Section, e.NewStartingIndex);
        }
        else if (e.Action == NotifyCollectionChangedAction.Remove)
        {
            // A drag starts with a Remove; the model is left alone until the matching Add arrives,
            // possibly in another section.
            _pendingDragDropField = e.OldItems?.OfType<FieldViewModel>().ToList();
        }
        else if (e.Action == NotifyCollectionChangedAction.Add)
        {
            // With no pending item, an Add changes nothing in the model.
            FieldViewModel? viewModel = _pendingDragDropField?.FirstOrDefault();
            if (viewModel is not null)
            {
                // Moves the field into this section at the drop index, then clears the pending
                // item.
                _manager.MoveField(viewModel.Field, Section, e.NewStartingIndex);
                _pendingDragDropField = null;
            }
        }

        Form.ResetControlOutputs();

        _isSynchronizingCollectionFromViewModel = false;
    }

    /// <summary>
    /// Keeps Heading in step when the section is renamed elsewhere.
    /// </summary>
    protected override void Model_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        base.Model_PropertyChanged(sender, e);

        if (e.PropertyName == nameof(Section.Name))
        {
            Heading.Text = Section.Name;
        }
    }
}
