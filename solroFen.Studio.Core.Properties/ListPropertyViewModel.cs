/*
 * Presents a list-valued property as a collection of child item view models and lets the UI add,
 * remove, edit and reorder its entries through actions taken from the list definition. UpdateValue
 * rebuilds Children from the first distinct value of the monitored sources, and subscribes to that
 * list when it raises change events so later adds, removes and resets are mirrored one by one.
 * Moves made on Children flow the other way, into the move action, while a flag stops the source's
 * resulting notification from being applied again. Without a move action, entries are kept in name
 * order instead of list order.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Selection;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;

namespace solroFen.Studio.Core.Properties
{
    public class ListPropertyViewModel : PropertyViewModel
    {
        private readonly PropertyExplorerViewModel _explorer;
        private readonly Action _addAction;
        private readonly Action<object> _removeAction;
        private readonly Action<int, int> _moveAction;
        private readonly Contract.Selection.ListPropertyDefinition _definition;

        /// <summary>
        /// Set at the end of the constructor; UpdateValue returns at once until then, so no rebuild
        /// runs before the actions, commands and Children handler exist.
        /// </summary>
        private readonly bool _isInitialized;
        /// <summary>
        /// True only while Children_CollectionChanged runs, so List_CollectionChanged ignores the
        /// source list's echo of a move that started in Children.
        /// </summary>
        private bool _isSynchronizingCollectionFromViewModel;
        /// <summary>
        /// The source list currently subscribed to, kept so UpdateValue can unhook it before taking
        /// a new value.
        /// </summary>
        private INotifyCollectionChanged? _currentCollection;

        public ObservableCollection<ListPropertyItemViewModel> Children { get; } =
            new ObservableCollection<ListPropertyItemViewModel>();

        public ListPropertyViewModel(PropertyExplorerViewModel explorer, ISelector selector,
            IPropertyTemplateManager templateManager, string propertyPath, string name, string description,
            int priority, PropertyCategory category, Type type, IInspectable[] sources,
            bool showLabel, bool isVertical, bool isVisible,
            bool isEnabled,
            Contract.Selection.ListPropertyDefinition definition,
            string icon)
            : base(selector, templateManager, propertyPath, name, description, priority, category, type, sources,
                showLabel, isVertical, isVisible, isEnabled, icon)
        {
            _explorer = explorer;
            _definition = definition;
            _addAction = definition.AddAction;
            _removeAction = definition.RemoveAction;
            _moveAction = definition.MoveAction;
            IsEditable = definition.CanEdit;

            AddCommand = new Command(Add, CanAdd);
            RemoveCommand = new Command<IList>(Remove, CanRemove);
            EditCommand = new Command<IList>(Edit, CanEdit);

            Children.CollectionChanged += Children_CollectionChanged;
            _isInitialized = true;
            IsExpanded = true;

            UpdateValue();

            AddSorting();
        }

        private void AddSorting()
        {
            // With a move action, Children must stay in list order so its indices match those
            // passed to the move action; only otherwise is the view sorted by name.
            if (!CanMove)
            {
                CollectionViewSource.GetDefaultView(Children).SortDescriptions.Add(
                    new System.ComponentModel.SortDescription()
                    {
                        PropertyName = "Inspectable.Name",
                        Direction = System.ComponentModel.ListSortDirection.Ascending
                    });
            }
        }

        public bool IsEditable { get; }

        public bool ShowAddAndRemoveSection
        {
            // True when either action exists, so the section shows even if only adding or only
            // removing is possible.
            get { return _addAction != null || _removeAction != null; }
        }

        public ICommand AddCommand { get; }

        public ICommand RemoveCommand { get; }

        public ICommand EditCommand { get; }

        public bool CanMove
        {
            get { return _moveAction != null; }
        }

        private bool CanAdd()
        {
            return _addAction != null;
        }

        private bool CanRemove(IList? list)
        {
            if (_removeAction == null)
                return false;

            if (list == null)
                return false;

            // Every selected entry must allow deletion; an empty list passes here, though Remove
            // then does nothing, and entries that are not item view models are ignored.
            return list.OfType<ListPropertyItemViewModel>().All(i => i.Inspectable.CanBeDeleted);
        }

        private bool CanEdit(IList? c)
        {
            return IsEditable;
        }

        private void Add()
        {
            if (_addAction != null)
            {
                _addAction();
                // The rebuild keeps Children right even when the list value raises no change
                // events.
                UpdateValue();
            }
        }

        private void Remove(IList? items)
        {
            if (_removeAction == null || items == null || items.Count == 0)
                return;
            // Removals are bracketed by Begin/EndSettingValues, and the finally block makes sure
            // End runs even if a remove action throws.
            _selector.Inspector.BeginSettingValues();
            try
            {
                // Copied before any removal so the loop does not enumerate the passed collection
                // while removals run.
                var itemsToDelete = items.OfType<ListPropertyItemViewModel>().ToList();
                foreach (var item in itemsToDelete)
                {
                    if (item.Inspectable.CanBeDeleted)
                        _removeAction(item.Inspectable);
                }

                UpdateValue();
            }
            finally
            {
                _selector.Inspector.EndSettingValues();
            }
        }

        private void Edit(IList? items)
        {
            if (!IsEditable || items == null)
                return;

            var inspectables = items.OfType<ListPropertyItemViewModel>().Select(i => i.Inspectable);
            // CanEdit ignores the selection and depends only on the definition's CanEdit flag.
            _explorer.ShowPage(inspectables);
        }

        private void Move(int oldIndex, int newIndex)
        {
            if (_moveAction == null)
                return;
            _moveAction(oldIndex, newIndex);
        }

        internal void UpdateProperties()
        {
            UpdateValue();
        }

        protected override void UpdateValue()
        {
            if (!_isInitialized)
                return;

            if (_currentCollection != null)
            {
                CollectionChangedEventManager.RemoveHandler(_currentCollection, List_CollectionChanged);
                _currentCollection = null;
            }

            Children.ToList().ForEach(c => c.CleanUp());
            Children.Clear();

            // Only the first distinct value is shown, so when several sources hold different lists
            // the others are not displayed; no values leaves Children empty and unsubscribed, and
            // a value that is not an IList also yields no children.
            var values = _monitors.Select(m => m.Value).Distinct();

            if (!values.Any())
                return;

            var firstValue = values.First();

            if (firstValue is IList list)
            {
                var items = list.OfType<IInspectable>();
                // Matches the view sort from AddSorting, so the initial order is by name too;
                // entries that are not IInspectable are skipped.
                if (!CanMove)
                    items = items.OrderBy(i => i.Name);
                foreach (var item in items)
                {
                    Children.Add(new ListPropertyItemViewModel(_explorer, this, item, _templateManager, _selector,
                        _definition.Items));
                }

                if (firstValue is INotifyCollectionChanged inpc)
                {
                    _currentCollection = inpc;
                    // CollectionChangedEventManager keeps a weak subscription, so the source list
                    // does not keep this view model alive.
                    CollectionChangedEventManager.AddHandler(inpc, List_CollectionChanged);
                }
            }
        }

        public override void CleanUp()
        {
            base.CleanUp();
            // The child item view models are created here, so each is cleaned up along with the
            // base.
            foreach (var vm in Children)
                vm.CleanUp();
        }

        private void List_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            if (_isSynchronizingCollectionFromViewModel)
                return;

            var oldItems = e.OldItems?.OfType<IInspectable>() ?? [];
            foreach (var item in oldItems)
            {
                // Matched by reference; this also removes the old half of a Move or Replace, whose
                // item is re-added below.
                var vm = Children.FirstOrDefault(c => c.Inspectable == item);
                if (vm != null)
                    Children.Remove(vm);
            }

            var newItems = e.NewItems?.OfType<IInspectable>() ?? [];
            // With moves on, new entries go to their list position; otherwise they are appended and
            // the view's name sort places them.
            var index = e.NewStartingIndex;
            foreach (var item in newItems)
            {
                var vm = new ListPropertyItemViewModel(_explorer, this, item, _templateManager, _selector,
                    _definition.Items);
                // index++ keeps several new items contiguous: with NewStartingIndex 2 and two
                // items they land at 2 and 3. An index of -1, meaning unknown, or one beyond Count
                // falls back to Add.
                if (CanMove && index >= 0 && index <= Children.Count)
                    Children.Insert(index++, vm);
                else
                    Children.Add(vm);
            }

            // A Reset carries no item lists, so Children is rebuilt from scratch.
            if (e.Action == NotifyCollectionChangedAction.Reset)
                UpdateValue();
        }

        private void Children_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            _isSynchronizingCollectionFromViewModel = true;
            // Only a Move within Children is passed on; adds and removes here come from the
            // syncing code and are not forwarded.
            if (e.Action == NotifyCollectionChangedAction.Move)
            {
                Move(e.OldStartingIndex, e.NewStartingIndex);
            }

            _isSynchronizingCollectionFromViewModel = false;
        }
    }
}
