/*
 * Edits a cockpit button and its action in the property panel by wrapping a ChartButton and its
 * CockpitAction in bindable selectors and child view model lists. The sync runs both ways. When a
 * selector changes, its handler writes the choice into the entity. When the entity raises property
 * or collection changes, the matching selector is updated or the DefaultValues and Filters lists
 * are patched. BuildPropertiesInternal picks which property rows to show from the action type,
 * endpoint and modes, and the handlers call BuildProperties whenever one of those inputs changes.
 * All subscriptions go through the WPF weak event managers, so the entities do not keep this view
 * model alive.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using solroFen.Studio.Core.Contract.Enums;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Controls.Routes;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Entities.Interfaces;
using solroFen.Studio.Core.FontAwesome;
using ButtonClass = solroFen.Studio.Web.Entities.ButtonClass;

namespace solroFen.Studio.Web.CockpitEditor.CockpitItems.Button
{
    public class ButtonViewModel : CockpitItemViewModel, IDefaultValuePropertyPresenter
    { 
        /// <summary>
        /// Editor that owns this item; used for filter view models and for creating or removing
        /// default values.
        /// </summary>
        private readonly CockpitEditorViewModel _editor;
        /// <summary>
        /// Repository passed on to every DefaultValueViewModel this class builds.
        /// </summary>
        private readonly IWebWorkflowRepository _workflowRepository;
        /// <summary>
        /// Item manager that creates and removes filters on the action.
        /// </summary>
        private readonly ICockpitItemManager _itemManager;
        public ButtonViewModel(CockpitEditorViewModel editor, ChartButton button, IWebWorkflowRepository workflowRepository, ICockpitItemManager itemManager) : base(editor, button)
        { 
            _editor = editor;
            _workflowRepository = workflowRepository;
            _itemManager = itemManager;

            // An empty property name subscribes to every property change of the button, which
            // Button_PropertyChanged then filters by name.
            PropertyChangedEventManager.AddHandler(Button, Button_PropertyChanged, string.Empty);

            // The icon reference starts at the button's current icon and uses the icon selector to
            // pick a new one.
            ButtonIcon = new Reference<FontAwesomeIcon>(new IconSelector().SelectIcon, Button.ButtonIcon);
            PropertyChangedEventManager.AddHandler(ButtonIcon, Icon_ReferencedItemChanged, nameof(ButtonIcon.ReferencedItem));

            ButtonClass = new EnumViewModel<ButtonClass>(CreateButtonClass);
            // The initial selection is set before the handler is attached, so it is not written
            // back to the button. If button.Class matches no item, the selection stays null.
            ButtonClass.SelectedItem = ButtonClass.Items.FirstOrDefault(i => i.Value == button.Class);
            PropertyChangedEventManager.AddHandler(ButtonClass, ButtonClass_SelectedItemChanged, nameof(ButtonClass.SelectedItem));

            // The endpoint reference is built from the button's web project and starts at the
            // action's current endpoint.
            Endpoint = editor.Factory.CreateEndpointReference(button.WebProject, Action.Endpoint);
            PropertyChangedEventManager.AddHandler(Endpoint, Endpoint_ReferencedItemChanged, nameof(Endpoint.ReferencedItem));

            // The three mode selectors need Action to exist, and their validity predicates read
            // the action's current modes.
            RouteMode = InitializeRouteMode();
            ActionMode = InitializeActionMode();
            DisplayMode = InitializeDisplayMode();
            // The child lists are filled before their collection handlers are attached, so the
            // initial entries are not added twice.
            BuildDefaultValues();
            CollectionChangedEventManager.AddHandler(Action.DefaultValues, Action_DefaultValuesChanged);
            BuildFilters();
            CollectionChangedEventManager.AddHandler(button.Action.Filters, Action_FiltersChanged);
            // This subscribes to the action instance present at construction time.
            PropertyChangedEventManager.AddHandler(Action, Action_PropertyChanged, string.Empty);
        }

        /// <summary>
        /// Returns null if the underlying cockpit item is not a ChartButton.
        /// </summary>
        public ChartButton Button => CockpitItem as ChartButton;
        public override string TypeName => Resources.Translations.Button;
        public override string Icon => "ButtonIcon";
        public EnumViewModel<ButtonClass> ButtonClass { get; }
        public Reference<FontAwesomeIcon> ButtonIcon { get; }   
        public CockpitAction Action
        {
            get => Button.Action;
            set => Button.Action = value;
        }
        /// <summary>
        /// The button itself acts as the route owner passed to the editor's default value
        /// operations.
        /// </summary>
        public IRouteOwner RouteOwner => Button;
        public ActionType Type
        {
            get => Action.Type;
            set => Action.Type = value;
        }
        public Reference<Endpoint> Endpoint { get; }
        public EnumViewModel<RouteMode> RouteMode { get; }
        public ObservableCollection<DefaultValueViewModel> DefaultValues { get; } = [];
        public ObservableCollection<FilterViewModel> Filters { get; } = [];
        public EnumViewModel<ActionMode> ActionMode { get; }
        public string Address
        {
            get => Action.Address;
            set => Action.Address = value;
        }
        public string ClassFormula
        {
            get => Action.ClassFormula;
            set =>Action.ClassFormula = value;
        }
        public EnumViewModel<DisplayMode> DisplayMode { get; }

        // routing, etc.
        private EnumViewModel<RouteMode> InitializeRouteMode()
        {
            var result = new EnumViewModel<RouteMode>(CreateRouteMode, IsValidRouteMode);
            result.SelectedItem = result.Items.FirstOrDefault(i => i.Value == Action.RouteMode);
            PropertyChangedEventManager.AddHandler(result, RouteMode_SelectedItemChanged, nameof(result.SelectedItem));
            return result;
        }
        /// <summary>
        /// Delete and Copy are offered only when the action already uses them. For example, with
        /// RouteMode New, Delete returns false; with RouteMode Delete, Delete returns true.
        /// </summary>
        private bool IsValidRouteMode(RouteMode mode)
        {
            return
                !new[] { Entities.RouteMode.Delete, Entities.RouteMode.Copy }.Contains(mode)
                || mode == Action.RouteMode;
        }
        private EnumViewModel<ActionMode> InitializeActionMode()
        {
            var result = new EnumViewModel<ActionMode>(CreateActionMode, IsValidActionMode);
            result.SelectedItem = result.Items.FirstOrDefault(i => i.Value == Action.ActionMode);
            PropertyChangedEventManager.AddHandler(result, ActionMode_SelectedItemChanged, nameof(result.SelectedItem));
            return result;
        }
        /// <summary>
        /// Only ConnectDatabase, CopyToClipboard and CallJavaScript are always selectable. Any
        /// other mode, such as OpenFileExplorer, passes only when it is already the action's mode.
        /// </summary>
        private bool IsValidActionMode(ActionMode mode)
        {
            return
                mode == Entities.ActionMode.ConnectDatabase
                || mode == Entities.ActionMode.CopyToClipboard
                || mode == Entities.ActionMode.CallJavaScript
                || mode == Action.ActionMode;
        }
        private EnumItem<RouteMode> CreateRouteMode(RouteMode item) => new EnumItem<RouteMode> { Value = item, Description = Entities.Properties.EnumValueDisplayNames.ResourceManager.GetString(item.GetDeclaredName()) };
        private EnumItem<ActionMode> CreateActionMode(ActionMode item) => new EnumItem<ActionMode> { Value = item, Description = Entities.Properties.EnumValueDisplayNames.ResourceManager.GetString(item.GetDeclaredName()) };
        private EnumViewModel<DisplayMode> InitializeDisplayMode()
        {
            var result = new EnumViewModel<DisplayMode>(CreateDisplayMode, DisplayModeSelectable);
            result.SelectedItem = result.Items.FirstOrDefault(d => d.Value == Action.DisplayMode);
            PropertyChangedEventManager.AddHandler(result, DisplayMode_SelectedItemChanged, nameof(result.SelectedItem));
            return result;
        }
        private EnumItem<DisplayMode> CreateDisplayMode(DisplayMode displayMode)
        {
            return new EnumItem<DisplayMode>
            {
                Value = displayMode, 
                Description = Entities.Properties.EnumValueDisplayNames.ResourceManager.GetString(displayMode.GetDeclaredName())
            };
        }
        /// <summary>
        /// Plugin is rejected only when an endpoint exists and does not point to a form. With no
        /// endpoint, the null-conditional yields null, null == false is false, and Plugin stays
        /// selectable.
        /// </summary>
        private bool DisplayModeSelectable(DisplayMode displayMode)
        {
            if(displayMode == Entities.DisplayMode.Plugin && Action.Endpoint?.PointsToForm == false)
                return false;

            return true;
        }

        /// <summary>
        /// Clears the list and rebuilds one view model per entity default value, in entity order.
        /// It runs at construction and on a collection Reset.
        /// </summary>
        private void BuildDefaultValues()
        {
            DefaultValues.Clear();
            foreach (var defaultValue in Action.DefaultValues)
            {
                DefaultValues.Add(
                    new DefaultValueViewModel(defaultValue, this, Button.WebProject, _workflowRepository)
                );
            }
        }
        /// <summary>
        /// Same clear-and-rebuild pattern as BuildDefaultValues, used for the filter list.
        /// </summary>
        private void BuildFilters()
        {
            Filters.Clear();
            foreach (var filter in Button.Action.Filters)
                Filters.Add(new FilterViewModel(filter, _editor));
        }

        private EnumItem<ButtonClass> CreateButtonClass(ButtonClass item) => new EnumItem<ButtonClass> { Value = item, Description = item.ToString() };
        /// <summary>
        /// The base rows come first. The Endpoint type adds endpoint, route mode and filter rows,
        /// while the Client type adds the command row plus a row for its mode. Any other type adds
        /// only the general and type rows.
        /// </summary>
        protected override List<PropertyDefinition> BuildPropertiesInternal()
        {
            var result = base.BuildPropertiesInternal();
            result.Add(new PropertyDefinition(nameof(ButtonIcon), Resources.Translations.ButtonIcon, Resources.Translations.ButtonIconDescription, "ImageIcon", Resources.Translations.General));
            result.Add(new PropertyDefinition(nameof(ButtonClass), Resources.Translations.ButtonClass, Resources.Translations.ButtonClassDescription, "CSSClassIcon", Resources.Translations.General, 1));
            result.Add(new PropertyDefinition(nameof(Type), Resources.Translations.Type, Resources.Translations.ActionTypeDescription, "TypeIcon", Resources.Translations.Action, 0));
            if (Type == ActionType.Endpoint)
            {
                result.Add(new PropertyDefinition(nameof(Endpoint), Resources.Translations.Endpoint, Resources.Translations.EndpointDescription, "RouteIcon", Resources.Translations.Action, 1));
                result.Add(new PropertyDefinition(nameof(RouteMode), Resources.Translations.Mode, Resources.Translations.ModeDescription, "TypeIcon", Resources.Translations.Action, 2));
                // The check is written as == true so that a missing endpoint hides the display
                // mode row.
                if (Action.Endpoint?.PointsToView == true)
                {
                    result.Add(new PropertyDefinition(nameof(DisplayMode), Resources.Translations.DisplayMode, Resources.Translations.DisplayModeDescription, "PlacementIcon", Resources.Translations.Action, 5));
                }
                // Default values are editable only for Modification and New route modes.
                // Action_PropertyChanged rebuilds the rows when RouteMode changes, so this row
                // appears and disappears with it.
                if (Action.RouteMode == Entities.RouteMode.Modification || Action.RouteMode == Entities.RouteMode.New)
                {
                    result.Add(new ListPropertyDefinition(nameof(DefaultValues), Resources.Translations.DefaultValues, Resources.Translations.DefaultValuesDescription, MoveDefaultValue, CreateDefaultValue, RemoveDefaultValue, "DefaultValueIcon", Resources.Translations.Action, 6));
                }
                result.Add(new ListPropertyDefinition(nameof(Filters), Resources.Translations.Filters, Resources.Translations.FiltersDescription, MoveFilter, CreateFilter, RemoveFilter, "FilterIcon", Resources.Translations.Action, 7));
            }
            else if (Type == ActionType.Client)
            {
                result.Add(new PropertyDefinition(nameof(ActionMode), Resources.Translations.Command, Resources.Translations.CommandDescription, "ActionIcon", Resources.Translations.Action, 10));
                // CallJavaScript shows the Address row. CopyToClipboard and OpenFileExplorer show
                // the ClassFormula row. Other modes show neither.
                if (Action.ActionMode == Entities.ActionMode.CallJavaScript)
                {
                    result.Add(new PropertyDefinition(nameof(Address), Resources.Translations.Address, Resources.Translations.AddressDescription, "WebIcon", Resources.Translations.Action, 11));
                }
                else if (Action.ActionMode == Entities.ActionMode.CopyToClipboard || Action.ActionMode == Entities.ActionMode.OpenFileExplorer)
                {
                    result.Add(new PropertyDefinition(nameof(ClassFormula), Resources.Translations.ClassFormula, Resources.Translations.ClassFormulaDescription, "FunctionIcon", Resources.Translations.Action, 12));
                }
            }
            return result;
        }
        /// <summary>
        /// Only the entity collection is moved here. Filters follows when Action_FiltersChanged
        /// receives the Move notification.
        /// </summary>
        private void MoveFilter(int oldIndex, int newIndex)
        {
            Button.Action.Filters.Move(oldIndex, newIndex);
        }
        private void CreateFilter()
        {
            _itemManager.CreateFilter(Button.Action);
        }
        /// <summary>
        /// Anything other than a FilterViewModel, including null, is ignored.
        /// </summary>
        private void RemoveFilter(object filter)
        {
            if (filter is not FilterViewModel item)
                return;

            // The filter is removed through the item manager in the button's cockpit. The view
            // model list reacts through Action_FiltersChanged if the collection reports the
            // removal.
            _itemManager.Remove(Button.Cockpit, item.Filter);
        }
        /// <summary>
        /// As with filters, only the entity list is moved, and DefaultValues mirrors it through
        /// Action_DefaultValuesChanged.
        /// </summary>
        private void MoveDefaultValue(int oldIndex, int newIndex)
        {
            Action.DefaultValues.Move(oldIndex, newIndex);
        }
        private void CreateDefaultValue()
        {
            _editor.CreateDefaultValue(RouteOwner);
        }
        /// <summary>
        /// Non-DefaultValueViewModel arguments, including null, are ignored.
        /// </summary>
        private void RemoveDefaultValue(object defaultValue)
        {
            if (defaultValue is not DefaultValueViewModel item)
                return;

            _editor.RemoveDefaultValue(item.DefaultValue, RouteOwner);
        }
        private void ButtonClass_SelectedItemChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null selection writes the enum's zero value instead of leaving the class
            // unchanged.
            Button.Class = ButtonClass.SelectedItem?.Value ?? 0;
        }
        /// <summary>
        /// Pushes entity changes back into the selectors. Setting a selector here re-enters its
        /// SelectedItem handler, which writes the same value back to the button.
        /// </summary>
        private void Button_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(Button.Name):
                    Title.Text = Button.Name;
                    break;
                case nameof(Button.ButtonIcon):
                    ButtonIcon.ReferencedItem = Button.ButtonIcon;
                    break;
                case nameof(Button.Class):
                    ButtonClass.SelectedItem = ButtonClass.Items.FirstOrDefault(ct => ct.Value == Button.Class);
                    break;
                case nameof(Button.Action):
                    // Only a notification is raised here, and no resubscription happens.
                    RaisePropertyChanged(nameof(Action));
                    break;
            }
        }
        /// <summary>
        /// Type, RouteMode and ActionMode changes rebuild the property rows because
        /// BuildPropertiesInternal branches on them. DisplayMode, Address and ClassFormula do not
        /// affect which rows exist.
        /// </summary>
        void Action_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(Action.Type):
                    RaisePropertyChanged(nameof(Type));
                    BuildProperties();
                    break;
                case nameof(Action.Endpoint):
                    // Assigning the reference triggers Endpoint_ReferencedItemChanged, which
                    // rebuilds the rows for the new endpoint.
                    Endpoint.ReferencedItem = Action.Endpoint;
                    break;
                case nameof(Action.RouteMode):
                    // The selector is re-synced first so the panel shows the new mode before the
                    // rows are rebuilt.
                    RouteMode.SelectedItem = RouteMode.Items.FirstOrDefault(i => i.Value == Action.RouteMode);
                    RaisePropertyChanged(nameof(Action.RouteMode));
                    BuildProperties();
                    break;
                case nameof(Action.ActionMode):
                    ActionMode.SelectedItem = ActionMode.Items.FirstOrDefault(i => i.Value == Action.ActionMode);
                    RaisePropertyChanged(nameof(Action.ActionMode));
                    BuildProperties();
                    break;
                case nameof(Action.DisplayMode):
                    DisplayMode.SelectedItem = DisplayMode.Items.FirstOrDefault(d => d.Value == Action.DisplayMode);
                    break;
                case nameof(Action.Address):
                    RaisePropertyChanged(nameof(Action.Address));
                    break;
                case nameof(Action.ClassFormula):
                    RaisePropertyChanged(nameof(Action.ClassFormula));
                    break;
            }
        }
        /// <summary>
        /// Reset rebuilds the whole list and Move mirrors the index change. Every other action
        /// removes view models whose DefaultValue is the same instance as an old item, then appends
        /// new items at the end rather than at NewStartingIndex.
        /// </summary>
        void Action_DefaultValuesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Reset:
                    BuildDefaultValues();
                    break;
                case NotifyCollectionChangedAction.Move:
                    DefaultValues.Move(e.OldStartingIndex, e.NewStartingIndex);
                    break;
                default:
                    // OldItems and NewItems can be null depending on the change kind, so each
                    // falls back to an empty sequence.
                    foreach (var item in e.OldItems?.OfType<DefaultValue>() ?? [])
                    {
                        var match = DefaultValues.FirstOrDefault(i => i.DefaultValue == item);
                        if (match != null)
                        {
                            DefaultValues.Remove(match);
                        }
                    }
                    foreach (var item in e.NewItems?.OfType<DefaultValue>() ?? [])
                    {
                        DefaultValues.Add(new DefaultValueViewModel(item, this, Button.WebProject, _workflowRepository));
                    }
                    break;
            }
        }
        /// <summary>
        /// Mirrors Action_DefaultValuesChanged for filters. Matching is by CockpitFilter instance,
        /// and added filters are appended at the end of Filters.
        /// </summary>
        void Action_FiltersChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Reset:
                    BuildFilters();
                    break;
                case NotifyCollectionChangedAction.Move:
                    Filters.Move(e.OldStartingIndex, e.NewStartingIndex);
                    break;
                default:
                    foreach (var filter in e.OldItems?.OfType<CockpitFilter>() ?? [])
                    {
                        var match = Filters.FirstOrDefault(f => f.Filter == filter);
                        if (match != null)
                        {
                            Filters.Remove(match);
                        }
                    }
                    foreach (var filter in e.NewItems?.OfType<CockpitFilter>() ?? [])
                    {
                        Filters.Add(new FilterViewModel(filter, _editor));
                    }
                    break;
            }
        }
        /// <summary>
        /// Writes the picked icon into the button. Button_PropertyChanged then sets the same
        /// reference back.
        /// </summary>
        private void Icon_ReferencedItemChanged(object sender, PropertyChangedEventArgs e)
        {
            Button.ButtonIcon = ButtonIcon.ReferencedItem; 
        }
        /// <summary>
        /// Writes the endpoint, then forces DisplayMode to Default when the new endpoint is missing
        /// or not a form and the current mode is not already Default. This keeps Plugin, which
        /// DisplayModeSelectable rejects for non-form endpoints, from staying selected. For
        /// example, switching from a form endpoint with Plugin to a view endpoint sets Default, and
        /// the rows are then rebuilt because the DisplayMode row depends on PointsToView.
        /// </summary>
        private void Endpoint_ReferencedItemChanged(object sender, PropertyChangedEventArgs e)
        {
            Action.Endpoint = Endpoint.ReferencedItem;
            if (Endpoint.ReferencedItem?.PointsToForm != true && DisplayMode.SelectedItem?.Value != Studio.Web.Entities.DisplayMode.Default)
            {
                Action.DisplayMode = Studio.Web.Entities.DisplayMode.Default;
            }
            BuildProperties();
        }
        /// <summary>
        /// A null selection writes the enum's zero value. The resulting Action change comes back
        /// through Action_PropertyChanged, which re-selects the item and rebuilds the rows.
        /// </summary>
        private void RouteMode_SelectedItemChanged(object sender, PropertyChangedEventArgs e)
        {
            Action.RouteMode = RouteMode.SelectedItem?.Value ?? 0;
        }
        /// <summary>
        /// Same write-back as route mode. The new mode decides whether the Address or ClassFormula
        /// row is shown.
        /// </summary>
        private void ActionMode_SelectedItemChanged(object sender, PropertyChangedEventArgs e)
        {
            Action.ActionMode = ActionMode.SelectedItem?.Value ?? 0;
        }
        /// <summary>
        /// Writes the chosen display mode into the action, or the zero value when nothing is
        /// selected.
        /// </summary>
        private void DisplayMode_SelectedItemChanged(object sender, PropertyChangedEventArgs e)
        {
            Action.DisplayMode = DisplayMode.SelectedItem?.Value ?? 0;
        }
    }
}
