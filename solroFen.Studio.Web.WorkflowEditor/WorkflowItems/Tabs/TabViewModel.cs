/*
 * Presents one Tab of a tab bar as editable properties: label text, mode, icon, child list and
 * target reference. Each property is a view-model filled from the model's current value and then
 * watched through a weak PropertyChanged handler, so user edits reach the model only through the
 * ITabBarManager. Model_PropertyChanged carries changes back the other way, copying each changed
 * model value into its view-model. Which properties are listed depends on the mode, and the target
 * reference candidates depend on the chosen child list, so changes to either rebuild the property
 * list.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Enums;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Referencing.Attributes;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.TranslatableText;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.FontAwesome;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Base;
using solroFen.Studio.Web.WorkflowEditor.Properties;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Tabs
{
    /// <summary>
    /// A <see cref="TabViewModel"/> represents an element placed inside a <see cref="TabBarViewModel"/>.
    /// </summary>
    public class TabViewModel : WebWorkflowItemViewModel<Tab>
    {
        private readonly ITabBarManager _manager;

        /// <summary>
        /// The parent bar, whose Binding supplies the ChildList candidates.
        /// </summary>
        public TabBarViewModel TabView { get; }
        public override string Icon => nameof(TabIcon);
        public override string TypeName => Translations.Tab;
        public override bool CanBeTranslated => true;

        public TranslatableTextViewModel Label { get; }
        public EnumViewModel<TabMode> Mode { get; }
        public Reference<FontAwesomeIcon> TabIcon { get; }
        public Reference<ComplexAttribute> ChildList { get; }
        public Reference<ComplexAttribute> TargetReference { get; }

        public TabViewModel(
            WebWorkflowEditorViewModel editor,
            Tab model,
            TabBarViewModel tabView,
            ITabBarManager manager)
            : base(editor, model)
        {
            _manager = manager;
            TabView = tabView;
            // Each Initialize call wires a weak handler that forwards edits to the manager; the
            // models' values are read before the handlers are attached.
            Label = InitializeLabel(model);
            Mode = InitializeMode(model);
            TabIcon = InitializeTabIcon(model);
            ChildList = InitializeChildList(tabView, model);
            // Runs last; its selector reads the child list from the Tab model, not from the
            // ChildList view-model, so new candidates appear only once the manager has stored the
            // child list on the model.
            TargetReference = InitializeTargetReference(model);
        }

        private TranslatableTextViewModel InitializeLabel(Tab model)
        {
            var label = Editor.CreateTranslatableText(model);
            // nameof(Label.Text) is the constant "Text", evaluated at compile time, so using Label
            // here before the property is assigned is fine; only changes to Text reach the
            // handler.
            PropertyChangedEventManager.AddHandler(label, Label_TextChanged, nameof(Label.Text));
            return label;
        }

        private EnumViewModel<TabMode> InitializeMode(Tab model)
        {
            // Descriptions are looked up in Translations by the enum member's name, so
            // TabMode.Children uses the resource key "Children"; a missing key gives a null
            // description.
            var vm = new EnumViewModel<TabMode>(
                modeItem => new EnumItem<TabMode>
                {
                    Value = modeItem,
                    Description = Translations.ResourceManager.GetString(modeItem.ToString())
                },
                null);
            // Selects the entry matching the stored mode; if none matches, SelectedItem stays
            // null.
            vm.SelectedItem = vm.Items.FirstOrDefault(i => i.Value == model.Mode);
            PropertyChangedEventManager.AddHandler(vm, Mode_SelectedItemChanged, nameof(vm.SelectedItem));
            return vm;
        }

        private Reference<FontAwesomeIcon> InitializeTabIcon(Tab model)
        {
            // The current icon is passed to the constructor, so it is already set when the handler
            // is attached and is not sent back to the manager.
            var iconVm = new Reference<FontAwesomeIcon>(new IconSelector().SelectIcon, model.TabIcon);
            PropertyChangedEventManager.AddHandler(iconVm, Icon_PropertyChanged, nameof(TabIcon.ReferencedItem));
            return iconVm;
        }

        /// <summary>
        /// The selector lambda captures tabView and reads Binding.ReferencedItem each time it runs,
        /// so it follows later changes to the bar's binding.
        /// </summary>
        private Reference<ComplexAttribute> InitializeChildList(TabBarViewModel tabView, Tab model)
        {
            // Candidates are the list-child attributes of the class bound to the parent bar; with
            // no binding the list is empty.
            var childList = new Reference<ComplexAttribute>(new AttributeSelector(() =>
                    tabView.Binding.ReferencedItem?.Attributes ?? Enumerable.Empty<DomainAttribute>(), AttributeType.ListChild)
                .SelectComplexAttribute, model.ChildList);
            PropertyChangedEventManager.AddHandler(childList, ChildList_PropertyChanged, nameof(ChildList.ReferencedItem));
            return childList;
        }

        private Reference<ComplexAttribute> InitializeTargetReference(Tab tab)
        {
            // Candidates are the attributes of the class referenced by the child list's last
            // attribute, offered with AttributeType.Navigation; a null child list, an empty
            // attribute path or a missing ReferenceClass gives an empty array.
            var target = new Reference<ComplexAttribute>(new AttributeSelector(
                    () => tab.ChildList?.Attributes.LastOrDefault()?.ReferenceClass?.Attributes.ToArray() ?? [],
                    AttributeType.Navigation)
                .SelectComplexAttribute, tab.TargetReference);

            PropertyChangedEventManager.AddHandler(target, TargetReference_PropertyChanged, nameof(TargetReference.ReferencedItem));
            return target;
        }

        protected override System.Collections.Generic.List<PropertyDefinition> BuildPropertiesOverride()
        {
            // The base definitions are kept, and the tab-specific ones are appended after them.
            var properties = base.BuildPropertiesOverride();
            // TabIcon and Mode are listed in every mode.
            properties.Add(new PropertyDefinition(
                nameof(TabIcon),
                Translations.TabIcon,
                Translations.TabIconDescription,
                "ImageIcon",
                Translations.General));
            properties.Add(new PropertyDefinition(
                nameof(Mode),
                Translations.TabMode,
                Translations.TabModeDescription,
                "TypeIcon",
                Translations.General,
                1));
            // The child list and target reference fields appear only in Children mode, so
            // BuildProperties must be rerun whenever the mode changes.
            if (Model.Mode == TabMode.Children)
            {
                // Both Children-mode fields are placed in the SubList category rather than
                // General.
                properties.Add(new PropertyDefinition(
                    nameof(ChildList),
                    Translations.ChildList,
                    Translations.ChildListDescription,
                    "AttributeIcon",
                    Translations.SubList));
                properties.Add(new PropertyDefinition(
                    nameof(TargetReference),
                    Translations.TargetReference,
                    Translations.TargetReferenceDescription,
                    "AttributeIcon",
                    Translations.SubList));
            }
            return properties;
        }

        /// <summary>
        /// Together with the Name case in Model_PropertyChanged, this keeps Label.Text and the
        /// model's Name in step.
        /// </summary>
        private void Label_TextChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Every label text change renames the model right away.
            _manager.Rename(Model, Label.Text);
        }

        private void Mode_SelectedItemChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A cleared selection writes the TabMode default value rather than leaving the mode
            // unchanged.
            _manager.SetMode(Model, Mode.SelectedItem?.Value ?? default);
        }

        private void Icon_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            _manager.SetIcon(Model, TabIcon.ReferencedItem);
        }

        private void ChildList_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            _manager.SetChildList(Model, ChildList.ReferencedItem);
        }

        private void TargetReference_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            _manager.SetTargetReference(Model, TargetReference.ReferencedItem);
        }

        [ExcludeFromCodeCoverage]
        protected override void Model_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.Model_PropertyChanged(sender, e);
            // Cases not listed here, apart from what the base class handles, leave the view-model
            // unchanged.
            switch (e.PropertyName)
            {
                case nameof(Model.TabIcon):
                    // Copies icon changes made elsewhere, for example by undo or by another view,
                    // into the reference.
                    TabIcon.ReferencedItem = Model.TabIcon;
                    break;

                case nameof(Model.Name):
                    Label.Text = Model.Name;
                    break;

                case nameof(Model.Mode):
                    // If no item matches the new mode, the selection becomes null.
                    Mode.SelectedItem = Mode.Items.FirstOrDefault(i => i.Value == Model.Mode);
                    // Rebuilds the property list to show or hide the child list field for the new
                    // mode.
                    BuildProperties();
                    break;

                case nameof(Model.ChildList):
                    ChildList.ReferencedItem = Model.ChildList;
                    // Rebuilding refreshes the property grid, as the target reference candidates
                    // depend on the chosen child list.
                    BuildProperties();
                    break;

                case nameof(Model.TargetReference):
                    // No rebuild is needed here, because the set of listed properties does not
                    // depend on the target reference.
                    TargetReference.ReferencedItem = Model.TargetReference;
                    break;
            }
        }
    }
}
