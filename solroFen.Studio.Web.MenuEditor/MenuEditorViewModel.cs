/*
 * Edits one menu entity in a WPF editor. It keeps a top-level Items collection of view models
 * mirrored with the model's Menu.Items, tracks selection through IsSelected flags on the items,
 * and handles drag-and-drop. When the editor's Menu property changes, BuildMenuItems rebuilds
 * Items and resubscribes to the model collection. After that, Model_ItemsChanged and ItemsChanged
 * copy changes from one side to the other, and two flags stop each copy from echoing back.
 * Commands call the menu item manager to create, rename and remove items and filters, and
 * selection changes raise SelectedElements and rebuild the context menu.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using GongSolutions.Wpf.DragDrop;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Documents;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Menus;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using ContractEditor=solroFen.Studio.Core.Contract.Docking.EditorViewModel;

namespace solroFen.Studio.Web.MenuEditor;

public class MenuEditorViewModel : ContractEditor, ISelector, IDropTarget, IToolboxItemProvider
{
    public ObservableCollection<MenuObjectViewModel> Items { get; } = new ObservableCollection<MenuObjectViewModel>();

    public MenuViewModel Menu { get; private set; }

    /// <summary>
    /// Flattens the item tree again on every read, so each selection property below walks the whole
    /// tree and reads IsSelected flags rather than any stored selection.
    /// </summary>
    public IEnumerable<MenuObjectViewModel> AllItems => Items.Flatten(i => i.Items);
    public IEnumerable<IInspectable> SelectedElements => GetSelectedElements();
    public IEnumerable<MenuObjectViewModel> SelectedItems => AllItems.Where(i => i.IsSelected);
    /// <summary>
    /// Null both when nothing is selected and when several items are selected.
    /// </summary>
    public MenuObjectViewModel? SelectedItem => IsSingleItemSelected ? SelectedItems.First() : null;
    public bool IsSingleItemSelected => SelectedItems.Count() == 1;
    
    public IInspector Inspector { get; }
    public MenuManager ContextMenu { get; }
    public ICommand DeleteCommand { get; }
    public ICommand CreateMenuItemCommand { get; }
    public IEnumerable<ToolboxItemDefinition> ToolboxItems => _toolBoxItemProvider.CreateToolboxItems();

    private readonly Entities.MenuEditor _editor;
    private readonly ToolBoxItemProvider _toolBoxItemProvider = new ToolBoxItemProvider();
    private readonly IMenuItemManager _menuItemManager;
    private readonly IDefaultValueManager _defaultValueManager;
    private readonly IWebWorkflowRepository _workflowRepository;
    private readonly ITranslationManager _translationManager;
    /// <summary>
    /// Set while Items is rewritten from the model, so ItemsChanged does not push those same
    /// changes back.
    /// </summary>
    private bool _isSynchronizingCollectionFromModel;
    /// <summary>
    /// Set while the model is rewritten from Items, so Model_ItemsChanged ignores the echo.
    /// </summary>
    private bool _isSynchronizingCollectionFromViewModel;
    /// <summary>
    /// Holds the model collection currently listened to, so the handler can be removed when the
    /// menu is replaced.
    /// </summary>
    private INotifyCollectionChanged? _subscribedMenuItems;

    public MenuEditorViewModel(Entities.MenuEditor editor, MenuManager contextMenu, MenuEditorManager manager, IMenuItemManager menuItemManager, IDefaultValueManager defaultValueManager, IWebWorkflowRepository workflowRepository, ITranslationManager translationManager, IDocumentCloser documentCloser) : base(editor, manager, documentCloser)
    {
        _editor = editor;
        _menuItemManager = menuItemManager;
        _defaultValueManager = defaultValueManager;
        _workflowRepository = workflowRepository;
        _translationManager = translationManager;

        Inspector = new MenuInspector(this);
        ContextMenu = new ContextMenuBuilder().Build(contextMenu);
        DeleteCommand = new Command(Delete);
        CreateMenuItemCommand = new Command(CreateMenuItem);

        // The Menu handler rebuilds everything when the edited menu is swapped, and the Items
        // handler pushes view-side edits such as drag reorders into the model.
        PropertyChangedEventManager.AddHandler(_editor, Editor_MenuChanged, "Menu");
        CollectionChangedEventManager.AddHandler(Items, ItemsChanged);
    }
    
    public void Rename(MenuObjectViewModel explorerItem, string newName)
    {
        if (explorerItem is MenuItemViewModel menuItem)
        {
            if (_editor.Menu != null)
                _menuItemManager.Rename(_editor.Menu, menuItem.MenuItem, newName);
        }
    }
    public void Delete()
    {
        // Takes a snapshot, because clearing IsSelected inside the loop changes what SelectedItems
        // yields.
        IEnumerable<MenuObjectViewModel> selectedElements = SelectedItems.ToList();

        foreach (MenuObjectViewModel item in selectedElements)
        {
            item.IsSelected = false;

            switch (item)
            {
                case MenuItemViewModel menuItem:
                    _menuItemManager.Remove(menuItem.MenuItem);
                    break;
                case FilterViewModel filter:
                    _menuItemManager.Remove(filter.Filter);
                    break;
            }
        }

        // Only raises SelectedElements and leaves the context menu as it is.
        RaisePropertyChanged(nameof(SelectedElements));
    }
    public void CreateMenuItem()
    {
        // A new child is added only under a single selected top-level item (Parent null). With no
        // selection, several selected, or a nested item selected, the new item goes to the menu
        // root.
        if (SelectedItem is MenuItemViewModel selectedMenuItem && selectedMenuItem.Parent == null)
        {
            _menuItemManager.CreateMenuItem(selectedMenuItem.MenuItem);
            selectedMenuItem.IsExpanded = true;
        }
        else
        {
            if (_editor.Menu != null)
                _menuItemManager.CreateMenuItem(_editor.Menu);
        }
    }
    /// <summary>
    /// Follows the same rule as the parameterless overload, but takes the parent as an argument
    /// instead of reading the selection.
    /// </summary>
    public void CreateMenuItem(MenuItemViewModel? parent = null)
    {
        if (parent != null && parent.Parent == null)
        {
            _menuItemManager.CreateMenuItem(parent.MenuItem);
            parent.IsExpanded = true;
        }
        else
        {
            if (_editor.Menu != null)
                _menuItemManager.CreateMenuItem(_editor.Menu);
        }
    }
    public void CreateFilter()
    {
        if(IsSingleItemSelected == false)
            return;

        // Attaches the filter to the selected item's action, and does nothing when the single
        // selection is not a menu item.
        if (SelectedItem is MenuItemViewModel selectedMenuItem)
        {
             _menuItemManager.CreateFilter(selectedMenuItem.MenuItem.Action);
        }
    }
    public void UpdateSelection()
    {
        ContextMenu.Rebuild();
        RaisePropertyChanged(nameof(SelectedElements));
    }
    internal void Select(MenuItemViewModel item)
    {
        Deselect();

        item.IsSelected = true;

        RaisePropertyChanged(nameof(SelectedElements));
        ContextMenu.Rebuild();
    }

    internal void Deselect()
    {
        AllItems.ToList().ForEach(i => i.IsSelected = false);

        RaisePropertyChanged(nameof(SelectedElements));
        ContextMenu.Rebuild();
    }
    private void BuildMenuItems()
    {
        // Raised before Items.Clear so that clearing and re-adding do not remove and reinsert
        // entries in the model through ItemsChanged.
        _isSynchronizingCollectionFromModel = true;

        Items.Clear();

        // Unsubscribes from the previous menu's collection so a replaced menu no longer drives
        // Items.
        if (_subscribedMenuItems != null)
            CollectionChangedEventManager.RemoveHandler(_subscribedMenuItems, Model_ItemsChanged);
        _subscribedMenuItems = null;

        if (_editor.Menu == null)
        {
            _isSynchronizingCollectionFromModel = false;
            return;
        }

        Menu = new MenuViewModel(_editor.Menu);

        foreach (MenuItem menuItem in _editor.Menu.Items)
        {
            // Only top-level items are built here.
            BuildMenuItem(menuItem);
        }

        _subscribedMenuItems = _editor.Menu.Items;
        CollectionChangedEventManager.AddHandler(_subscribedMenuItems, Model_ItemsChanged);
        _isSynchronizingCollectionFromModel = false;
    }
    /// <summary>
    /// A null index appends to the end: with three items, Insert(3, ...) adds a fourth at the end.
    /// </summary>
    private void BuildMenuItem(MenuItem item, int? index = null) => Items.Insert(index ?? Items.Count, new MenuItemViewModel(item, _menuItemManager, _defaultValueManager, _workflowRepository, _translationManager));

    private void Editor_MenuChanged(object? sender, PropertyChangedEventArgs e)
    {
        BuildMenuItems();
        UpdateSelection();
    }
    private void Model_ItemsChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        if (_isSynchronizingCollectionFromViewModel)
            return;

        _isSynchronizingCollectionFromModel = true;

        // A reset is handled by a full rebuild, which sets and clears the flag itself.
        if (e.Action == NotifyCollectionChangedAction.Reset)
        {
            BuildMenuItems();
        }
        else if (e.Action == NotifyCollectionChangedAction.Move)
        {
            // Reuses the model's indices, which relies on Items having the same order as
            // Menu.Items.
            Items.Move(e.OldStartingIndex, e.NewStartingIndex);
        }
        else
        {
            foreach (MenuItem item in e.OldItems?.OfType<MenuItem>() ?? [])
            {
                // Finds the view model to remove by reference to the model item.
                MenuItemViewModel? itemToRemove = Items.OfType<MenuItemViewModel>().FirstOrDefault(i => i.MenuItem == item);

                if (itemToRemove != null)
                    Items.Remove(itemToRemove);
            }

            foreach (MenuItem item in e.NewItems?.OfType<MenuItem>() ?? [])
            {
                // Each added model item gets a new view model at the model's starting index.
                BuildMenuItem(item, e.NewStartingIndex);
            }
        }

        _isSynchronizingCollectionFromModel = false;
    }
    private void ItemsChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        if (_isSynchronizingCollectionFromModel)
            return;

        _isSynchronizingCollectionFromViewModel = true;

        if (e.Action == NotifyCollectionChangedAction.Move)
        {
            // Moves in the view, such as a drag reorder at the root, are applied to the model with
            // the same indices.
            _editor.Menu?.Items.Move(e.OldStartingIndex, e.NewStartingIndex);
        }
        else
        {
            foreach (MenuItemViewModel item in e.OldItems?.OfType<MenuItemViewModel>() ?? [])
            {
                _editor.Menu?.Items.Remove(item.MenuItem);
            }

            foreach (MenuItemViewModel item in e.NewItems?.OfType<MenuItemViewModel>() ?? [])
            {
                // An item dropped at the root becomes top-level, so any former parent link is
                // cleared before it enters the model's root collection.
                item.Parent = null;
                _editor.Menu?.Items.Insert(e.NewStartingIndex, item.MenuItem);
            }
        }

        _isSynchronizingCollectionFromViewModel = false;
    }
    public void Present(Entity target)
    {
        // Matches by reference first, then by Id, so a different entity instance with the same Id
        // still finds its item.
        MenuObjectViewModel? item = AllItems.FirstOrDefault(i => i.MenuObject == target) ?? AllItems.FirstOrDefault(i => i.MenuObject.Id == target.Id);

        if (item != null)
        {
            // Leaves exactly this item selected and clears all others.
            AllItems.ToList().ForEach(i => i.IsSelected = i == item);
            UpdateSelection();
        }
    }
    internal IEnumerable<IInspectable> GetSelectedElements()
    {
        if (SelectedItems.Any())
            return SelectedItems;

        // With nothing selected, the inspector shows the menu itself, or nothing when no menu is
        // loaded.
        return Menu == null ? [] : [Menu];
    }
    public void DragOver(IDropInfo dropInfo)
    {
        var handler = new DefaultDropHandler();
        // The default handler first sets the adorner and effects, and the checks below only narrow
        // them.
        handler.DragOver(dropInfo);

        if (dropInfo.DragInfo?.SourceItem is MenuItemViewModel source && dropInfo.TargetItem is MenuItemViewModel target)
        {
            if (dropInfo.DropTargetAdorner == typeof(DropTargetHighlightAdorner))
            {
                // Dropping onto an item would make the source its child, so this is refused when
                // the source has children or the target is nested. This keeps the tree at two
                // levels.
                if (source.Items.Count > 0 || target.Parent != null)
                    dropInfo.Effects = DragDropEffects.None;
            }
            else
            {
                // For insert-between drops, the default handler's effects stay, and the info is
                // flagged NotHandled.
                dropInfo.NotHandled = true;
            }
        }
        else
        {
            dropInfo.NotHandled = true;
        }

        return;
    }
    public void Drop(IDropInfo dropInfo)
    {
        var handler = new DefaultDropHandler();
        // The default handler changes the bound collections, and the resulting changes to Items
        // reach the model through ItemsChanged.
        handler.Drop(dropInfo);
    }
}
