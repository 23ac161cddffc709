/*
 * Keeps an observable list of tab view models in step with the tab bar entity's tab list, and
 * offers that list for editing in the property grid and through a create-tab menu entry. Create,
 * move and delete requests are handed to the tab bar manager, which changes the entity. The
 * collection-changed handler then mirrors each change into Tabs. CreateTab looks up the new view
 * model right after the manager returns, so it finds one only if that handler has already run.
 */
using solroFen.Studio.Web.WorkflowEditor.Properties;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Core.Menus;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Base;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Tabs
{
    /// <summary>
    /// A <see cref="TabBarViewModel"/> represents a bar with with tab elements, like switching between tabs.
    /// </summary>
    public class TabBarViewModel : DataboundViewViewModel<TabBar>
    {
        /// <summary>
        /// All changes to the entity's tabs go through this manager. The view model itself only
        /// rebuilds its own Tabs list.
        /// </summary>
        private readonly ITabBarManager _manager;

        public ObservableCollection<TabViewModel> Tabs { get; } = [];

        public override string TypeName => Translations.TabBar;
        public override bool IsEdgeSource => false;
        /// <summary>
        /// The editor sees the tab view models as child items, after the base class's own children.
        /// </summary>
        public override IEnumerable<Core.WorkflowEditor.IWorkflowItemViewModel> Items => base.Items.Concat(Tabs);

        public TabBarViewModel(WebWorkflowEditorViewModel editor, TabBar model, ITabBarManager manager)
            : base(editor, model)
        {
            _manager = manager;
            // The WPF weak event manager is used, so this subscription does not keep the view
            // model alive. Subscribing before ResetTabs means changes made after the first build
            // are not missed.
            CollectionChangedEventManager.AddHandler(model.Tabs, Tabs_CollectionChanged);
            ResetTabs();
        }

        protected override List<PropertyDefinition> BuildPropertiesOverride()
        {
            var properties = base.BuildPropertiesOverride();
            // The list property gets MoveTab, CreateAndSelectTab and RemoveTab as its callbacks.
            // Its Items give the per-tab columns, bound by name to TabViewModel.Label and
            // TabViewModel.TabIcon.
            properties.Add(new ListPropertyDefinition(
                nameof(Tabs),
                Translations.Tabs,
                Translations.TabsDescription,
                MoveTab,
                CreateAndSelectTab,
                RemoveTab,
                "TabIcon",
                Translations.General)
            {
                Items =
                [
                    new PropertyDefinition(
                        nameof(TabViewModel.Label),
                        Translations.TabName,
                        Translations.TabNameDescription),

                    new PropertyDefinition(
                        nameof(TabViewModel.TabIcon),
                        Translations.TabIcon,
                        Translations.TabIconDescription,
                        "ImageIcon")
                ]
            });
            return properties;
        }

        protected override List<MenuDefinition> BuildContextMenuInternal()
        {
            var menus = base.BuildContextMenuInternal();
            menus.AddRange(new[]
            {
                new MenuDefinition(
                    "TabBar.CreateTab",
                    Translations.CreateTabAccessText,
                    null,
                    "Pit.Studio.Web.CreateTab",
                    "TabIcon",
                    "0_General")
            });
            return menus;
        }

        private void CreateAndSelectTab()
        {
            // If no view model matches the created tab, nothing is selected.
            var tab = CreateTab();
            if (tab != null)
                Editor.Select(tab);
        }

        internal TabViewModel? CreateTab()
        {
            // A match exists only if the manager added the tab to Model.Tabs and the change event
            // already added its view model. Otherwise the result is null.
            var tab = _manager.CreateTab(Model);
            return Tabs.FirstOrDefault(t => t.Model == tab);
        }

        private void MoveTab(int oldIndex, int newIndex)
        {
            _manager.MoveTab(Model, oldIndex, newIndex);
        }

        /// <summary>
        /// The list property passes the item untyped. Anything other than a TabViewModel is
        /// ignored.
        /// </summary>
        private void RemoveTab(object? tab)
        {
            if (tab is TabViewModel tabView)
                _manager.DeleteTab(tabView.Model);
        }

        [ExcludeFromCodeCoverage]
        private void Tabs_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Replace:
                    // Old items are removed before new ones are added, so Replace swaps in place.
                    // Because t is typed Tab, the RemoveTab(Tab) overload is chosen, which drops
                    // only the view model and does not call the manager.
                    e.OldItems?.OfType<Tab>().ToList().ForEach(t => RemoveTab(t));
                    // Each new tab is inserted at the index the entity list reports, so a single
                    // added tab lands at the same position as in Model.Tabs.
                    e.NewItems?.OfType<Tab>().ToList().ForEach(t => AddTab(t, e.NewStartingIndex));
                    break;

                case NotifyCollectionChangedAction.Move:
                    // Moving by index assumes Tabs is in the same order as Model.Tabs.
                    Tabs.Move(e.OldStartingIndex, e.NewStartingIndex);
                    break;

                case NotifyCollectionChangedAction.Reset:
                    ResetTabs();
                    break;
            }
        }

        private void ResetTabs()
        {
            Tabs.Clear();
            // Iterates a copy of the entity list while building a fresh view model for each tab.
            foreach (var tab in Model.Tabs.ToList())
                AddTab(tab);
        }

        private void AddTab(Tab tab, int? index = null)
        {
            var view = Editor.CreateViewModel<TabViewModel>(tab, this);
            // With no index the tab is appended. For example, with 3 tabs it goes to position 3,
            // the end.
            Tabs.Insert(index ?? Tabs.Count, view);
        }

        private void RemoveTab(Tab tab)
        {
            // Tabs are matched by model reference. If there is no match, the list is left
            // unchanged.
            var tabView = Tabs.FirstOrDefault(t => t.Model == tab);
            if (tabView != null)
                Tabs.Remove(tabView);
        }

        protected override void OnBindingChanged()
        {
            // Only the referenced item of the new binding is passed on to the manager, as is.
            _manager.SetClass(Model, Binding.ReferencedItem);
        }
    }
}
