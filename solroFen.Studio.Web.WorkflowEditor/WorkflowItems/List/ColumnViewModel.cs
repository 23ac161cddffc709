/*
 * Keeps a list column's label, displayed attribute, color attribute and searchable flag in step
 * with its Column model. User edits to the label text and to the two attribute references are
 * caught by weakly registered PropertyChanged handlers and passed to IListManager. Changes to the
 * model come back through Model_PropertyChanged, which copies them into the same view objects and
 * refreshes the list preview. The attribute choices come from the containing list's binding, and
 * the color choices come from the class that owns the last attribute in the chosen path.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Referencing.Attributes;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.TranslatableText;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.WorkflowEditor.Properties;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.List
{
    /// <summary>
    /// Represents the state and actions of an column element.
    /// </summary>
    /// <seealso cref="solroFen.Studio.Web.WorkflowEditor.WorkflowItems.WebWorkflowItemViewModel{solroFen.Studio.Web.Entities.Column}" />
    /// <seealso cref="IPreviewItem" />
    public class ColumnViewModel : WebWorkflowItemViewModel<Column>, IPreviewItem
    {
        /// <summary>
        /// Every write to the column in this class goes through this manager: renaming, setting
        /// either attribute and toggling searchability.
        /// </summary>
        private readonly IListManager _manager;

        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnViewModel"/> class.
        /// </summary>
        /// <param name="editor">Represents the state and actions of the web workflow editor.</param>
        /// <param name="model">The column represented by the item.</param>
        /// <param name="list">The list view model, which contains the column.</param>
        /// <param name="manager">Manager that changes the column.</param>
        public ColumnViewModel(WebWorkflowEditorViewModel editor, Column model, ListViewModel list, IListManager manager)
            : base(editor, model)
        {
            _manager = manager;
            // The selector callbacks read List and Attribute each time choices are requested, so
            // they reflect the current binding and attribute selection.
            List = list;
            Attribute = InitializeAttribute();
            ColorAttribute = InitializeColorAttribute();
            Label = Editor.CreateTranslatableText(model);
            // Only changes to Text are forwarded, and each one renames the column through the
            // manager.
            PropertyChangedEventManager.AddHandler(Label, Label_TextChanged, nameof(Label.Text));
        }

        /// <summary>
        /// The list view model, which contains the column.
        /// </summary>
        public ListViewModel List { get; }

        /// <inheritdoc />
        public override string TypeName => Translations.Column;

        /// <inheritdoc />
        public override bool IsEdgeSource => base.IsEdgeSource && Model.Attribute != null && Model.Attribute.Attributes.Length > 1;

        /// <inheritdoc />
        public override bool IsEdgeTarget => false;

        /// <inheritdoc />
        public override bool CanBeTranslated => true;

        /// <summary>
        /// The label of the column.
        /// </summary>
        public TranslatableTextViewModel Label { get; }

        /// <summary>
        /// The value of the column.
        /// </summary>
        public Reference<ComplexAttribute> Attribute { get; }

        /// <inheritdoc />
        public override string Icon => "ColumnIcon";

        /// <inheritdoc />
        public bool AttributeValueAsColor => true;

        /// <summary>
        /// The color of the column.
        /// </summary>
        public Reference<ComplexAttribute> ColorAttribute { get; }

        /// <summary>
        /// If <see langword="true" />, hits can be filtered based on the entered text.
        /// </summary>
        public bool IsSearchable
        {
            get => Model.IsSearchable;
            // The getter reads the model, so the shown value changes only after the model raises
            // IsSearchable, which Model_PropertyChanged relays.
            set => _manager.SetIsSearchable(Model, value);
        }

        /// <summary>
        /// Returns a initialized attribute property.
        /// </summary>
        private Reference<ComplexAttribute> InitializeAttribute()
        {
            // Only typed string, enum and date-time attributes are offered.
            var selector = new AttributeSelector(SelectAttributes, AttributeType.TypedString | AttributeType.Enum | AttributeType.DateTime);
            Reference<ComplexAttribute> model = new(selector.SelectComplexAttribute, Model.Attribute);
            // When a new attribute is picked, Attribute_PropertyChanged passes it to the manager.
            PropertyChangedEventManager.AddHandler(model, Attribute_PropertyChanged, nameof(model.ReferencedItem));
            // If the list has no bound item, no attributes are offered.
            IEnumerable<DomainAttribute> SelectAttributes()
                => List.Binding.ReferencedItem?.Attributes.ToArray() ?? System.Linq.Enumerable.Empty<DomainAttribute>();
            return model;
        }

        /// <summary>
        /// Returns a initialized color attribute property.
        /// </summary>
        private Reference<ComplexAttribute> InitializeColorAttribute()
        {
            // Only icon-typed attributes can be picked as the color source.
            var selector = new AttributeSelector(SelectAttributes, AttributeType.Icon);
            Reference<ComplexAttribute> model = new(selector.SelectComplexAttribute, Model.ColorAttribute);
            PropertyChangedEventManager.AddHandler(model, ColorAttribute_PropertyChanged, nameof(model.ReferencedItem));
            IEnumerable<DomainAttribute> SelectAttributes()
            {
                // An empty attribute path offers nothing. If no attribute is picked, the
                // comparison with null is false, and the null check on the next line returns an
                // empty sequence instead.
                if (Attribute.ReferencedItem?.Attributes.Length < 1)
                {
                    return [];
                }
                // For a path of two attributes, the choices are the attributes of the class that
                // owns the second, final attribute.
                return Attribute.ReferencedItem?.Attributes.Last().OwningClass?.Attributes.ToArray() ?? System.Linq.Enumerable.Empty<DomainAttribute>();
            }
            return model;
        }

        /// <inheritdoc />
        protected override List<PropertyDefinition> BuildPropertiesOverride()
        {
            List<PropertyDefinition> properties = base.BuildPropertiesOverride();
            properties.Add(new(nameof(Attribute), Translations.Attribute, Translations.ColumnAttributeDescription, "AttributeIcon"));
            // The searchable flag is shown in the property list only in Advanced list mode.
            if (Model.List.Mode == ListMode.Advanced)
            {
                properties.Add(new(nameof(IsSearchable), Translations.IsSearchable, Translations.ColumnIsSearchableDescription, "SearchIcon"));
            }
            properties.Add(new(nameof(ColorAttribute), Translations.ColorAttribute, Translations.ColumnColorAttributeDescription, "AttributeIcon", Translations.ColorAccentCategory, 0, 3));
            // Shown read-only because AttributeValueAsColor is always true.
            properties.Add(new(nameof(AttributeValueAsColor), Translations.AttributeValueAsColor, Translations.AttributeValueAsColorDescription, null, Translations.ColorAccentCategory, 2, 3) { IsReadOnly = true });
            return properties;
        }

        private void Label_TextChanged(object sender, PropertyChangedEventArgs e)
        {
            _manager.RenameColumn(Model, Label.Text);
        }

        private void Attribute_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            _manager.SetAttribute(Model, Attribute.ReferencedItem);
        }

        private void ColorAttribute_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            _manager.SetColorAttribute(Model, ColorAttribute?.ReferencedItem);
        }

        /// <inheritdoc />
        protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The base handling runs before the column-specific cases.
            base.Model_PropertyChanged(sender, e);
            switch (e.PropertyName)
            {
                case nameof(Model.Name):
                    // The label shows the model's current name.
                    Label.Text = Model.Name;
                    break;
                case nameof(Model.Attribute):
                    // Pushing the model value back into the reference keeps the picker showing
                    // what the model holds.
                    Attribute.ReferencedItem = Model.Attribute;
                    // The property list is rebuilt after an attribute change.
                    BuildProperties();
                    // The list's preview data requirements are updated after the attribute change.
                    List.UpdatePreviewDataRequirements();
                    // IsEdgeSource depends on the attribute path having more than one element, so
                    // a new path can change it.
                    RaisePropertyChanged(nameof(IsEdgeSource));
                    break;
                case nameof(Model.IsSearchable):
                    RaisePropertyChanged(nameof(IsSearchable));
                    break;
                case nameof(Model.ColorAttribute):
                    // A color change refreshes the preview requirements but, unlike the attribute
                    // case, leaves the properties and edge state alone.
                    ColorAttribute.ReferencedItem = Model.ColorAttribute;
                    List.UpdatePreviewDataRequirements();
                    break;
            }
        }
    }
}
