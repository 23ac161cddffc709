namespace solroFen.Studio.Web.CockpitEditor.CockpitItems.Charts
{
    using solroFen.Studio.Core.Contract.Referencing;
    using solroFen.Studio.Core.Contract.Referencing.Attributes;
    using solroFen.Studio.Core.Contract.Selection;
    using solroFen.Studio.Core.Entities;
    using solroFen.Studio.Core.Entities.Domain;
    using solroFen.Studio.Core.Entities.Workflow;
    using solroFen.Studio.Web.CockpitEditor.Resources;
    using solroFen.Studio.Web.Contract;
    using solroFen.Studio.Web.Contract.Managers;
    using solroFen.Studio.Web.Entities;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    /// <summary>
    /// Represents the editor view model for a numeric value chart: a class with one attribute on
    /// each axis.
    /// </summary>
    public class NumericValueChartViewModel : ChartViewModel
    {
        private readonly IBindingChanger _bindingChanger;

        /// <summary>
        /// Initializes a new instance of the <see cref="NumericValueChartViewModel" /> class.
        /// </summary>
        /// <param name="editor">The editor that owns the item.</param>
        /// <param name="numericValueChart">The chart to edit.</param>
        /// <param name="itemManager">The manager to create new cockpit items.</param>
        /// <param name="bindingChanger">The binding changer that remaps the axes to a new class.</param>
        public NumericValueChartViewModel(CockpitEditorViewModel editor, NumericValueChart numericValueChart, ICockpitItemManager itemManager, IBindingChanger bindingChanger)
            : base(editor, numericValueChart, itemManager)
        {
            this.NumericValueChart = numericValueChart;
            this._bindingChanger = bindingChanger;

            // The class list is read each time a selection is made, so classes added later appear.
            this.Binding = new Reference<DomainClass>(new EntitySelector<DomainClass>(() => this.NumericValueChart.WebProject.Solution.Classes.ToArray()).SelectEntity, this.NumericValueChart.Binding);
            PropertyChangedEventManager.AddHandler(this.Binding, this.Binding_PropertyChanged, nameof(this.Binding.ReferencedItem));
            // The axes read the bound class when picking, so they come after Binding.
            this.XAxis = this.InitializeAxis(this.NumericValueChart.XAxis, this.XAxis_PropertyChanged);
            this.YAxis = this.InitializeAxis(this.NumericValueChart.YAxis, this.YAxis_PropertyChanged);
            this.Endpoint = editor.Factory.CreateEndpointReference(this.NumericValueChart.WebProject, this.NumericValueChart.Endpoint, i => i is WorkflowItem);
            PropertyChangedEventManager.AddHandler(this.Endpoint, this.Endpoint_PropertyChanged, nameof(this.Endpoint.ReferencedItem));
        }

        public NumericValueChart NumericValueChart { get; }

        public override string TypeName => Translations.NumericValueChart;

        public override string Icon => "BarChartIcon";

        public Reference<DomainClass> Binding { get; }

        public Reference<ComplexAttribute> XAxis { get; }

        public Reference<ComplexAttribute> YAxis { get; }

        public Reference<Endpoint> Endpoint { get; }

        public Color Color
        {
            get => this.NumericValueChart.Color;
            set => this.NumericValueChart.Color = value;
        }

        public string FilterFile
        {
            get => this.NumericValueChart.FilterFile;
            set => this.NumericValueChart.FilterFile = value;
        }

        private Reference<ComplexAttribute> InitializeAxis(ComplexAttribute axis, EventHandler<PropertyChangedEventArgs> handler)
        {
            // Candidates are the attributes of the bound class; with no class bound the picker
            // offers nothing.
            IEnumerable<DomainAttribute> selectAttributes() => this.Binding.ReferencedItem?.Attributes?.ToArray() ?? Enumerable.Empty<DomainAttribute>();

            var reference = new Reference<ComplexAttribute>(new AttributeSelector(selectAttributes, type: AttributeType.Value).SelectComplexAttribute, axis);
            PropertyChangedEventManager.AddHandler(reference, handler, nameof(reference.ReferencedItem));
            return reference;
        }

        /// <inheritdoc />
        protected override void Model_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            base.Model_PropertyChanged(sender, e);
            // Model changes are pushed back into the references; their handlers write the same
            // value again, which changes nothing.
            switch (e.PropertyName)
            {
                case nameof(this.NumericValueChart.Binding):
                    this.Binding.ReferencedItem = this.NumericValueChart.Binding;
                    break;
                case nameof(this.NumericValueChart.XAxis):
                    this.XAxis.ReferencedItem = this.NumericValueChart.XAxis;
                    break;
                case nameof(this.NumericValueChart.YAxis):
                    this.YAxis.ReferencedItem = this.NumericValueChart.YAxis;
                    break;
                case nameof(this.NumericValueChart.Endpoint):
                    this.Endpoint.ReferencedItem = this.NumericValueChart.Endpoint;
                    break;
                case nameof(this.NumericValueChart.Color):
                    this.RaisePropertyChanged(nameof(this.Color));
                    break;
                case nameof(this.NumericValueChart.FilterFile):
                    this.RaisePropertyChanged(nameof(this.FilterFile));
                    break;
            }
        }

        /// <summary>
        /// A binding change goes through the binding changer, which remaps the axes to the new class.
        /// </summary>
        private void Binding_PropertyChanged(object? sender, PropertyChangedEventArgs e) => this._bindingChanger.ChangeNumericValueChartBinding(this.NumericValueChart, this.Binding.ReferencedItem);

        private void XAxis_PropertyChanged(object? sender, PropertyChangedEventArgs e) => this.NumericValueChart.XAxis = this.XAxis.ReferencedItem;

        private void YAxis_PropertyChanged(object? sender, PropertyChangedEventArgs e) => this.NumericValueChart.YAxis = this.YAxis.ReferencedItem;

        private void Endpoint_PropertyChanged(object? sender, PropertyChangedEventArgs e) => this.NumericValueChart.Endpoint = this.Endpoint.ReferencedItem;

        /// <inheritdoc />
        protected override List<PropertyDefinition> BuildPropertiesInternal()
        {
            List<PropertyDefinition> properties = base.BuildPropertiesInternal();

            properties.Add(new PropertyDefinition(nameof(this.Binding), Translations.Binding, Translations.BindingDescription, "ClassIcon", Translations.General, 0, 0));
            properties.Add(new PropertyDefinition(nameof(this.XAxis), Translations.XAxis, Translations.NumericValueXAxisDescription, "AttributeIcon", Translations.General, 1, 0));
            properties.Add(new PropertyDefinition(nameof(this.YAxis), Translations.YAxis, Translations.NumericValueYAxisDescription, "AttributeIcon", Translations.General, 2, 0));
            properties.Add(new PropertyDefinition(nameof(this.FilterFile), Translations.FilterFile, Translations.FilterFileDescription, "FilterIcon", Translations.General, 3, 0));
            properties.Add(new PropertyDefinition(nameof(this.Endpoint), Translations.Endpoint, Translations.EndpointDescription, "RouteIcon", Translations.General, 4, 0));
            properties.Add(new PropertyDefinition(nameof(this.Color), Translations.Color, Translations.ChartColorDescription, "ColorIcon", Translations.General, 5, 0));

            return properties;
        }
    }
}
