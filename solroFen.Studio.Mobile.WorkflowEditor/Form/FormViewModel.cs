/*
 * Presents a mobile form as a workflow item whose children are one SectionViewModel per model
 * section, kept in step with the model's Sections collection through a weak collection-changed
 * handler. Edits made from the properties list and the context menu go to the form manager, and
 * the resulting model changes come back through that handler. When the form is bound to a class,
 * each field's attribute reference is sent to the preview provider. Preview messages for that
 * class then rebuild the preview entity and every field's preview.
 */
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.WorkflowEditor.Base;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using solroFen.Studio.Core.Contract.Internal.Classes;
using solroFen.Studio.Core.Contract.Internal.Messages;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.WorkflowEditor;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Entities.External;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Mobile.WorkflowEditor.Properties;
using System.Collections.Generic;

namespace solroFen.Studio.Mobile.WorkflowEditor.Form;

public class FormViewModel : DataboundViewViewModel<Entities.Form>
{
    private readonly IFormManager _manager;

    private readonly IPreviewEntityProvider _previewEntityProvider;

    public FormViewModel(
        MobileWorkflowEditorViewModel editor,
        Entities.Form form,
        IMobileViewManager baseManager,
        IMessageBroker messageBroker,
        IPreviewEntityProvider previewEntityProvider,
        IFormManager manager)
        : base(editor, form, baseManager)
    {
        _manager = manager;
        _previewEntityProvider = previewEntityProvider;

        // Registered through the weak event manager so the model's collection does not keep this
        // view model alive; it is attached before ResetSections so no change after the initial
        // snapshot is missed.
        CollectionChangedEventManager.AddHandler(form.Sections, Model_SectionsChanged);
        messageBroker.Subscribe<PreviewUpdatedMessage>(PreviewUpdated);

        // ResetSections must run first: Fields is derived from Sections, so the preview steps
        // below see no fields until the section view models exist.
        ResetSections();
        ResetPorts();
        UpdatePreviewDataRequirements();
        BuildPreview();
    }

    /// <summary>
    /// Mirrors Form.Sections in the same order; the index-based Move in Model_SectionsChanged
    /// relies on that.
    /// </summary>
    public ObservableCollection<SectionViewModel> Sections { get; } = [];

    public Entities.Form Form => Model;
    public override string TypeName => Translations.Form;

    /// <summary>
    /// Flattened in section order and recomputed on each read, e.g. two sections with 2 and 3
    /// fields yield 5 items.
    /// </summary>
    public IEnumerable<FieldViewModel> Fields => Sections.SelectMany(s => s.Fields);

    public override IEnumerable<IWorkflowItemViewModel> Items => base.Items.Concat(Sections);

    /// <summary>
    /// The form itself never starts a connection; its outgoing links come from the fields and field
    /// events listed in OutputItems.
    /// </summary>
    public override bool IsEdgeSource => false;
    internal ExternalEntity? PreviewEntity { get; private set; }

    /// <summary>
    /// Adds the fields that are edge sources and each field's changed and dynamic events; OfType
    /// drops events that are null or not mobile workflow items.
    /// </summary>
    public override IEnumerable<IMobileWorkflowItemViewModel> OutputItems =>
        base.OutputItems.Concat(Fields.Where(f => f.IsEdgeSource))
            .Concat(Fields.Select(f => f.ChangedEvent).OfType<IMobileWorkflowItemViewModel>())
            .Concat(Fields.Select(f => f.DynamicEvent).OfType<IMobileWorkflowItemViewModel>());

    protected override List<PropertyDefinition> BuildPropertiesOverride()
    {
        List<PropertyDefinition> result = base.BuildPropertiesOverride();
        result.Add(new ListPropertyDefinition(nameof(Sections),
            Translations.Sections,
            Translations.SectionsDescription,
            MoveSection,
            CreateAndSelectSection,
            RemoveSection,
            "SectionIcon",
            null,
            0,
            0,
            false)
        {
            Items =
            [
                new PropertyDefinition(
                    "Heading",
                    Translations.Name,
                    Translations.HeadingDescription,
                    "HeaderIcon",
                    null
                )
            ]
        });

        return result;
    }

    protected override List<Core.Menus.MenuDefinition> BuildContextMenuInternal()
    {
        List<Core.Menus.MenuDefinition> result = base.BuildContextMenuInternal();

        result.AddRange([
            new("WorkflowEditor.AddNewSection", Translations.AddSectionAccessText, commandId: "Pit.Studio.Mobile.CreateSection", icon: "SectionIcon")
        ]);

        return result;
    }


    /// <summary>
    /// Sends one entry per field, in field order, naming the attributes of the bound class the
    /// preview needs; a field with no attribute contributes an empty string. Nothing happens while
    /// unbound, and the call is not awaited.
    /// </summary>
    internal void UpdatePreviewDataRequirements()
    {
        if (Binding.ReferencedItem is null)
        {
            return;
        }

        string[] requirements = Fields.Select(f => f.Attribute.ReferencedItem?.ToString() ?? string.Empty).ToArray();

        _previewEntityProvider.UpdateAttributeRequirementsAsync(Binding.ReferencedItem.Name, requirements).FireAndForget();
    }
    /// <summary>
    /// PreviewEntity is set before the fields rebuild their own previews; nothing happens while the
    /// form is unbound.
    /// </summary>
    private void BuildPreview()
    {
        if (Binding.ReferencedItem is null)
        {
            return;
        }

        PreviewEntity = _previewEntityProvider.GetPreviewEntity(Binding.ReferencedItem.Name);

        Fields.ToList().ForEach(f => f.BuildPreview());
    }

    /// <summary>
    /// Ignores updates for other classes; when unbound, the null name differs from any non-null
    /// class name, and if both are null BuildPreview returns early anyway.
    /// </summary>
    private void PreviewUpdated(PreviewUpdatedMessage message)
    {
        if (Binding.ReferencedItem?.Name != message.ClassName)
        {
            return;
        }

        BuildPreview();
    }

    /// <summary>
    /// Returns the view model only if the manager's change has already raised the Sections event
    /// and AddSection has run; otherwise null.
    /// </summary>
    internal SectionViewModel? CreateSection()
    {
        Section section = _manager.CreateSection(Form);

        return Sections.FirstOrDefault(s => s.Section == section);
    }

    private void CreateAndSelectSection()
    {
        SectionViewModel? newSection = CreateSection();
        if (newSection is not null)
        {
            Editor.Select(newSection);
        }
    }

    /// <summary>
    /// Only the model is moved; the resulting Move event then reorders Sections.
    /// </summary>
    private void MoveSection(int oldIndex, int newIndex)
    {
        _manager.MoveSection(Form, oldIndex, newIndex);
    }

    /// <summary>
    /// Remove callback for the properties list; it deletes through the manager, unlike the Section
    /// overload below, which only drops the view model after the model has changed.
    /// </summary>
    private void RemoveSection(object section)
    {
        if (section is SectionViewModel sectionViewModel)
        {
            _manager.DeleteSection(sectionViewModel.Section);
        }
    }

    /// <summary>
    /// Passes the new bound class, which may be null, to the manager for this form.
    /// </summary>
    protected override void OnBindingChanged()
    {
        _manager.SetClass(Form, Binding.ReferencedItem);
    }

    /// <summary>
    /// Translates model collection events into view model edits, then calls ResetControlOutputs
    /// because OutputItems depends on the sections' fields.
    /// </summary>
    private void Model_SectionsChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        switch (e.Action)
        {
            case NotifyCollectionChangedAction.Add:
            case NotifyCollectionChangedAction.Remove:
            case NotifyCollectionChangedAction.Replace:
                // The Section-typed lambda argument selects the Section overload of RemoveSection,
                // not the manager-deleting object overload; old items go first so a Replace swaps
                // in place.
                e.OldItems?.OfType<Section>().ToList().ForEach(s => RemoveSection(s));
                e.NewItems?.OfType<Section>().ToList().ForEach(s => AddSection(s, e.NewStartingIndex));
                break;
            case NotifyCollectionChangedAction.Move:
                // Assumes Sections matches the model order, e.g. a model move from 0 to 2 moves
                // the view model at 0 to 2.
                Sections.Move(e.OldStartingIndex, e.NewStartingIndex);
                break;
            case NotifyCollectionChangedAction.Reset:
                ResetSections();
                break;
        }

        ResetControlOutputs();
    }

    /// <summary>
    /// A null index appends, which is how ResetSections builds the list.
    /// </summary>
    private void AddSection(Section section, int? index = null)
    {
        SectionViewModel sectionViewModel = Editor.CreateViewModel<SectionViewModel>(section, this);

        Sections.Insert(index ?? Sections.Count, sectionViewModel);
    }

    private void RemoveSection(Section section)
    {
        SectionViewModel? sectionViewModel = Sections.FirstOrDefault(s => s.Section == section);
        if (sectionViewModel is not null)
        {
            Sections.Remove(sectionViewModel);
        }
    }

    /// <summary>
    /// Rebuilds from scratch in model order; used at construction and on a Reset event.
    /// </summary>
    private void ResetSections()
    {
        Sections.Clear();
        foreach (Section section in Form.Sections)
        {
            AddSection(section);
        }
    }
}
