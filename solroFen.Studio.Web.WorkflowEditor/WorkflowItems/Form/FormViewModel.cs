/*
 * Presents a form item in the workflow editor and keeps a list of section view models that mirrors
 * the model's Sections collection. Changes to the model's sections reach
 * Sections_CollectionChanged and are copied into Sections. User actions that create, move or
 * delete a section go to the form manager and do not edit Sections directly. Fields are read
 * through the sections. The bound class drives two preview steps: UpdatePreviewDataRequirements
 * tells the preview provider which attribute references the fields need, and BuildPreview fetches
 * the preview entity and passes it to every field.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Input;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Internal.Classes;
using solroFen.Studio.Core.Contract.Internal.Messages;
using solroFen.Studio.Core.Contract.Referencing.Attributes;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.External;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.Menus;
using solroFen.Studio.Core.WorkflowEditor;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Routines;
using solroFen.Studio.Web.WorkflowEditor.Properties;
using solroFen.Studio.Web.WorkflowEditor.Strategies;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Base;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Form;

public class FormViewModel : BarViewViewModel<Entities.Form>
{
#region Fields

    private readonly IFormManager _manager;
    private readonly IPreviewEntityProvider _previewEntityProvider;
    private readonly ColorAttributeConverter _converter;

#endregion

#region Properties

    public ComplexTitleStrategy? TitleStrategy { get; }

    public override string TypeName => Translations.Form;

    public ObservableCollection<SectionViewModel> Sections { get; } = new();

    public override bool IsEdgeSource => false;

    /// <summary>
    /// Built lazily on each enumeration, in section order and then field order, so it reflects
    /// whatever Sections holds at that moment.
    /// </summary>
    public IEnumerable<FieldViewModel> Fields => Sections.SelectMany(s => s.Fields);

    public override IEnumerable<IWorkflowItemViewModel> Items => base.Items.Concat(Sections);

    public ICommand CreateSectionCommand { get; }

    /// <summary>
    /// Set by BuildPreview, and keeps its previous value while the form has no bound class.
    /// </summary>
    internal ExternalEntity? PreviewEntity { get; private set; }

#endregion

#region Constructors

    public FormViewModel(WebWorkflowEditorViewModel editor, Entities.Form model, IFormManager manager,
                         IMessageBroker messageBroker, IPreviewEntityProvider previewEntityProvider,
                         IButtonManager buttonManager, ColorAttributeConverter converter)
        : base(editor, model, buttonManager)
    {
        _manager = manager;
        _converter = converter;
        _previewEntityProvider = previewEntityProvider;

        // This is a weak event subscription, so the model's collection does not keep this view
        // model alive. It is registered before ResetSections so that later model changes are not
        // missed.
        CollectionChangedEventManager.AddHandler(model.Sections, Sections_CollectionChanged);
        messageBroker.Subscribe<PreviewUpdatedMessage>(PreviewUpdated);

        TitleStrategy = editor.CreateComplexTitleStrategy(this);
        CreateSectionCommand = new Command(OnCreateSection);

        // Sections must be filled before the two preview calls, because both of them read Fields
        // through Sections.
        ResetSections();

        UpdatePreviewDataRequirements();
        BuildPreview();
    }

#endregion

#region Methods

    protected override List<MenuDefinition> BuildContextMenuInternal()
    {
        List<MenuDefinition> list = base.BuildContextMenuInternal();

        list.AddRange(
        [
            new("Form.CreateSection", Translations.CreateSectionAccessText, null!, "Pit.Studio.Web.CreateSection",
                "SectionIcon", "0_General", 0)
        ]);

        return list;
    }

    /// <inheritdoc />
    protected override List<PropertyDefinition> BuildPropertiesOverride()
    {
        // Adds two list properties. The title elements' callbacks go to TitleStrategy, and the
        // sections' callbacks go to the form manager, with each section row showing its Heading.
        List<PropertyDefinition> list = base.BuildPropertiesOverride();

        list.Add(new ListPropertyDefinition(
            "TitleStrategy.TitleElements",
            Translations.Title,
            Translations.ComplexTitleDescription,
            MoveTitleElement,
            CreateTitleElement,
            RemoveTitleElement,
            "HeaderIcon",
            Translations.Header,
            0, 10));

        list.Add(new ListPropertyDefinition("Sections", Translations.Sections, Translations.SectionsDescription,
            MoveSection, CreateAndSelectSection, RemoveSection, "SectionIcon", Translations.General,
            1, 0)
        {
            Items =
            [
                new PropertyDefinition("Heading", Translations.Name, Translations.HeadingDescription, "HeaderIcon")
            ]
        });

        return list;
    }

    private void MoveTitleElement(int oldIndex, int newIndex)
    {
        TitleStrategy!.MoveTitleElement(oldIndex, newIndex);
    }

    private void CreateTitleElement()
    {
        TitleStrategy!.CreateTitleElement();
    }

    private void RemoveTitleElement(object titleElement)
    {
        TitleStrategy!.RemoveTitleElement(titleElement);
    }

    private void MoveSection(int oldIndex, int newIndex)
    {
        _manager.MoveSection(Model, oldIndex, newIndex);
    }

    private void OnCreateSection()
    {
        CreateSection();
    }

    /// <summary>
    /// Asks the manager to create the section in the model, then looks for the matching view model
    /// in Sections. It is found only if Sections_CollectionChanged has already added it for the new
    /// section; otherwise the result is null.
    /// </summary>
    internal SectionViewModel? CreateSection()
    {
        Section section = _manager.CreateSection(Model);
        return Sections.FirstOrDefault(s => s.Model == section);
    }

    private void CreateAndSelectSection()
    {
        SectionViewModel? section = CreateSection();

        if (section is not null)
        {
            Editor.Select(section);
        }
    }

    /// <summary>
    /// Receives the list item as object and ignores anything that is not a SectionViewModel.
    /// Sections is not changed here; it changes only when the model's collection raises a change.
    /// </summary>
    private void RemoveSection(object section)
    {
        if (section is SectionViewModel viewModel)
        {
            _manager.DeleteSection(viewModel.Model);
        }
    }

    /// <summary>
    /// Mirrors the model's section list into Sections by position. Add, Remove and Replace first
    /// drop the view models of old items, then insert the new ones at NewStartingIndex. Move
    /// repeats the same index move, which assumes both lists share one order, and Reset rebuilds
    /// the whole list.
    /// </summary>
    private void Sections_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        switch (e.Action)
        {
            case NotifyCollectionChangedAction.Add:
            case NotifyCollectionChangedAction.Remove:
            case NotifyCollectionChangedAction.Replace:
            {
                // Here s is a Section, so this calls RemoveSection(Section), which only removes
                // the view model, rather than the object overload that deletes from the model.
                e.OldItems?.OfType<Section>().ToList().ForEach(s => RemoveSection(s));
                e.NewItems?.OfType<Section>().ToList().ForEach(s => AddSection(s, e.NewStartingIndex));
                break;
            }

            case NotifyCollectionChangedAction.Move:
                Sections.Move(e.OldStartingIndex, e.NewStartingIndex);
                break;

            case NotifyCollectionChangedAction.Reset:
                ResetSections();
                break;
        }
    }

    private void ResetSections()
    {
        Sections.Clear();
        Model.Sections.ToList().ForEach(s => AddSection(s));
    }

    private void AddSection(Section section, int? index = null)
    {
        SectionViewModel sectionViewModel = Editor.CreateViewModel<SectionViewModel>(section, this);

        // With no index the view model is appended; for example, with 3 sections already present,
        // a null index inserts at position 3.
        Sections.Insert(index ?? Sections.Count, sectionViewModel);
    }

    private void RemoveSection(Section section)
    {
        SectionViewModel? sectionViewModel = Sections.FirstOrDefault(s => s.Model == section);
        if (sectionViewModel is not null)
        {
            Sections.Remove(sectionViewModel);
        }
    }

    /// <summary>
    /// Each binding change writes the newly referenced class, which may be null, to the model
    /// through the manager.
    /// </summary>
    protected override void OnBindingChanged()
    {
        _manager.SetClass(Model, Binding.ReferencedItem);
    }

    /// <summary>
    /// Only preview updates for the class this form is bound to cause a rebuild.
    /// </summary>
    private void PreviewUpdated(PreviewUpdatedMessage message)
    {
        if (Binding.ReferencedItem?.Name != message.ClassName)
        {
            return;
        }

        BuildPreview();
    }

    internal void UpdatePreviewDataRequirements()
    {
        if (Binding.ReferencedItem is null)
        {
            return;
        }

        // One entry per field, in Fields order; a field with no referenced attribute adds an empty
        // string instead of being skipped.
        string?[] attributeReferences = Fields.Select(f => f.Attribute.ReferencedItem?.ToString() ?? string.Empty)
                                              .ToArray();

        // Request all color attributes and their targeted attributes for full preview support
        if (Fields.Any(f => f.Model.ColorAttribute is not null))
        {
            // Only fields that have both a color attribute and an attribute are converted. Except
            // drops empty results and, since it returns distinct elements, also merges duplicates,
            // and OfType drops nulls. For example, two fields with the same color reference add a
            // single entry.
            IEnumerable<string?> colorAttributeReferences = Fields
                                                            .Where(f => f.Model.ColorAttribute is not null
                                                                        && f.Model.Attribute is not null)
                                                            .Select(f => _converter.ConvertColorAttribute(
                                                                f.Model.Attribute, f.Model.ColorAttribute!))
                                                            .Except([string.Empty])
                                                            .OfType<string>();
            List<string?> list = [];
            list.AddRange(attributeReferences);
            list.AddRange(colorAttributeReferences);
            attributeReferences = list
                                  .ToArray();
        }

        // The returned task is not awaited, so this method returns before the provider has
        // finished.
        _previewEntityProvider.UpdateAttributeRequirementsAsync(Binding.ReferencedItem.Name, attributeReferences!)
                              .FireAndForget();
    }

    private void BuildPreview()
    {
        if (Binding.ReferencedItem is null)
        {
            return;
        }

        // The same entity instance is stored in PreviewEntity and handed to every field.
        ExternalEntity entity = PreviewEntity
                                = _previewEntityProvider.GetPreviewEntity(Binding.ReferencedItem.Name);

        foreach (FieldViewModel fieldViewModel in Fields)
        {
            fieldViewModel.BuildPreview(entity);
        }
    }

#endregion
}
