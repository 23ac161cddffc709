namespace solroFen.Studio.Web.CockpitEditor.CockpitItems.Charts
{
    using System.Collections.ObjectModel;
    using solroFen.Studio.Web.CockpitEditor.Resources;
    using solroFen.Studio.Core.Contract.Referencing;
    using solroFen.Studio.Core.Contract.Referencing.Attributes;
    using solroFen.Studio.Core.Contract.Selection;
    using solroFen.Studio.Core.Entities;
    using solroFen.Studio.Core.Entities.Domain;
    using solroFen.Studio.Core.Entities.Workflow;
    using solroFen.Studio.Web.Contract;
    using solroFen.Studio.Web.Contract.Managers;
    using solroFen.Studio.Web.Entities;
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;

    /// <summary>
    /// Represents the editor view model for a donut-chart.
    /// </summary>
    public class DonutChartViewModel : ChartViewModel
    {
        private readonly IBindingChanger _bindingChanger;
        private readonly ICockpitItemManager _itemManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="DonutChartViewModel" /> class.
        /// </summary>
        /// <param name="editor">The editor that owns the item.</param>
        /// <param name="donutChart">The donut-chart to edit.</param>
        /// <param name="itemManager">The manager to create new cockpit items.</param>
        /// <param name="bindingChanger">The binding changer that can change navigation properties.</param>
        public DonutChartViewModel(CockpitEditorViewModel editor, DonutChart donutChart, ICockpitItemManager itemManager, IBindingChanger bindingChanger)
            : base(editor, donutChart, itemManager)
        {
            this.DonutChart = donutChart;
            this._itemManager = itemManager;
            this._bindingChanger = bindingChanger;

            // Weak event subscription, so the model's segment collection does not keep this view
            // model alive; the view model list mirrors the model list and is rebuilt, moved or
            // patched from its change events.
            CollectionChangedEventManager.AddHandler(this.DonutChart.Segments, this.DonutChart_SegmentsChanged);

            // The class list is read lazily each time a selection is made, so classes added to the
            // solution later still appear in the picker.
            this.Binding = new Reference<DomainClass>(new EntitySelector<DomainClass>(() => this.DonutChart.WebProject.Solution.Classes.ToArray() ?? Array.Empty<Core.Entities.Domain.DomainClass>()).SelectEntity, this.DonutChart.Binding);
            PropertyChangedEventManager.AddHandler(this.Binding, this.Binding_PropertyChanged, nameof(this.Binding.ReferencedItem));
            // Attribute must be created after Binding, because its candidate list reads the
            // currently bound class, and ColorAttribute after Attribute for the same reason.
            this.Attribute = this.InitializeAttribute();
            this.ColorAttribute = this.InitializeColorAttribute();
            this.Endpoint = editor.Factory.CreateEndpointReference(this.DonutChart.WebProject, this.DonutChart.Endpoint, i => i is WorkflowItem);
            PropertyChangedEventManager.AddHandler(this.Endpoint, this.Endpoint_PropertyChanged, nameof(this.Endpoint.ReferencedItem));

            // Segments are built last so that every reference exists before segment view models
            // are created; with no bound class the list stays empty until a later reset or change
            // rebuilds it.
            this.BuildSegments();
        }

        /// <summary>
        /// Gets the <see cref="ChartBase" /> model that is being edited.
        /// </summary>
        /// <value>The chart model.</value>
        public DonutChart DonutChart { get; }

        /// <summary>
        /// Gets the name of the type of cockpit item that view model is representing.
        /// </summary>
        /// <value>The name of the type of cockpit item.</value>
        public override string TypeName => Translations.DonutChart;

        /// <summary>
        /// Gets the name of the icon in the <see cref="System.Windows.Application" /> resource dictionary that should be used when displaying items of
        /// this type.
        /// </summary>
        /// <value>The icon that should be used.</value>
        public override string Icon => "DonutChartIcon";

        /// <summary>
        /// Gets the class that gives the arguments that should be binded in the chart.
        /// </summary>
        /// <value>The binding for the chart arguments.</value>
        public Reference<DomainClass> Binding { get; }

        /// <summary>
        /// Gets the complex domain attribute (of the <see cref="Binding"/>) that should be visualized.
        /// </summary>
        /// <value>The attribute that will be visualized in the numeric value chart.</value>
        public Reference<ComplexAttribute> Attribute { get; }

        /// <summary>
        /// Gets the complex domain attribute (of the <see cref="Attribute"/>) that specifies the color for an item.
        /// </summary>
        /// <value>The attribute that will determine the color of an item in the chart.</value>
        public Reference<ComplexAttribute> ColorAttribute { get; }

        /// <summary>
        /// Gets a value indicating whether the value of the attribute <see cref="DonutChart.ColorAttribute"/> can be used as color.
        /// </summary>
        /// <value><c>true</c> if the value of the attribute can be used as color; otherwise, <c>false</c>.</value>
        public bool AttributeValueAsColor => true;

        /// <summary>
        /// Gets the reference to the endpoint that provides the chart arguments.
        /// </summary>
        /// <value>The reference to the endpoint.</value>
        public Reference<Endpoint> Endpoint { get; }

        /// <summary>
        /// Gets or sets the color of the chart as it is shown to the user.
        /// </summary>
        /// <value>The chart color.</value>
        public Color Color
        {
            get => this.DonutChart.Color;
            set => this.DonutChart.Color = value;
        }

        /// <summary>
        /// Gets or sets the file name of the cs-based user filter with list filter functionality.
        /// </summary>
        /// <value>The file name of the cs-based user filter.</value>
        public string? FilterFile
        {
            get => this.DonutChart.FilterFile;
            set => this.DonutChart.FilterFile = value;
        }

        /// <summary>
        /// Gets the collection of segments shown to the user.
        /// </summary>
        /// <value>The segments of the donut chart.</value>
        public ObservableCollection<DonutChartSegmentViewModel> Segments { get; } = new ObservableCollection<DonutChartSegmentViewModel>();

        /// <summary>
        /// Gets the collection of nested cockpit items.
        /// </summary>
        /// <value>The containing items.</value>
        public override IEnumerable<CockpitItemViewModel> Items => base.Items.Concat(this.Segments);

        private Reference<ComplexAttribute> InitializeAttribute()
        {
            // Candidates come from the bound class at selection time; with no class bound the
            // picker offers nothing.
            IEnumerable<DomainAttribute> selectAttributes() => this.Binding.ReferencedItem?.Attributes?.ToArray() ?? Enumerable.Empty<DomainAttribute>();

            Reference<ComplexAttribute> reference = new Reference<ComplexAttribute>(
                new AttributeSelector(selectAttributes, type: AttributeType.Value).SelectComplexAttribute,
                this.DonutChart.Attribute);
            PropertyChangedEventManager.AddHandler(reference, this.Attribute_PropertyChanged, nameof(reference.ReferencedItem));
            return reference;
        }

        private Reference<ComplexAttribute> InitializeColorAttribute()
        {
            // Color candidates are the attributes of the class referenced by the last step of the
            // selected complex attribute path; any missing step yields an empty list.
            IEnumerable<DomainAttribute> selectAttributes() => this.Attribute.ReferencedItem?.Attributes?.LastOrDefault()?.ReferenceClass?.Attributes?.ToArray() ?? Enumerable.Empty<DomainAttribute>();

            Reference<ComplexAttribute> reference = new Reference<ComplexAttribute>(
                new AttributeSelector(selectAttributes, type: AttributeType.Color).SelectComplexAttribute,
                this.DonutChart.ColorAttribute);
            PropertyChangedEventManager.AddHandler(reference, this.ColorAttribute_PropertyChanged, nameof(reference.ReferencedItem));
            return reference;
        }

        private void BuildSegments()
        {
            // The previous segment view models are cleared first, so without a bound class none
            // are left.
            this.Segments.Clear();
            if (this.Binding.ReferencedItem is null)
            {
                // the bind triggers an update when the values changes
                return;
            }

            foreach (DonutSegment segment in this.DonutChart.Segments)
            {
                this.BuildSegment(segment);
            }
        }

        private void BuildSegment(DonutSegment segment, int? index = default)
        {
            DonutChartSegmentViewModel viewModel = this.Editor.Factory.CreateDonutSegment(segment);
            // A null index appends, so the initial build keeps model order; change events pass
            // their starting index so inserts land at the same position as in the model.
            this.Segments.Insert(index ?? this.Segments.Count, viewModel);
        }

        /// <inheritdoc />
        protected override void Model_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            base.Model_PropertyChanged(sender, e);
            // Model changes are pushed back into the references; their own change handlers then
            // write the same value to the model again, which ends the round trip.
            switch (e.PropertyName)
            {
                case nameof(this.DonutChart.Binding):
                    this.Binding.ReferencedItem = this.DonutChart.Binding; // the binding triggers an index
                    break;
                case nameof(this.DonutChart.Attribute):
                    this.Attribute.ReferencedItem = this.DonutChart.Attribute; // the binding triggers an index
                    break;
                case nameof(this.DonutChart.Color):
                    this.RaisePropertyChanged(nameof(this.Color));
                    break;
                case nameof(this.DonutChart.Endpoint):
                    this.Endpoint.ReferencedItem = this.DonutChart.Endpoint; // the binding triggers an index
                    break;
                case nameof(this.DonutChart.FilterFile):
                    this.RaisePropertyChanged(nameof(this.FilterFile));
                    break;

                case nameof(this.DonutChart.ColorAttribute):
                    this.ColorAttribute.ReferencedItem = this.DonutChart.ColorAttribute; // the binding triggers an index
                    // The plain Color property is only offered while no color attribute is set, so
                    // the property list is rebuilt whenever that changes.
                    this.BuildProperties(); // the behavior of the shown 'color' property needs to change
                    break;
            }
        }

        private void DonutChart_SegmentsChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                this.BuildSegments();
                return;
            }

            // Move is handled by index only, which assumes both lists hold the same segments in
            // the same order.
            if (e.Action == NotifyCollectionChangedAction.Move)
            {
                this.Segments.Move(e.OldStartingIndex, e.NewStartingIndex);
                return;
            }

            // Removed and replaced items are matched by model instance rather than by index, so a
            // view model already gone is skipped.
            foreach (DonutSegment segment in e.OldItems?.OfType<DonutSegment>() ?? Array.Empty<DonutSegment>())
            {
                DonutChartSegmentViewModel? viewModel = this.Segments.FirstOrDefault(s => s.DonutSegment == segment);
                if (viewModel is not null)
                {
                    _ = this.Segments.Remove(viewModel);
                }
            }

            foreach (DonutSegment segment in e.NewItems?.OfType<DonutSegment>() ?? Array.Empty<DonutSegment>())
            {
                // Every new item gets the same starting index, so several items added in one event
                // end up in reverse order; model collections that add one item per event are not
                // affected.
                this.BuildSegment(segment, e.NewStartingIndex);
            }
        }

        /// <summary>
        /// A binding change goes through the binding changer instead of a plain assignment so
        /// dependent model state can be updated together with the class.
        /// </summary>
        private void Binding_PropertyChanged(object? sender, PropertyChangedEventArgs e) => this._bindingChanger.ChangeDonutChartBinding(this.DonutChart, this.Binding.ReferencedItem);

        private void Endpoint_PropertyChanged(object? sender, PropertyChangedEventArgs e) => this.DonutChart.Endpoint = this.Endpoint.ReferencedItem;

        private void Attribute_PropertyChanged(object? sender, PropertyChangedEventArgs e) => this.DonutChart.Attribute = this.Attribute.ReferencedItem;

        private void ColorAttribute_PropertyChanged(object? sender, PropertyChangedEventArgs e) => this.DonutChart.ColorAttribute = this.ColorAttribute.ReferencedItem;

        /// <inheritdoc />
        protected override List<PropertyDefinition> BuildPropertiesInternal()
        {
            List<PropertyDefinition> properties = base.BuildPropertiesInternal();

            properties.Add(new PropertyDefinition(nameof(this.Binding), Translations.Binding, Translations.BindingDescription, "ClassIcon", Translations.General, 0, 0));
            properties.Add(new PropertyDefinition(nameof(this.Attribute), Translations.Attribute, Translations.DonutChartAttributeDescription, "AttributeIcon", Translations.General, 1, 0));
            properties.Add(new PropertyDefinition(nameof(this.FilterFile), Translations.FilterFile, Translations.FilterFileDescription, "FilterIcon", Translations.General, 2, 0));
            properties.Add(new PropertyDefinition(nameof(this.Endpoint), Translations.Endpoint, Translations.EndpointDescription, "RouteIcon", Translations.General, 3, 0));
            properties.Add(new ListPropertyDefinition(nameof(this.Segments), Translations.Segments, Translations.DonutSegmentsDescription, this.MoveSegment, this.CreateAndSelectSegment, this.RemoveSegment, "DonutSegmentIcon", Translations.General, 4, 0, false));
            properties.Add(new PropertyDefinition(nameof(this.ColorAttribute), Translations.ColorAttribute, Translations.DonutChartColorAttributeDescription, "AttributeIcon", Translations.ColorAccentCategory, 5, 0));
            // Always true, so it is shown read-only as information next to the color attribute.
            properties.Add(new PropertyDefinition(nameof(this.AttributeValueAsColor), Translations.AttributeValueAsColor, Translations.AttributeValueAsColorDescription, icon: null, Translations.ColorAccentCategory, 6, 0) { IsReadOnly = true });
            // With a color attribute chosen the fixed color would be overridden, so the editor
            // hides it.
            if (this.DonutChart is null || this.DonutChart.ColorAttribute is null)
            {
                properties.Add(new PropertyDefinition(nameof(this.Color), Translations.Color, Translations.ChartColorDescription, "ColorIcon", Translations.ColorAccentCategory, 7, 0));
            }

            return properties;
        }

        private void CreateAndSelectSegment()
        {
            DonutChartSegmentViewModel? newSegment = this.CreateSegment();
            if (newSegment is null)
            {
                return;
            }

            this.Editor.Select(newSegment);
        }

        internal DonutChartSegmentViewModel? CreateSegment()
        {
            DonutSegment newSegment = this._itemManager.CreateDonutSegment(this.DonutChart);
            // The manager adds the segment to the model, and the collection change handler has
            // already created its view model, which is looked up here; null if no view model was
            // created, for example while no class is bound.
            return this.Segments.FirstOrDefault(s => s.DonutSegment == newSegment);
        }

        private void MoveSegment(int oldIndex, int newIndex) => this.DonutChart.Segments.Move(oldIndex, newIndex);

        private void RemoveSegment(object segment)
        {
            if (segment is DonutChartSegmentViewModel viewModel)
            {
                // Only the model is changed; the segment view model is removed through the
                // collection change handler.
                this.DonutChart.Segments.Remove(viewModel.DonutSegment);
            }
        }
    }
}
