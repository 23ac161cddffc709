/*
 * MenuItems mirrors the model's entries. It is built once in the constructor and then kept in step
 * by applying each change of the model's collection: adds and removes one by one, moves by index,
 * and a reset by rebuilding the whole list. The property list and the menu's own context menu let
 * the user create, reorder and remove entries, and every such request goes to the manager. The
 * mirror then updates when the model changes. Items adds the entries to the base items, so the
 * editor treats them as items too.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Menus;
using solroFen.Studio.Core.WorkflowEditor;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.WorkflowEditor.Properties;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Button;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.ContextMenu;

/// <summary>
/// View model of a context menu. MenuItems holds one <see cref="ButtonViewModel"/> per entry of the
/// model, in the same order; entries are created, moved and deleted through the context menu
/// manager.
/// </summary>
public class ContextMenuViewModel : WebWorkflowItemViewModel<Entities.ContextMenu>
{
    private readonly IContextMenuManager _manager;

    public ContextMenuViewModel(WebWorkflowEditorViewModel editor, Entities.ContextMenu model, IContextMenuManager manager)
        : base(editor, model)
    {
        _manager = manager;

        // Weakly subscribes to the model's collection so that each later change is mirrored.
        CollectionChangedEventManager.AddHandler(model.MenuItems, MenuItems_CollectionChanged);
        // Builds the first mirror of the entries already in the model.
        ResetMenuItems();
    }

    public override string TypeName => Translations.ContextMenu;

    /// <summary>
    /// The entries start the edges, not the menu itself.
    /// </summary>
    public override bool IsEdgeSource => false;

    public ObservableCollection<ButtonViewModel> MenuItems { get; } = [];

    /// <summary>
    /// Lists the entries after the base items so each button can be found and selected like any
    /// other item.
    /// </summary>
    public override IEnumerable<IWorkflowItemViewModel> Items => base.Items.Concat(MenuItems);

    protected override List<PropertyDefinition> BuildPropertiesOverride()
    {
        var properties = base.BuildPropertiesOverride();
        // The list row shows each entry's Heading. Its move, create and remove callbacks are the
        // private methods below, so edits made in the row go through the manager.
        properties.Add(new ListPropertyDefinition(nameof(MenuItems), Translations.MenuItems, Translations.ContextMenusDescription,
            MoveMenuItem, CreateAndSelectMenuItem, RemoveMenuItem, "MenuItemIcon", Translations.General)
        {
            Items =
            [
                new PropertyDefinition(nameof(ButtonViewModel.Heading), Translations.ButtonName, Translations.ButtonNameDescription)
            ]
        });
        return properties;
    }

    protected override List<MenuDefinition> BuildContextMenuInternal()
    {
        var menu = base.BuildContextMenuInternal();
        // Invokes the command by name; the string equals the name of
        // WorkflowEditor.CreateContextMenuItemCommand.
        menu.Add(new MenuDefinition("ContextMenu.CreateMenuItem", Translations.CreateMenuItemAccessText, null,
            "Pit.Studio.Web.CreateContextMenuItem", "MenuItemIcon", "0_General"));
        return menu;
    }

    /// <summary>
    /// Returns the view model of the new entry, or null if none wraps it yet.
    /// </summary>
    internal ButtonViewModel? CreateMenuItem()
    {
        var button = _manager.CreateContextMenuItem(Model);
        // The wrapper exists here only if the manager's change to the model's collection already
        // reached MenuItems_CollectionChanged; the lookup compares models by reference.
        return MenuItems.FirstOrDefault(b => b.Model == button);
    }

    private void CreateAndSelectMenuItem()
    {
        var menuItem = CreateMenuItem();
        if (menuItem is not null)
        {
            Editor.Select(menuItem);
        }
    }

    private void MoveMenuItem(int oldIndex, int newIndex)
    {
        // Only the model is moved; the Move notification then moves the matching view model, since
        // both lists share one order.
        _manager.MoveContextMenuItem(Model, oldIndex, newIndex);
    }

    private void RemoveMenuItem(object menuItem)
    {
        // Objects that are not button view models are ignored.
        if (menuItem is ButtonViewModel viewModel)
        {
            _manager.DeleteContextMenuItem(viewModel.Model);
        }
    }

    private void MenuItems_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        switch (e.Action)
        {
            case NotifyCollectionChangedAction.Add:
            case NotifyCollectionChangedAction.Remove:
            case NotifyCollectionChangedAction.Replace:
                // Removals run before additions, so a Replace swaps the old wrapper for a new one
                // at NewStartingIndex.
                e.OldItems?.OfType<Entities.Button>().ToList().ForEach(RemoveMenuItem);
                // When NewStartingIndex is -1, AddMenuItem appends; for example, with three
                // entries the new one goes to index 3.
                e.NewItems?.OfType<Entities.Button>().ToList().ForEach(b => AddMenuItem(b, e.NewStartingIndex));
                break;
            case NotifyCollectionChangedAction.Move:
                // Mirrors the move by index, which holds because MenuItems always has the model's
                // order.
                MenuItems.Move(e.OldStartingIndex, e.NewStartingIndex);
                break;
            case NotifyCollectionChangedAction.Reset:
                // A reset can change any number of entries, so the whole list is rebuilt.
                ResetMenuItems();
                break;
        }
    }

    private void ResetMenuItems()
    {
        MenuItems.Clear();
        // Iterates over a copy, so a change made to the model during the loop cannot break the
        // enumeration.
        foreach (var button in Model.MenuItems.ToList())
        {
            AddMenuItem(button);
        }
    }

    private void AddMenuItem(Entities.Button button, int index = -1)
    {
        // The wrapper is created through the editor, with this menu passed along.
        var viewModel = Editor.CreateViewModel<ButtonViewModel>(button, this);
        // A negative index appends, which is how the constructor and reset add entries in model
        // order.
        MenuItems.Insert(index < 0 ? MenuItems.Count : index, viewModel);
    }

    private void RemoveMenuItem(Entities.Button button)
    {
        // Finds the wrapper by model reference; a model with no wrapper is left alone.
        var viewModel = MenuItems.FirstOrDefault(b => b.Model == button);
        if (viewModel is not null)
        {
            MenuItems.Remove(viewModel);
        }
    }
}
