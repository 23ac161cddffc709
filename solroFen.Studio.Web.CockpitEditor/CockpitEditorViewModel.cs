/*
 * Mirrors a cockpit editor's model for editing: the teaser becomes a TeaserViewModel and the
 * widget list becomes the Widgets collection, kept in step with the model in both directions.
 * Build runs once in the constructor and again whenever the editor's Cockpit property changes,
 * moving the weak event subscriptions to the new cockpit and its widget list. Two flags stop a
 * change copied from one list to the other from being copied back. Selection is stored in each
 * item view model's IsSelected; the selection methods reset it across AllItems, raise
 * SelectedElements and rebuild the context menu, and each Create method ends by selecting what it
 * made.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Contract.Documents;
using solroFen.Studio.Core.Contract.Docking;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Menus;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.CockpitEditor.CockpitItems;
using solroFen.Studio.Web.CockpitEditor.CockpitItems.Button;
using solroFen.Studio.Web.CockpitEditor.CockpitItems.Charts;
using solroFen.Studio.Web.CockpitEditor.CockpitItems.Teaser;
using solroFen.Studio.Web.CockpitEditor.CockpitItems.Tiles;
using solroFen.Studio.Web.CockpitEditor.CockpitItems.Widgets;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Entities.Interfaces;
using Entity = solroFen.Studio.Core.Entities.Entity;

namespace solroFen.Studio.Web.CockpitEditor;

public class CockpitEditorViewModel : EntityEditorViewModel, ISelector, IToolboxItemProvider
{
    private readonly CockpitInspector _inspector;
    private readonly Entities.CockpitEditor _editor;
    private readonly ICockpitItemManager _cockpitItemManager;
    private readonly IDefaultValueManager _defaultValueManager;
    private readonly ToolBoxItemProvider _toolBoxItemProvider = new();
    /// <summary>
    /// True while Widgets is being changed to match the model, so ItemsChanged does not write those
    /// changes back into the model.
    /// </summary>
    private bool _isSynchronizingCollectionFromModel;
    /// <summary>
    /// True while the model's widget list is being changed to match Widgets, so Model_ItemsChanged
    /// does not apply them to Widgets a second time.
    /// </summary>
    private bool _isSynchronizingCollectionFromViewModel;
    private TeaserViewModel? _teaser;
    /// <summary>
    /// Remembers the cockpit whose Teaser subscription is active, so BuildTeaser can unsubscribe it
    /// when the editor switches cockpits.
    /// </summary>
    private INotifyPropertyChanged? _teaserSource;
    /// <summary>
    /// Remembers the widget collection Model_ItemsChanged listens to, so BuildWidgets can
    /// unsubscribe it before subscribing to a new one.
    /// </summary>
    private INotifyCollectionChanged? _widgetsSource;

    public ObservableCollection<WidgetViewModel> Widgets { get; } = new();

    public CockpitEditorViewModel(Entities.CockpitEditor editor, 
        ICockpitItemManager cockpitItemManager, 
        CockpitEditorManager manager, 
        IApplicationKernel kernel, 
        IDocumentCloser documentCloser, 
        ICommandManager commands, 
        StudioContext context, 
        IDefaultValueManager defaultValueManager) : base(editor, manager, documentCloser)
    {
        _editor = editor;
        _cockpitItemManager = cockpitItemManager;

        _inspector = new CockpitInspector(this);
        Factory = new CockpitFactory(this, kernel);
        _defaultValueManager = defaultValueManager;

        // Build runs after Factory is assigned, because BuildTeaser and BuildWidget create their
        // view models through it.
        Build();

        ContextMenu = new ContextMenuBuilder(this).Build(new MenuManager(commands, context));

        // Any replacement of the editor's Cockpit triggers a full Build of cockpit, teaser and
        // widgets.
        PropertyChangedEventManager.AddHandler(_editor, Editor_CockpitChanged, nameof(_editor.Cockpit));
        // Subscribed after Build, so filling Widgets for the first time is not written back into
        // the model.
        CollectionChangedEventManager.AddHandler(Widgets, ItemsChanged);
    }

    public CockpitViewModel? Cockpit { get; private set; }
    public TeaserViewModel? Teaser
    {
        get => _teaser; 
        private set => SetProperty(ref _teaser, value);
    }
    /// <summary>
    /// Returns a new list each time, with the widgets first and the teaser last when there is one.
    /// </summary>
    public IEnumerable<CockpitItemViewModel> Items
    {
        get
        {
            var items = Widgets.ToList<CockpitItemViewModel>();

            if (Teaser is not null)
            {
                items.Add(Teaser);
            }

            return items;
        }
    }

    /// <summary>
    /// Selection and lookup search this flattened list, so items reached through an item's Items
    /// take part in them as well.
    /// </summary>
    public IEnumerable<CockpitItemViewModel> AllItems => Items.Flatten(i => i.Items);
    public IEnumerable<CockpitItemViewModel> SelectedItems => 
        AllItems.Where(i => i.IsSelected);
    /// <summary>
    /// Recomputed on each read, which is why selection changes raise a change notification for it.
    /// </summary>
    public IEnumerable<IInspectable> SelectedElements => GetSelectedElements();
    public MenuManager ContextMenu { get; }
    public IInspector Inspector => _inspector;
    public IEnumerable<ToolboxItemDefinition> ToolboxItems => _toolBoxItemProvider.CreateToolboxItems();
    public CockpitFactory Factory { get; }

    private void Build()
    {
        if (_editor.Cockpit is not null)
        {
            Cockpit = new CockpitViewModel(_editor.Cockpit);
        }

        BuildTeaser();
        BuildWidgets();
    }
    private void BuildTeaser()
    {
        // For any project that is not a WebProject there is no teaser subscription, and Teaser is
        // left as it was.
        if (_editor.File.Project is not Entities.WebProject)
        {
            return;
        }
        
        if (_teaserSource is not null)
        {
            PropertyChangedEventManager.RemoveHandler(_teaserSource, Cockpit_TeaserChanged, nameof(_editor.Cockpit.Teaser));
        }

        // Recorded even when null, so the next rebuild knows there is no handler to remove.
        _teaserSource = _editor.Cockpit;

        if (_editor.Cockpit is not null)
        {
            // The handler on the previous cockpit is removed above, so only one stays subscribed.
            PropertyChangedEventManager.AddHandler(_editor.Cockpit, Cockpit_TeaserChanged, nameof(_editor.Cockpit.Teaser));
        }
        
        if (_editor.Cockpit?.Teaser is not null)
        {
            Teaser = Factory.CreateTeaser(_editor.Cockpit.Teaser);
        }
        else
        {
            Teaser = null;
        }
    }
    private void BuildWidgets()
    {
        // Clearing and refilling Widgets raises ItemsChanged; the flag keeps those events from
        // removing or inserting widgets in the model.
        _isSynchronizingCollectionFromModel = true;

        Widgets.Clear();

        // With no cockpit this loops over an empty list, so Widgets ends up empty.
        foreach (var widget in _editor.Cockpit?.Widgets ?? new ObservableCollection<Widget>())
        {
            BuildWidget(widget);
        }

        if (_widgetsSource is not null)
        {
            CollectionChangedEventManager.RemoveHandler(_widgetsSource, Model_ItemsChanged);
        }

        _widgetsSource = _editor.Cockpit?.Widgets;

        if (_editor.Cockpit is not null)
        {
            CollectionChangedEventManager.AddHandler(_editor.Cockpit.Widgets, Model_ItemsChanged);
        }

        _isSynchronizingCollectionFromModel = false;
    }
    private void BuildWidget(Widget widget)
    {
        // The factory can return null; such a widget stays in the model without a view model, so
        // the two lists can differ in length.
        var viewModel = Factory.CreateWidget(widget);

        if (viewModel is null)
        {
            return;
        }

        Widgets.Add(viewModel);
    }
    /// <summary>
    /// Applies changes to the model's widget list to Widgets, unless they were caused by
    /// ItemsChanged itself.
    /// </summary>
    private void Model_ItemsChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        if (_isSynchronizingCollectionFromViewModel)
        {
            return;
        }

        _isSynchronizingCollectionFromModel = true;

        if (e.Action == NotifyCollectionChangedAction.Reset)
        {
            BuildWidgets();
        }
        else if (e.Action == NotifyCollectionChangedAction.Move)
        {
            // Maps the model position to the view list, counting only widgets that have a view
            // model, since the factory may have skipped some.
            var movedWidget = e.OldItems?.OfType<Widget>().FirstOrDefault();
            var moved = Widgets.FirstOrDefault(c => c.CockpitItem == movedWidget);

            if (moved is not null)
            {
                // Example: model [A, B, C, D] where B has no view model, so Widgets is [A, C, D];
                // moving D to model index 1 gives [A, D, B, C], Take(1) is [A], the count is 1,
                // and Widgets.Move(2, 1) gives [A, D, C].
                var newIndex = (sender as IEnumerable<Widget> ?? Array.Empty<Widget>())
                    .Take(e.NewStartingIndex)
                    .Count(w => Widgets.Any(c => c.CockpitItem == w));
                Widgets.Move(Widgets.IndexOf(moved), newIndex);
            }
        }
        else
        {
            // Remove, Add and Replace are all handled as removing the old widgets' view models and
            // then building the new ones.
            foreach (var widget in e.OldItems?.OfType<Widget>() ?? Array.Empty<Widget>())
            {
                var item = Widgets.FirstOrDefault(c => c.CockpitItem == widget);

                if (item is not null)
                {
                    Widgets.Remove(item);
                }
            }

            foreach (var widget in e.NewItems?.OfType<Widget>() ?? Array.Empty<Widget>())
            {
                // New view models are appended to the end of Widgets, not placed at
                // e.NewStartingIndex.
                BuildWidget(widget);
            }
        }

        _isSynchronizingCollectionFromModel = false;
    }
    /// <summary>
    /// Applies changes made directly to Widgets to the model's widget list, unless they came from
    /// Model_ItemsChanged.
    /// </summary>
    private void ItemsChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        if (_isSynchronizingCollectionFromModel)
        {
            return;
        }

        _isSynchronizingCollectionFromViewModel = true;

        if (e.Action == NotifyCollectionChangedAction.Move)
        {
            // The view indices are passed to the model list unchanged.
            _editor.Cockpit?.Widgets.Move(e.OldStartingIndex, e.NewStartingIndex);
        }
        else
        {
            foreach (var widget in e.OldItems?.OfType<WidgetViewModel>() ?? Array.Empty<WidgetViewModel>())
            {
                _editor.Cockpit?.Widgets.Remove(widget.Widget);
            }

            foreach (var widget in e.NewItems?.OfType<WidgetViewModel>() ?? Array.Empty<WidgetViewModel>())
            {
                // Each added view model's widget is inserted at the event's starting index.
                _editor.Cockpit?.Widgets.Insert(e.NewStartingIndex, widget.Widget);
            }
        }

        _isSynchronizingCollectionFromViewModel = false;
    }
    private void Editor_CockpitChanged(object? sender, PropertyChangedEventArgs e)
    {
        Build();
        // Raised because, with nothing selected, SelectedElements falls back to the Cockpit view
        // model that Build may have replaced.
        RaisePropertyChanged(nameof(SelectedElements));
    }
    private void Cockpit_TeaserChanged(object? sender, PropertyChangedEventArgs e)
    {
        BuildTeaser();
    }
    protected override void RenameEntity(string newName)
    {
        // With no cockpit loaded the rename does nothing.
        if (_editor.Cockpit is null)
        {
            return;
        }

        _editor.Cockpit.Name = newName;
    }
    internal void CreateTeaser()
    {
        if (_editor.Cockpit is null)
        {
            return;
        }

        // The item is created through the item manager, and the result is then passed to Select.
        var teaser = _cockpitItemManager.CreateTeaser(_editor.Cockpit);

        Select(teaser);
    }
    internal void CreateButton()
    {
        // Runs only when something is selected and every selected element is a chart; otherwise it
        // does nothing.
        if (!SelectedElements.Any() || SelectedElements.Any(e => e is not ChartViewModel))
        {
            return;
        }

        var buttons = new List<ButtonViewModel>();

        foreach (var chart in SelectedElements.OfType<ChartViewModel>())
        {
            // Charts that return no button are skipped, and the new buttons replace the current
            // selection.
            var button =  chart.CreateButton();

            if (button is not null)
            {
                buttons.Add(button);
            }
        }

        SelectRange(buttons);
    }
    internal void CreateTileGroup()
    {
        if (_editor.Cockpit is null)
        {
            return;
        }

        var tileGroup = _cockpitItemManager.CreateTileGroup(_editor.Cockpit);

        Select(tileGroup);
    }
    internal void CreateTile()
    {
        // Every selected element must be a tile group, and the new tiles become the selection.
        if (!SelectedElements.Any() || SelectedElements.Any(e => e is not TileGroupViewModel))
        {
            return;
        }

        var tiles = new List<TileViewModel>();

        foreach (var group in SelectedElements.OfType<TileGroupViewModel>())
        {
            var tile = group.CreateTile();

            if (tile is not null)
            {
                tiles.Add(tile);
            }
        }

        SelectRange(tiles);
    }
    internal void CreateDonutChart()
    {
        if (_editor.Cockpit is null)
        {
            return;
        }

        var donutChart = _cockpitItemManager.CreateDonutChart(_editor.Cockpit);

        Select(donutChart);
    }
    internal void CreateDonutSegment()
    {
        // Every selected element must be a donut chart, and each chart's new segment becomes part
        // of the new selection.
        if (!SelectedElements.Any() || SelectedElements.Any(e => e is not DonutChartViewModel))
        {
            return;
        }

        var segments = new List<DonutChartSegmentViewModel>();

        foreach (var chart in SelectedElements.OfType<DonutChartViewModel>())
        {
            var buttons = chart.CreateSegment();

            if (buttons is not null)
            {
                segments.Add(buttons);
            }
        }

        SelectRange(segments);
    }
    internal void CreateClassChart()
    {
        if (_editor.Cockpit is null)
        {
            return;
        }

        var chart = _cockpitItemManager.CreateClassChart(_editor.Cockpit);

        Select(chart);
    }
    internal void CreateClassSegment()
    {
        // Every selected element must be a class chart, and each chart's new segment becomes part
        // of the new selection.
        if (!SelectedElements.Any() || SelectedElements.Any(e => e is not ClassChartViewModel))
        {
            return;
        }

        var segments = new List<ClassChartSegmentViewModel>();

        foreach (var chart in SelectedElements.OfType<ClassChartViewModel>())
        {
            var buttons = chart.CreateSegment();

            if (buttons is not null)
            {
                segments.Add(buttons);
            }
        }

        SelectRange(segments);
    }
    internal void CreateNumericValueChart()
    {
        if (_editor.Cockpit is null)
        {
            return;
        }

        var chart = _cockpitItemManager.CreateNumericValueChart(_editor.Cockpit);

        Select(chart);
    }

    /// <summary>
    /// Unlike Select, this matches by Id only and does nothing if no item has that Id.
    /// </summary>
    public void Present(Entity target)
    {
        var match = AllItems.FirstOrDefault(i => i.CockpitItem.Id == target.Id);
        
        if (match is not null)
        {
            Select(match);
        }
    }
    public void Select(Entity target)
    {
        // Tries a match by entity reference first, then falls back to the cockpit item's Id.
        var match = AllItems.FirstOrDefault(i => i.Entity == target);

        if (match is null)
        {
            match = AllItems.FirstOrDefault(i => i.CockpitItem.Id == target.Id);    
        }
        
        if (match is not null)
        {
            Select(match);
        }
    }
    internal void Select(CockpitItemViewModel item)
    {
        // Clears every item first, so no other item in AllItems stays selected.
        Deselect();

        item.IsSelected = true;

        RaisePropertyChanged(nameof(SelectedElements));
        
        ContextMenu.Rebuild();
    }
    /// <summary>
    /// Selects the given items and clears all others; items in the argument that are not in
    /// AllItems are ignored.
    /// </summary>
    internal void SelectRange(IEnumerable<CockpitItemViewModel> itemsToSelect)
    {
        foreach (var item in AllItems)
        {
            if (itemsToSelect.Contains(item))
            {
                item.IsSelected = true;
            }
            else
            {
                item.IsSelected = false;
            }
        }

        RaisePropertyChanged(nameof(SelectedElements));
        
        ContextMenu.Rebuild();
    }
    internal void SelectAll()
    {
        // Materialized with ToList so the IsSelected setter runs for every item.
        AllItems.ToList().ForEach(i => i.IsSelected = true);

        RaisePropertyChanged(nameof(SelectedElements));

        ContextMenu.Rebuild();
    }
    internal void Deselect()
    {
        AllItems.ToList().ForEach(i => i.IsSelected = false);

        RaisePropertyChanged(nameof(SelectedElements));

        ContextMenu.Rebuild();
    }
    /// <summary>
    /// With nothing selected the cockpit itself is the selected element, and with no cockpit the
    /// result is empty.
    /// </summary>
    internal IEnumerable<IInspectable> GetSelectedElements() => 
        SelectedItems.Any() ? SelectedItems : (Cockpit is null ? [] : [Cockpit]);
    internal void Rename(CockpitItemViewModel item, string newName)
    {
        // Renaming goes through the item manager instead of setting the name on the view model.
        _cockpitItemManager.Rename(item.CockpitItem, newName);
    }
    internal DefaultValue CreateDefaultValue(IRouteOwner parent)
    {
        // Creation and removal of default values are handed straight to the default value manager.
        return _defaultValueManager.Create(parent);
    }
    internal void RemoveDefaultValue(DefaultValue defaultValue, IRouteOwner parent)
    {
        _defaultValueManager.Remove(defaultValue, parent);
    }
    internal void Delete()
    {
        if (_editor.Cockpit is null)
        {
            return;
        }

        // SelectedItems is a lazy query over AllItems, so it is copied to an array before removal
        // starts changing the collections behind it.
        foreach (var item in SelectedItems.ToArray())
        {
            _cockpitItemManager.Remove(_editor.Cockpit, item.CockpitItem);
        }

        // Afterwards nothing is selected, so SelectedElements falls back to the cockpit.
        Deselect();
    }
}
