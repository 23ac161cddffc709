/*
 * Presents a Tile and its Action as editable properties for the cockpit editor, writing every edit
 * straight through to the entities. The constructor wires two-way syncing: weak listeners on the
 * Tile, its Action, the Action's DefaultValues and Filters collections, and the icon and endpoint
 * references copy changes in both directions. Three enum selectors (route mode, action mode,
 * display mode) and two mirrored child lists (default values, filters) are built from the current
 * Action state. BuildPropertiesInternal picks the property rows from the current Type, Endpoint,
 * RouteMode and ActionMode. Changes to those values trigger BuildProperties again.
 */
using solroFen.Studio.Core.Contract.Enums;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.FontAwesome;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Controls.Routes;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Entities.Interfaces;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace solroFen.Studio.Web.CockpitEditor.CockpitItems.Tiles
{
    public class TileViewModel : CockpitItemViewModel, IDefaultValuePropertyPresenter
    {
        /// <summary>
        /// Kept so that each FilterViewModel built by BuildFilters and by Action_FiltersChanged
        /// gets the editor, and so that default-value creation and removal can go through it.
        /// </summary>
        private readonly CockpitEditorViewModel _editor;
        /// <summary>
        /// Handed to every DefaultValueViewModel this class creates.
        /// </summary>
        private readonly IWebWorkflowRepository _workflowRepository;
        private readonly ICockpitItemManager _itemManager;

        public TileViewModel(CockpitEditorViewModel editor, Tile tile, IWebWorkflowRepository workflowRepository, ICockpitItemManager itemManager)
            : base(editor, tile) 
        {

            _editor = editor;
            _workflowRepository = workflowRepository;
            _itemManager = itemManager;

            // The weak event manager lets the Tile hold this view model only weakly. An empty
            // property name subscribes to every property change, which Tile_PropertyChanged then
            // filters by name.
            PropertyChangedEventManager.AddHandler(Tile, Tile_PropertyChanged, string.Empty);
            TileIcon = new Reference<FontAwesomeIcon>(new IconSelector().SelectIcon, Tile.TileIcon);
            PropertyChangedEventManager.AddHandler(TileIcon, Icon_ReferencedItemChanged, nameof(TileIcon.ReferencedItem));

            // The endpoint reference starts from the Action's current endpoint and, like the other
            // state, must exist before InitializeDisplayMode and BuildPropertiesInternal read it.
            Endpoint = editor.Factory.CreateEndpointReference(tile.WebProject, Tile.Action.Endpoint, null);
            PropertyChangedEventManager.AddHandler(Endpoint, Endpoint_ReferencedItemChanged, nameof(Endpoint.ReferencedItem));

            RouteMode = InitializeRouteMode();
            ActionMode = InitializeActionMode();
            DisplayMode = InitializeDisplayMode();

            BuildDefaultValues();
            // The lists are filled before their collection listeners are attached, so the initial
            // fill raises no mirrored changes.
            CollectionChangedEventManager.AddHandler(Tile.Action.DefaultValues, Action_DefaultValuesChanged);

            BuildFilters();
            CollectionChangedEventManager.AddHandler(Tile.Action.Filters, Action_FiltersChanged);


            PropertyChangedEventManager.AddHandler(Tile.Action, Action_PropertyChanged, string.Empty);
            // Runs last, once every member that the property rows refer to is assigned.
            BuildProperties();
        }

        /// <summary>
        /// Every row binds through this cast. The constructor always passes a Tile, so the cast
        /// only yields null if CockpitItem is replaced by another type.
        /// </summary>
        public Tile Tile => CockpitItem as Tile;

        public override string TypeName => Resources.Translations.Tile;

        public override string Icon => "ButtonIcon";

        public Reference<FontAwesomeIcon> TileIcon { get; }

        /// <summary>
        /// The setter raises no notification itself. The view refreshes when the Tile echoes the
        /// change and Tile_PropertyChanged re-raises IconColor. Width, Address and ClassFormula
        /// work the same way through their handlers.
        /// </summary>
        public Color IconColor
        {
            get => Tile.IconColor;
            set => Tile.IconColor = value;
        }

        public IRouteOwner RouteOwner => Tile;

        public Reference<Endpoint> Endpoint { get; }

        public EnumViewModel<RouteMode> RouteMode { get; }

        public ObservableCollection<DefaultValueViewModel> DefaultValues { get; } = [];

        public ObservableCollection<FilterViewModel> Filters { get; } = [];

        public EnumViewModel<ActionMode> ActionMode { get; }

        public string Address
        {
            get => Tile.Action.Address;
            set => Tile.Action.Address = value;
        }

        public string ClassFormula
        {
            get => Tile.Action.ClassFormula;
            set => Tile.Action.ClassFormula = value;
        }

        public ActionType Type
        {
            get => Tile.Action.Type;
            set => Tile.Action.Type = value;
        }

        public int Width
        {
            get => Tile.Width;
            set => Tile.Width = value;
        }

        public EnumViewModel<DisplayMode> DisplayMode { get; }

        private EnumViewModel<RouteMode> InitializeRouteMode()
        {
            var vm = new EnumViewModel<RouteMode>(CreateRouteMode, IsValidRouteMode);
            // SelectedItem is set before the change handler is attached, so this initial selection
            // does not write back to the Action. If no item matches the stored value, the
            // selection stays null.
            vm.SelectedItem = vm.Items.FirstOrDefault(i => i.Value == Tile.Action.RouteMode);
            PropertyChangedEventManager.AddHandler(vm, RouteMode_SelectedItemChanged, nameof(vm.SelectedItem));
            return vm;
        }

        private bool IsValidRouteMode(RouteMode mode)
        {
            // The && binds tighter than ||, so NoRoute and ShowPrompt pass only when they are
            // already the Action's stored value. Example: a stored ShowPrompt lets ShowPrompt pass
            // but NoRoute still fails, while every other mode always passes.
            return mode != Entities.RouteMode.NoRoute && mode != Entities.RouteMode.ShowPrompt || mode == Tile.Action.RouteMode;
        }

        private EnumViewModel<ActionMode> InitializeActionMode()
        {
            var vm = new EnumViewModel<ActionMode>(CreateActionMode, IsValidActionMode);
            vm.SelectedItem = vm.Items.FirstOrDefault(i => i.Value == Tile.Action.ActionMode);
            PropertyChangedEventManager.AddHandler(vm, ActionMode_SelectedItemChanged, nameof(vm.SelectedItem));
            return vm;
        }

        /// <summary>
        /// Back, Refresh and OpenUrl always pass. Any other mode passes only when it equals the
        /// Action's current ActionMode.
        /// </summary>
        private bool IsValidActionMode(ActionMode mode)
        {
            switch(mode)
            {
                case Entities.ActionMode.Back:
                case Entities.ActionMode.Refresh:
                case Entities.ActionMode.OpenUrl:
                    return true;
                default:
                    return mode == Tile.Action.ActionMode;
            }
        }

        private EnumItem<RouteMode> CreateRouteMode(RouteMode item)
        {
            return new EnumItem<RouteMode>
            {
                Value = item,
                Description = Entities.Properties.EnumValueDisplayNames.ResourceManager.GetString(item.GetDeclaredName()),
            };
        }

        private EnumItem<ActionMode> CreateActionMode(ActionMode item)
        {
            return new EnumItem<ActionMode>
            {
                Value = item,
                Description = Entities.Properties.EnumValueDisplayNames.ResourceManager.GetString(item.GetDeclaredName()),
            };
        }

        private EnumViewModel<DisplayMode> InitializeDisplayMode()
        {
            var vm = new EnumViewModel<DisplayMode>(CreateDisplayMode, DisplayModeSelectable);
            vm.SelectedItem = vm.Items.FirstOrDefault(d => d.Value == Tile.Action.DisplayMode);
            PropertyChangedEventManager.AddHandler(vm, DisplayMode_SelectedItemChanged, nameof(vm.SelectedItem));
            return vm;
        }

        private EnumItem<DisplayMode> CreateDisplayMode(DisplayMode displayMode)
        {
            return new EnumItem<DisplayMode>
            {
                Value = displayMode,
                Description = Entities.Properties.EnumValueDisplayNames.ResourceManager.GetString(displayMode.GetDeclaredName()),
            };
        }

        /// <summary>
        /// Window is refused only when an endpoint is set and does not point to a form. With no
        /// endpoint, null == false is false, so Window stays selectable.
        /// </summary>
        private bool DisplayModeSelectable(DisplayMode displayMode)
        {
            if (displayMode == Entities.DisplayMode.Window)
            {
                if (Tile.Action.Endpoint?.PointsToForm == false)
                    return false;
            }
            return true;
        }

        private void BuildDefaultValues()
        {
            // Rebuilds from scratch, one view model per entity in the Action's order. The
            // constructor uses it, and so does a Reset notification.
            DefaultValues.Clear();
            foreach (var defaultValue in Tile.Action.DefaultValues)
            {
                DefaultValues.Add(new DefaultValueViewModel(defaultValue, this, Tile.WebProject, _workflowRepository));
            }
        }

        private void BuildFilters()
        {
            // Same clear-and-rebuild as BuildDefaultValues, in the order of Tile.Action.Filters.
            Filters.Clear();
            foreach (var filter in Tile.Action.Filters)
            {
                Filters.Add(new FilterViewModel(filter, _editor));
            }
        }

        protected override List<PropertyDefinition> BuildPropertiesInternal()
        {
            var properties = base.BuildPropertiesInternal();

            // The General group holds icon, colour and width in positions 0 to 2. Rows in the
            // Action group depend on Type and the Action's modes, so this result is only valid
            // until one of those changes.
            properties.Add(new PropertyDefinition(
                nameof(TileIcon),
                Resources.Translations.TileIcon,
                Resources.Translations.TileIconDescription,
                "ImageIcon",
                Resources.Translations.General,
                0,
                0));

            properties.Add(new PropertyDefinition(
                nameof(IconColor),
                Resources.Translations.IconColor,
                Resources.Translations.IconColorDescription,
                "ColorIcon",
                Resources.Translations.General,
                1,
                0));

            // The width slider is limited to 1 to 3 with a default of 1. These limits apply only
            // to the editor row; the Width setter passes any value through unchecked.
            properties.Add(new PropertyDefinition(
                nameof(Width),
                Resources.Translations.TileWidth,
                Resources.Translations.TileWidthDescription,
                "WidthIcon",
                Resources.Translations.General,
                2,
                0)
                {
                    MinValue = 1,
                    MaxValue = 3,
                    DefaultValue = 1,
                    PropertyTemplate = "Pit.Studio.IntegerSliderTemplate"
                });

            properties.Add(new PropertyDefinition(
                nameof(Type),
                Resources.Translations.Type,
                Resources.Translations.ActionTypeDescription,
                "TypeIcon",
                Resources.Translations.Action,
                0,
                0));

            // A Route action shows endpoint, route mode and filters, plus display mode and default
            // values when their conditions hold. An Action type shows the command row and at most
            // one of Address or ClassFormula. Any other type gets only the Type row in this group.
            if (Type == ActionType.Route)
            {
                properties.Add(new PropertyDefinition(
                    nameof(Endpoint),
                    Resources.Translations.Endpoint,
                    Resources.Translations.EndpointDescription,
                    "RouteIcon",
                    Resources.Translations.Action,
                    1,
                    0));

                properties.Add(new PropertyDefinition(
                    nameof(RouteMode),
                    Resources.Translations.Mode,
                    Resources.Translations.ModeDescription,
                    "TypeIcon",
                    Resources.Translations.Action,
                    2,
                    0));

                // Display mode only matters when the endpoint points to a view. A null endpoint
                // leaves the row out.
                if (Tile.Action.Endpoint?.PointsToView == true)
                {
                    properties.Add(new PropertyDefinition(
                        nameof(DisplayMode),
                        Resources.Translations.DisplayMode,
                        Resources.Translations.DisplayModeDescription,
                        "PlacementIcon",
                        Resources.Translations.Action,
                        5,
                        0));
                }

                // Default values are listed only for the two prompting route modes. Their order
                // numbers leave gaps (5, 6, 7 after 2), so rows keep their relative places
                // whichever optional rows are present.
                if (Tile.Action.RouteMode == Entities.RouteMode.ShowPrompt || Tile.Action.RouteMode == Entities.RouteMode.ExecuteWithPrompt)
                {
                    properties.Add(new ListPropertyDefinition(
                        nameof(DefaultValues),
                        Resources.Translations.DefaultValues,
                        Resources.Translations.DefaultValuesDescription,
                        MoveDefaultValue,
                        CreateDefaultValue,
                        RemoveDefaultValue,
                        "DefaultValueIcon",
                        Resources.Translations.Action,
                        6,
                        0,
                        false));
                }

                properties.Add(new ListPropertyDefinition(
                    nameof(Filters),
                    Resources.Translations.Filters,
                    Resources.Translations.FiltersDescription,
                    MoveFilter,
                    CreateFilter,
                    RemoveFilter,
                    "FilterIcon",
                    Resources.Translations.Action,
                    7,
                    0,
                    false));
            }
            else if (Type == ActionType.Action)
            {
                properties.Add(new PropertyDefinition(
                    nameof(ActionMode),
                    Resources.Translations.Command,
                    Resources.Translations.CommandDescription,
                    "ActionIcon",
                    Resources.Translations.Action,
                    10,
                    0));

                if (Tile.Action.ActionMode == Entities.ActionMode.OpenUrl)
                {
                    properties.Add(new PropertyDefinition(
                        nameof(Address),
                        Resources.Translations.Address,
                        Resources.Translations.AddressDescription,
                        "WebIcon",
                        Resources.Translations.Action,
                        11,
                        0));
                }
                else if (Tile.Action.ActionMode == Entities.ActionMode.Back || Tile.Action.ActionMode == Entities.ActionMode.ExecuteClass)
                {
                    properties.Add(new PropertyDefinition(
                        nameof(ClassFormula),
                        Resources.Translations.ClassFormula,
                        Resources.Translations.ClassFormulaDescription,
                        "FunctionIcon",
                        Resources.Translations.Action,
                        12,
                        0));
                }
            }

            return properties;
        }

        private void MoveFilter(int oldIndex, int newIndex)
        {
            // Only the model is moved. The Filters list follows when Action_FiltersChanged
            // receives the collection's change notification.
            Tile.Action.Filters.Move(oldIndex, newIndex);
        }

        private void CreateFilter()
        {
            // Nothing is added to Filters here. That list changes only when Tile.Action.Filters
            // raises a change.
            _itemManager.CreateFilter(Tile.Action);
        }

        private void RemoveFilter(object filter)
        {
            // Any argument that is not a FilterViewModel, including null, is ignored without
            // error.
            if (filter is not FilterViewModel viewModel)
                return;

            // Removal goes through the item manager with the owning cockpit, using the wrapped
            // CockpitFilter rather than the view model.
            _itemManager.Remove(Tile.Cockpit, viewModel.Filter);
        }

        private void MoveDefaultValue(int oldIndex, int newIndex)
        {
            Tile.Action.DefaultValues.Move(oldIndex, newIndex);
        }

        private void CreateDefaultValue()
        {
            // Creation is delegated to the editor with the tile as route owner. DefaultValues only
            // changes once Tile.Action.DefaultValues reports a change.
            _editor.CreateDefaultValue(RouteOwner);
        }

        private void RemoveDefaultValue(object defaultValue)
        {
            if (defaultValue is not DefaultValueViewModel viewModel)
                return;

            // Non-DefaultValueViewModel arguments are ignored. The editor receives the underlying
            // DefaultValue entity.
            _editor.RemoveDefaultValue(viewModel.DefaultValue, RouteOwner);
        }

        private void RouteMode_SelectedItemChanged(object sender, PropertyChangedEventArgs e)
        {
            // A cleared selection writes the enum's default (zero) value to the Action rather than
            // leaving the old one. The two handlers below do the same.
            Tile.Action.RouteMode = RouteMode.SelectedItem?.Value ?? default;
        }

        private void ActionMode_SelectedItemChanged(object sender, PropertyChangedEventArgs e)
        {
            Tile.Action.ActionMode = ActionMode.SelectedItem?.Value ?? default;
        }

        private void DisplayMode_SelectedItemChanged(object sender, PropertyChangedEventArgs e)
        {
            Tile.Action.DisplayMode = DisplayMode.SelectedItem?.Value ?? default;
        }

        private void Action_DefaultValuesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Reset carries no item lists, so the whole list is rebuilt from the Action.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                BuildDefaultValues();
                return;
            }
            
            if (e.Action == NotifyCollectionChangedAction.Move)
            {
                // Mirrors the move by index, which relies on DefaultValues staying in the same
                // order as the Action's list.
                DefaultValues.Move(e.OldStartingIndex, e.NewStartingIndex);
                return;
            }

            // Remove and Replace are handled as removals followed by additions. Old entities are
            // matched to their view model by reference, and a missing match is skipped.
            foreach (var item in e.OldItems?.OfType<DefaultValue>() ?? [])
            {
                var viewModel = DefaultValues.FirstOrDefault(i => i.DefaultValue == item);
                if (viewModel != null)
                {
                    DefaultValues.Remove(viewModel);
                }
            }

            foreach (var item in e.NewItems?.OfType<DefaultValue>() ?? [])
            {
                // New view models are appended at the end, whatever index the item was inserted
                // at.
                DefaultValues.Add(new DefaultValueViewModel(item, this, Tile.WebProject, _workflowRepository));
            }
        }

        private void Action_FiltersChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                BuildFilters();
                return;
            }

            if (e.Action == NotifyCollectionChangedAction.Move)
            {
                Filters.Move(e.OldStartingIndex, e.NewStartingIndex);
                return;
            }

            // Mirrors the default-value logic: filters are matched by reference on removal, and
            // new ones are appended.
            foreach (var item in e.OldItems?.OfType<CockpitFilter>() ?? [])
            {
                var viewModel = Filters.FirstOrDefault(i => i.Filter == item);
                if (viewModel != null)
                {
                    Filters.Remove(viewModel);
                }
            }

            foreach (var item in e.NewItems?.OfType<CockpitFilter>() ?? [])
            {
                Filters.Add(new FilterViewModel(item, _editor));
            }
        }

        /// <summary>
        /// The cases use nameof on this class's members. They match only because each wrapper here
        /// has the same name as the Action property it mirrors, so renaming a wrapper breaks the
        /// match.
        /// </summary>
        private void Action_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(Type):
                    RaisePropertyChanged(nameof(Type));
                    // A new Type switches between the Route and Action row sets, so the property
                    // list is rebuilt.
                    BuildProperties();
                    break;
                case nameof(Endpoint):
                    // Assigning the reference raises ReferencedItem, so
                    // Endpoint_ReferencedItemChanged writes the value back to the Action and
                    // rebuilds the property rows.
                    Endpoint.ReferencedItem = Tile.Action.Endpoint;
                    break;
                case nameof(RouteMode):
                    // Re-selects the item for the new value, or null if none matches. The
                    // selection handler then writes that same value back to the Action.
                    RouteMode.SelectedItem = RouteMode.Items.FirstOrDefault(i => i.Value == Tile.Action.RouteMode);
                    RaisePropertyChanged(nameof(RouteMode));
                    // Rebuilt because the default-values row depends on the route mode.
                    BuildProperties();
                    break;
                case nameof(ActionMode):
                    ActionMode.SelectedItem = ActionMode.Items.FirstOrDefault(i => i.Value == Tile.Action.ActionMode);
                    RaisePropertyChanged(nameof(ActionMode));
                    // Rebuilt because the Address and ClassFormula rows depend on the action mode.
                    BuildProperties();
                    break;
                case nameof(Address):
                    RaisePropertyChanged(nameof(Address));
                    break;
                case nameof(ClassFormula):
                    RaisePropertyChanged(nameof(ClassFormula));
                    break;
                case nameof(DisplayMode):
                    // Keeps the selector in step. No rebuild is needed, since no row depends on
                    // the display mode.
                    DisplayMode.SelectedItem = DisplayMode.Items.FirstOrDefault(d => d.Value == Tile.Action.DisplayMode);
                    break;
            }
        }

        private void Endpoint_ReferencedItemChanged(object sender, PropertyChangedEventArgs e)
        {
            // Rebuilds after writing because whether the DisplayMode row appears depends on the
            // endpoint pointing to a view.
            Tile.Action.Endpoint = Endpoint.ReferencedItem;
            // A null endpoint also counts as not a form, so clearing the endpoint resets
            // DisplayMode to Content as well. The value is written to the action, and
            // Action_PropertyChanged brings the DisplayMode selector along.
            if (Endpoint.ReferencedItem?.PointsToForm != true && DisplayMode.SelectedItem?.Value != Entities.DisplayMode.Content)
                Tile.Action.DisplayMode = Entities.DisplayMode.Content;
            BuildProperties();
        }

        private void Icon_ReferencedItemChanged(object sender, PropertyChangedEventArgs e)
        {
            // The icon reference and Tile.TileIcon sync in both directions. This handler covers
            // one direction and Tile_PropertyChanged covers the other.
            Tile.TileIcon = TileIcon.ReferencedItem;
        }

        private void Tile_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The Tile's property names match this class's TileIcon, IconColor and Width, so
            // nameof on the wrappers selects the Tile's own notifications.
            switch (e.PropertyName)
            {
                case nameof(TileIcon):
                    TileIcon.ReferencedItem = Tile.TileIcon;
                    break;
                case nameof(IconColor):
                    RaisePropertyChanged(nameof(IconColor));
                    break;
                case nameof(Width):
                    RaisePropertyChanged(nameof(Width));
                    break;
            }
        }
    }
}
