/*
 * A menu item's routing settings (endpoint, route mode, display mode and default values) are
 * exposed here as editable properties, and these wrappers are kept in step with the underlying
 * MenuAction in both directions. When the user picks a value in one of the wrappers, a change
 * handler writes it into the action. When the action changes, Action_PropertyChanged pushes the
 * new value back into the matching wrapper and asks the owning MenuItemViewModel to rebuild its
 * property list. DefaultValues mirrors Action.DefaultValues: it is rebuilt by Build and then
 * updated piece by piece from that collection's change events.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Enums;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Controls.Routes;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Entities.Interfaces;
using solroFen.Studio.Web.Entities.Properties;
using solroFen.Studio.Web.MenuEditor.Resources;
using Translations = solroFen.Studio.Web.MenuEditor.Resources.Translations;

namespace solroFen.Studio.Web.MenuEditor;

public class MenuItemRouting : ObservableObject, IDefaultValuePropertyPresenter
{
    private readonly IWebWorkflowRepository _workflowRepository;
    private readonly IDefaultValueManager _defaultValueManager;

    /// <summary>
    /// The handlers wired here read Mode and DisplayMode, so those wrappers are created and given
    /// their initial selection before Build fills DefaultValues.
    /// </summary>
    public MenuItemRouting(MenuItemViewModel menuItem, IWebWorkflowRepository workflowRepository, IDefaultValueManager defaultValueManager)
    {
            DefaultValues = [];
            MenuItemViewModel = menuItem;
            _workflowRepository = workflowRepository;
            _defaultValueManager = defaultValueManager;

            // The selector supplies the callback the Reference uses to let the user choose an
            // endpoint from this item's project.
            var endpointSelector = new EndpointSelector(MenuItem.Project, workflowRepository);
            Endpoint = new Reference<Endpoint>(endpointSelector.SelectEndpoint, MenuItem.Action.Endpoint);
            PropertyChangedEventManager.AddHandler(Endpoint, Endpoint_ReferencedItemChanged, nameof(Endpoint.ReferencedItem));

            Mode = new EnumViewModel<RouteMode>(CreateRouteMode, IsValidRouteMode);
            // If the action's current route mode is not among the offered items, FirstOrDefault
            // yields null and nothing starts selected.
            Mode.SelectedItem = Mode.Items.FirstOrDefault(i => i.Value == MenuItem.Action.RouteMode);
            PropertyChangedEventManager.AddHandler(Mode, RouteMode_SelectedItemChanged, nameof(Mode.SelectedItem));

            // An empty property name subscribes to every property change on the action, and
            // Action_PropertyChanged then filters by name.
            PropertyChangedEventManager.AddHandler(MenuItem.Action, Action_PropertyChanged, string.Empty);
            CollectionChangedEventManager.AddHandler(MenuItem.Action.DefaultValues, Action_DefaultValuesChanged);

            DisplayMode = InitializeDisplayMode();

            Build();
        }

    public MenuItemViewModel MenuItemViewModel { get; }

    public MenuItem MenuItem => MenuItemViewModel.MenuItem;

    public Reference<Endpoint> Endpoint { get; }

    public EnumViewModel<RouteMode> Mode { get; }

    public ObservableCollection<DefaultValueViewModel> DefaultValues { get; }

    public IRouteOwner RouteOwner => MenuItem;

    public EnumViewModel<DisplayMode> DisplayMode { get; }

    /// <summary>
    /// Discards every existing wrapper and creates one DefaultValueViewModel per entry in the
    /// action's list, in the same order.
    /// </summary>
    public void Build()
    {
        DefaultValues.Clear();
        foreach (var defaultValue in MenuItem.Action.DefaultValues)
            DefaultValues.Add(
                new DefaultValueViewModel(defaultValue, this, MenuItem.Project, _workflowRepository));
    }

    /// <summary>
    /// Dialog and DialogForm are offered only when the action already uses that mode. For example,
    /// an action on Form never lists Dialog, while an action on Dialog keeps it so the current
    /// value can still be shown.
    /// </summary>
    private bool IsValidRouteMode(RouteMode mode)
    {
        return (mode != RouteMode.Dialog && mode != RouteMode.DialogForm) || mode == MenuItem.Action.RouteMode;
    }

    private EnumItem<RouteMode> CreateRouteMode(RouteMode item)
    {
        return new EnumItem<RouteMode>
        {
            Value = item,
            Description = EnumValueDisplayNames.ResourceManager.GetString(item.GetDeclaredName())!
        };
    }

    private EnumViewModel<DisplayMode> InitializeDisplayMode()
    {
        var displayMode = new EnumViewModel<DisplayMode>(CreateDisplayMode, DisplayModeSelectable);
        displayMode.SelectedItem = displayMode.Items.FirstOrDefault(d => d.Value == MenuItem.Action.DisplayMode);
        PropertyChangedEventManager.AddHandler(displayMode, DisplayMode_SelectedItemChanged, nameof(EnumViewModel<DisplayMode>.SelectedItem));
        return displayMode;
    }

    private EnumItem<DisplayMode> CreateDisplayMode(DisplayMode displayMode)
    {
            return new EnumItem<DisplayMode> { Value = displayMode, Description = EnumValueDisplayNames.ResourceManager.GetString(displayMode.GetDeclaredName())! };
        }

    /// <summary>
    /// View is refused only when an endpoint is set and reports PointsToForm as false. With no
    /// endpoint, every display mode is selectable.
    /// </summary>
    private bool DisplayModeSelectable(DisplayMode displayMode)
    {
        // The type is qualified as Entities.DisplayMode because the DisplayMode property hides the
        // type name inside this class.
        if (displayMode == Entities.DisplayMode.View && MenuItem.Action.Endpoint?.PointsToForm == false)
            return false;

        return true;
    }

    /// <summary>
    /// Endpoint and Mode are always listed, with orders 10 and 11. The default-values list (order
    /// 12) and the display-mode row (order 20) depend on the action's current state, which is why
    /// changes to the endpoint, route mode or display mode call BuildProperties again.
    /// </summary>
    public PropertyDefinition[] BuildProperties(string prefix)
    {
        List<PropertyDefinition> result =
        [
            new(prefix + "." + nameof(Endpoint), Translations.Endpoint,
                Translations.EndpointDescription, "RouteIcon", Translations.TypeNameAction, 10),
            new PropertyDefinition(prefix + "." + nameof(Mode),
                Translations.Mode, Translations.ModeDescription, "TypeIcon", Translations.TypeNameAction, 11)
        ];

        // Only the Form and NewForm route modes get the editable default-values list.
        switch (MenuItem.Action.RouteMode)
        {
            case RouteMode.Form:
            case RouteMode.NewForm:
                result.Add(new ListPropertyDefinition(
                    prefix + "." + nameof(DefaultValues),
                    Translations.DefaultValues,
                    Translations.DefaultValuesDescription,
                    MoveDefaultValue,
                    CreateDefaultValue,
                    RemoveDefaultValue,
                    "DefaultValueIcon",
                    Translations.TypeNameAction,
                    12,
                    0));
                break;
        }

        if (MenuItem.Action.Endpoint?.PointsToView == true)
        {
            result.Add(new PropertyDefinition(
                prefix + "." + nameof(DisplayMode),
                Translations.DisplayMode,
                Translations.DisplayModeDescription,
                "PlacementIcon",
                Translations.TypeNameAction,
                20));
        }

        return result.ToArray();
    }

    private void MoveDefaultValue(int oldIndex, int newIndex)
    {
        // Moves happen on the action's collection, and its Move event then reorders DefaultValues
        // through Action_DefaultValuesChanged.
        MenuItem.Action.DefaultValues.Move(oldIndex, newIndex);
    }

    private void CreateDefaultValue()
    {
        _defaultValueManager.Create(RouteOwner);
    }

    private void RemoveDefaultValue(object? defaultValue)
    {
        // Arguments that are not DefaultValueViewModel instances, including null, are ignored.
        if (defaultValue is not DefaultValueViewModel defaultValueViewModel)
            return;
        _defaultValueManager.Remove(defaultValueViewModel.DefaultValue, RouteOwner);
    }

    private void RouteMode_SelectedItemChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Clearing the selection stores RouteMode.None.
        MenuItem.Action.RouteMode = Mode.SelectedItem?.Value ?? RouteMode.None;
    }

    private void Endpoint_ReferencedItemChanged(object? sender, PropertyChangedEventArgs e)
    {
        MenuItem.Action.Endpoint = Endpoint.ReferencedItem;
        // When the new endpoint is missing or not a form, a non-zero display mode is reset to the
        // enum's zero value. The action's change event then moves the DisplayMode wrapper to
        // match.
        if (Endpoint.ReferencedItem?.PointsToForm != true && DisplayMode.SelectedItem?.Value != 0)
            MenuItem.Action.DisplayMode = 0;
        // Rebuilt because the display-mode row depends on the endpoint's PointsToView.
        MenuItemViewModel.BuildProperties();
    }
    
    private void Action_DefaultValuesChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        if (e.Action == NotifyCollectionChangedAction.Reset)
            Build();
        else if (e.Action == NotifyCollectionChangedAction.Move)
        {
            // A Move is mirrored using the event's indexes, so this relies on DefaultValues
            // keeping the same order as the action's list.
            DefaultValues.Move(e.OldStartingIndex, e.NewStartingIndex);
        }
        else
        {
            // Add, Remove and Replace are handled by removing wrappers whose DefaultValue is the
            // same reference as an old item, then appending wrappers for new items at the end of
            // the collection.
            foreach (var item in e.OldItems?.OfType<DefaultValue>() ?? [])
            {
                var oldDefaultValueViewModel =
                    DefaultValues.FirstOrDefault(i => i.DefaultValue == item);
                if (oldDefaultValueViewModel != null)
                    DefaultValues.Remove(oldDefaultValueViewModel);
            }

            foreach (var item in e.NewItems?.OfType<DefaultValue>() ?? [])
            {
                DefaultValues.Add(
                    new DefaultValueViewModel(item, this, MenuItem.Project, _workflowRepository));
            }
        }
    }

    private void Action_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            case nameof(MenuAction.Endpoint):
                Endpoint.ReferencedItem = MenuItem.Action.Endpoint;
                break;
            case nameof(MenuAction.RouteMode):
                // Selecting the item that matches the action means the reverse handler only writes
                // back the value the action already holds.
                Mode.SelectedItem = Mode.Items.FirstOrDefault(i => i.Value == MenuItem.Action.RouteMode);
                RaisePropertyChanged(nameof(Mode));
                MenuItemViewModel.BuildProperties();
                break;
            case nameof(MenuAction.DisplayMode):
                DisplayMode.SelectedItem =
                    DisplayMode.Items.FirstOrDefault(i => i.Value == MenuItem.Action.DisplayMode);
                RaisePropertyChanged(nameof(DisplayMode));
                MenuItemViewModel.BuildProperties();
                break;
        }
    }

    private void DisplayMode_SelectedItemChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Clearing the selection stores DisplayMode.Form.
        MenuItem.Action.DisplayMode = DisplayMode.SelectedItem?.Value ?? Entities.DisplayMode.Form;
    }
}
