/*
 * View model for a class chart segment that mirrors the segment's class binding, endpoint and
 * filter file and lists them in the property grid. Binding and Endpoint are Reference wrappers
 * kept in sync with the model in both directions: a model change sets the wrapper's
 * ReferencedItem, and a change of ReferencedItem is written back to the model. FilterFile reads
 * and writes the model directly and only re-raises its change notification.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Web.CockpitEditor.Resources;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.CockpitEditor.CockpitItems.Charts;

public class ClassChartSegmentViewModel : CockpitItemViewModel
{
    #region Properties

    public ClassChartSegment Segment { get; }

    public override string TypeName => Translations.ClassChartSegment;

    public override string Icon => "BarChartSegmentIcon";

    public Reference<DomainClass> Binding { get; }

    public Reference<Endpoint> Endpoint { get; }

    public string FilterFile
    {
        get => Segment.FilterFile;
        set => Segment.FilterFile = value;
    }
    #endregion

    #region Constructors

    /// <summary>
    /// Model and reference handlers are attached through weak event managers, so the model does not
    /// hold this view model alive.
    /// </summary>
    public ClassChartSegmentViewModel(CockpitEditorViewModel editor, ClassChartSegment segment)
        : base(editor, segment)
    {
        Segment = segment;

        // Model changed
        PropertyChangedEventManager.AddHandler(Segment, Segment_PropertyChanged, string.Empty);

        // Initialize references
        var classSelector = new EntitySelector<DomainClass>(() => Segment.WebProject.Solution.Classes?.ToArray() ?? []);
        Binding = new Reference<DomainClass>(classSelector.SelectEntity, Segment.Binding);
        PropertyChangedEventManager.AddHandler(Binding, Binding_PropertyChanged, nameof(Binding.ReferencedItem));
        // The endpoint reference only offers items that are workflow items.
        Endpoint = Editor.Factory.CreateEndpointReference(segment.WebProject, Segment.Endpoint, i => i is Core.Entities.Workflow.WorkflowItem);
        PropertyChangedEventManager.AddHandler(Endpoint, Endpoint_PropertyChanged, nameof(Endpoint.ReferencedItem));
    }
    #endregion

    #region Event Handling

    /// <summary>
    /// Property names not listed here are ignored.
    /// </summary>
    private void Segment_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            case nameof(ClassChartSegment.Binding):
                Binding.ReferencedItem = Segment.Binding;
                break;
            case nameof(ClassChartSegment.Endpoint):
                Endpoint.ReferencedItem = Segment.Endpoint;
                break;
            case nameof(ClassChartSegment.FilterFile):
                RaisePropertyChanged(nameof(FilterFile));
                break;
        }
    }

    /// <summary>
    /// Subscribed only to ReferencedItem, so any change of the picked class is copied to the model.
    /// </summary>
    private void Binding_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        Segment.Binding = Binding.ReferencedItem;
    }

    private void Endpoint_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        Segment.Endpoint = Endpoint.ReferencedItem;
    }
    #endregion

    #region Methods

    /// <summary>
    /// All three entries go into the General category after the base entries, each with its own
    /// icon.
    /// </summary>
    protected override List<PropertyDefinition> BuildPropertiesInternal()
    {
        var list = base.BuildPropertiesInternal();

        // Binding
        var bindingProperty = new PropertyDefinition(nameof(Binding), Translations.Binding, Translations.BindingDescription, "ClassIcon", Translations.General);
        list.Add(bindingProperty);

        // Filter
        var filterFileProperty = new PropertyDefinition(nameof(FilterFile), Translations.FilterFile, Translations.FilterFileDescription, "FilterIcon", Translations.General, 1);
        list.Add(filterFileProperty);

        // Link
        var linkProperty = new PropertyDefinition(nameof(Endpoint), Translations.Endpoint, Translations.EndpointDescription, "RouteIcon", Translations.General, 2);
        list.Add(linkProperty);

        return list;
    }
    #endregion
}
