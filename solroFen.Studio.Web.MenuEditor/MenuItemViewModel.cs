/*
 * Wraps one MenuItem for the menu editor tree and inspector, and keeps the item's child items,
 * filters and user roles mirrored as nested view models. Child items sync both ways.
 * Model_ItemsChanged copies changes in MenuItem.Children into Items, and ItemsChanged pushes edits
 * to Items back into the model. The two _isSynchronizing flags stop each direction from echoing
 * the other. Filters and user roles sync only from the model: the list editors' move, create and
 * remove callbacks act on the model or the item manager, and the change handlers then update the
 * view collections. The inspector's property list is rebuilt whenever the action type changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.TranslatableText;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using Resources = solroFen.Studio.Web.MenuEditor.Resources;
using solroFen.Studio.Core.FontAwesome;
using solroFen.Studio.Web.MenuEditor.Resources;
using solroFen.Studio.Core.Contract.Internal.Services;

namespace solroFen.Studio.Web.MenuEditor
{
    public class MenuItemViewModel : MenuObjectViewModel
    {
        /// <summary>
        /// Set while Items is being changed to match the model, so ItemsChanged ignores those
        /// changes instead of writing them back into MenuItem.Children.
        /// </summary>
        private bool _isSynchronizingCollectionFromModel = false;
        /// <summary>
        /// Set while MenuItem.Children is being changed from Items, so Model_ItemsChanged does not
        /// replay the change onto Items.
        /// </summary>
        private bool _isSynchronizingCollectionFromViewModel = false;

        private readonly IMenuItemManager _itemManager;
        private readonly IWebWorkflowRepository _workflowRepository;
        private readonly ITranslationManager _translationManager;
        private readonly IDefaultValueManager _defaultValueManager;

        public MenuItemViewModel
        (
            MenuItem menuItem,
            IMenuItemManager itemManager,
            IDefaultValueManager defaultValueManager,
            IWebWorkflowRepository workflowRepository,
            ITranslationManager translationManager
        )
        : base(menuItem)
        {
            // These must exist before BuildItems runs, because BuildItems clears and refills them.
            Filters = new ObservableCollection<FilterViewModel>();
            UserRoles = new ObservableCollection<UserRoleViewModel>();

            MenuItem = menuItem;
            Name = menuItem.Name;
            Routing = new MenuItemRouting(this, workflowRepository, defaultValueManager);
            Commanding = new MenuItemCommanding(this);

            _itemManager = itemManager;
            _workflowRepository = workflowRepository;
            _translationManager = translationManager;
            _defaultValueManager = defaultValueManager;

            // The weak event managers hold no strong reference to this view model, so the model
            // does not keep it alive. The Items handler is attached before BuildItems, which
            // relies on _isSynchronizingCollectionFromModel to stop the initial fill from being
            // copied back into the model.
            PropertyChangedEventManager.AddHandler(MenuItem, MenuItem_PropertyChanged, string.Empty);
            CollectionChangedEventManager.AddHandler(MenuItem.Children, Model_ItemsChanged);
            CollectionChangedEventManager.AddHandler(Items, ItemsChanged);

            // Each child view model made here builds its own children in turn, so the whole
            // subtree is built recursively.
            BuildItems();

            // Label
            Label = new TranslatableTextViewModel(menuItem.Solution, translationManager) { Text = MenuItem.Name };
            // Attached only after Text has been set from the model, so the initial value is not
            // written back to MenuItem.Name.
            PropertyChangedEventManager.AddHandler(Label, Label_TextChanged, nameof(Label.Text));

            // Icons
            MenuItemIcon = new Reference<FontAwesomeIcon>(new IconSelector().SelectIcon, MenuItem.MenuIcon);

            PropertyChangedEventManager.AddHandler(MenuItemIcon, Icon_PropertyChanged, nameof(MenuItemIcon.ReferencedItem));
            // Routing must already exist here. When the endpoint changes, ActionIcon is re-raised
            // through Endpoint_PropertyChanged.
            PropertyChangedEventManager.AddHandler(Routing.Endpoint, Endpoint_PropertyChanged, nameof(Routing.Endpoint.ReferencedItem));

            PropertyChangedEventManager.AddHandler(MenuItem.Action, Action_PropertyChanged, string.Empty);
            CollectionChangedEventManager.AddHandler(MenuItem.Action.Filters, Action_FiltersChanged);
            CollectionChangedEventManager.AddHandler(MenuItem.UserRoles, MenuItem_UserRolesChanged);

            // Runs last because BuildPropertiesInternal reads Type, Routing and Commanding.
            BuildProperties();
        }

        /// <summary>
        /// Only navigation actions get a file-specific icon. The first non-null name wins, so an
        /// endpoint with both a CockpitName and a WorkflowName gives "CockpitFileIcon". A
        /// navigation action with no referenced endpoint falls through to "RouteIcon".
        /// </summary>
        public string ActionIcon
        {
            get
            {
                if (Type == ActionType.Navigation)
                {
                    if (Routing.Endpoint.ReferencedItem?.CockpitName != null)
                    {
                        return "CockpitFileIcon";
                    }

                    if (Routing.Endpoint.ReferencedItem?.LandingPageName != null)
                    {
                        return "HtmlFileIcon";
                    }

                    if (Routing.Endpoint.ReferencedItem?.WorkflowName != null)
                    {
                        return "WorkflowFileIcon";
                    }

                    return "RouteIcon";
                }

                return "ActionIcon";
            }
        }

        public Reference<FontAwesomeIcon> MenuItemIcon { get; }
        public TranslatableTextViewModel Label { get; }

        public ObservableCollection<FilterViewModel> Filters { get; }
        public ObservableCollection<UserRoleViewModel> UserRoles { get; }

        public MenuItem MenuItem { get; }

        public override string Icon => "MenuItemIcon";

        public override string TypeName => Resources.Translations.TypeNameMenuItem;
        public override bool CanBeTranslated => true;

        public MenuItemRouting Routing { get; }
        public MenuItemCommanding Commanding { get; }

        /// <summary>
        /// Reads and writes the action's type directly. The change then comes back through
        /// Action_PropertyChanged, which re-raises Type and rebuilds the properties.
        /// </summary>
        public ActionType Type
        {
            get
            {
                return MenuItem.Action.Type;
            }
            set
            {
                MenuItem.Action.Type = value;
            }
        }

        /// <summary>
        /// Rebuilds all three view collections from the model. It is also the Reset path for
        /// filter, role and child changes, so a Reset on any one of them rebuilds all three.
        /// </summary>
        private void BuildItems()
        {
            _isSynchronizingCollectionFromModel = true;

            Filters.Clear();
            UserRoles.Clear();
            Items.Clear();

            foreach (MenuFilter item in MenuItem.Action.Filters)
            {
                Filters.Add(new FilterViewModel(item));
            }

            foreach (UserRole userRole in MenuItem.UserRoles)
            {
                UserRoles.Add(new UserRoleViewModel(userRole));
            }

            foreach (MenuItem menuItem in MenuItem.Children)
            {
                BuildItem(menuItem);
            }

            _isSynchronizingCollectionFromModel = false;
        }

        /// <summary>
        /// A null index appends: with three items, the new view model goes in at index 3. Each
        /// child gets the same managers as its parent.
        /// </summary>
        private void BuildItem(MenuItem item, int? index = default)
        {
            var viewModel = new MenuItemViewModel(item, _itemManager, _defaultValueManager, _workflowRepository, _translationManager);
            Items.Insert(index ?? Items.Count, viewModel);
        }

        /// <summary>
        /// Properties are listed in this order: base properties, icon, user roles, type, then
        /// routing or commanding properties, then filters. Action types other than Navigation and
        /// Command get no type-specific section.
        /// </summary>
        protected override List<PropertyDefinition> BuildPropertiesInternal()
        {
            var properties = base.BuildPropertiesInternal();

            properties.Add(new PropertyDefinition(nameof(MenuItemIcon), Resources.Translations.Icon, Resources.Translations.MenuItemIconDescription, null, Resources.Translations.General));

            properties.Add(new ListPropertyDefinition(nameof(UserRoles), Resources.Translations.UserRoles, Resources.Translations.UserRolesDescription, MoveUserRole, CreateUserRole, RemoveUserRole, "UserIcon", Resources.Translations.General, 1, 0, false));

            properties.Add(new PropertyDefinition(nameof(Type), Resources.Translations.Type, Resources.Translations.ActionTypeDescription, "TypeIcon", Resources.Translations.TypeNameAction));
            if (Type == ActionType.Navigation)
            {
                properties.AddRange(Routing.BuildProperties(nameof(Routing)));
            }
            else if (Type == ActionType.Command)
            {
                properties.AddRange(Commanding.BuildProperties(nameof(Commanding)));
            }

            properties.Add(new ListPropertyDefinition(nameof(Filters), Resources.Translations.Filters, Resources.Translations.FiltersDescription, MoveFilter, CreateFilter, RemoveFilter, "FilterIcon", Resources.Translations.TypeNameAction, 30, 0, false));

            return properties;
        }

        /// <summary>
        /// Only the model collection is moved here. Filters follows through the Move branch of
        /// Action_FiltersChanged.
        /// </summary>
        private void MoveFilter(int oldIndex, int newIndex)
        {
            MenuItem.Action.Filters.Move(oldIndex, newIndex);
        }

        private void CreateFilter()
        {
            _itemManager.CreateFilter(MenuItem.Action);
        }

        /// <summary>
        /// Arguments that are not a FilterViewModel are ignored. Filters is not changed here; it
        /// changes only if the manager's removal raises a change on the model's filter collection.
        /// </summary>
        private void RemoveFilter(object filter)
        {
            if (filter is not FilterViewModel filterViewModel)
            {
                return;
            }
            
            _itemManager.Remove(filterViewModel.Filter);
        }

        private void MoveUserRole(int oldIndex, int newIndex)
        {
            MenuItem.UserRoles.Move(oldIndex, newIndex);
        }

        private void CreateUserRole()
        {
            _itemManager.CreateUserRole(MenuItem);
        }

        /// <summary>
        /// Arguments that are not a UserRoleViewModel are ignored. As with filters, UserRoles is
        /// only updated through MenuItem_UserRolesChanged.
        /// </summary>
        private void RemoveUserRole(object userRole)
        {
            if (userRole is not UserRoleViewModel userRoleViewModel)
            {
                return;
            }

            _itemManager.RemoveUserRole(userRoleViewModel.UserRole, MenuItem);
        }

        private void MenuItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // A rename in the model updates both the tree name and the translatable label.
                case nameof(MenuItem.Name):
                    Name = MenuItem.Name;
                    Label.Text = MenuItem.Name;
                    break;
                case nameof(MenuItem.MenuIcon):
                    MenuItemIcon.ReferencedItem = MenuItem.MenuIcon;
                    break;
            }
        }

        private void Icon_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            MenuItem.MenuIcon = MenuItemIcon.ReferencedItem;
        }

        private void Label_TextChanged(object sender, PropertyChangedEventArgs e)
        {
            MenuItem.Name = Label.Text;
        }

        /// <summary>
        /// Matches the action's "Type" property name. Rebuilding Properties swaps in the routing or
        /// commanding section that fits the new type.
        /// </summary>
        private void Action_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Type))
            {
                this.RaisePropertyChanged(nameof(Type));
                this.RaisePropertyChanged(nameof(ActionIcon));
                BuildProperties();
            }
        }

        /// <summary>
        /// Mirrors the model's filter list into Filters. Removed filters are matched by reference.
        /// Added filters are appended at the end rather than placed at NewStartingIndex, so a
        /// Replace at index 1 of three filters leaves the new view model last.
        /// </summary>
        private void Action_FiltersChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
            {
                BuildItems();
                return;
            }

            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Move)
            {
                Filters.Move(e.OldStartingIndex, e.NewStartingIndex);
                return;
            }

            // Remove items from the ObservableCollection.
            foreach (MenuFilter item in e.OldItems?.OfType<MenuFilter>() ?? Array.Empty<MenuFilter>())
            {
                FilterViewModel? existingItem = Filters.OfType<FilterViewModel>().FirstOrDefault(i => i.Filter == item);
                if (existingItem is not null)
                {
                    Filters.Remove(existingItem);
                }
            }

            // Add items to ObservableCollection.
            foreach (MenuFilter item in e.NewItems?.OfType<MenuFilter>() ?? Array.Empty<MenuFilter>())
            {
                Filters.Add(new FilterViewModel(item));
            }
        }

        /// <summary>
        /// Same mirroring as for filters, applied to the item's user roles, with the same
        /// append-at-end behaviour for added roles.
        /// </summary>
        private void MenuItem_UserRolesChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
            {
                BuildItems();
                return;
            }

            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Move)
            {
                UserRoles.Move(e.OldStartingIndex, e.NewStartingIndex);
                return;
            }

            // Remove items from the ObservableCollection.
            foreach (UserRole userRole in e.OldItems?.OfType<UserRole>() ?? Array.Empty<UserRole>())
            {
                UserRoleViewModel? existingItem = UserRoles.FirstOrDefault(u => u.UserRole == userRole);
                if (existingItem != null)
                {
                    UserRoles.Remove(existingItem);
                }
            }

            // Add items to ObservableCollection.
            foreach (UserRole userRole in e.NewItems?.OfType<UserRole>() ?? Array.Empty<UserRole>())
            {
                UserRoles.Add(new UserRoleViewModel(userRole));
            }
        }

        /// <summary>
        /// A Move replays the same indices on Items. Added children are inserted at
        /// NewStartingIndex: a child added to the model at index 2 gets its view model inserted at
        /// Items index 2.
        /// </summary>
        private void Model_ItemsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (_isSynchronizingCollectionFromViewModel)
            {
                return;
            }

            // Suppresses ItemsChanged while Items is edited here. BuildItems also clears this flag
            // on the Reset path, and it is cleared again below.
            _isSynchronizingCollectionFromModel = true;

            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
            {
                BuildItems();
            }
            else if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Move)
            {
                Items.Move(e.OldStartingIndex, e.NewStartingIndex);
            }
            else
            {
                // Remove items from the ObservableCollection
                foreach (MenuItem item in e.OldItems?.OfType<MenuItem>() ?? Array.Empty<MenuItem>())
                {
                    var existingItem = Items.OfType<MenuItemViewModel>().FirstOrDefault(i => i.MenuItem == item);
                    if (existingItem is not null)
                    {
                        Items.Remove(existingItem);
                    }
                }

                // Add items to ObservableCollection
                foreach (MenuItem item in e.NewItems?.OfType<MenuItem>() ?? Array.Empty<MenuItem>())
                {
                    BuildItem(item, e.NewStartingIndex);
                }
            }

            _isSynchronizingCollectionFromModel = false;
        }

        /// <summary>
        /// Pushes edits made to Items, such as drag and drop in the tree, back into the model. A
        /// Reset on Items carries no old or new items, so it changes nothing in the model.
        /// </summary>
        private void ItemsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (_isSynchronizingCollectionFromModel)
            {
                return;
            }

            _isSynchronizingCollectionFromViewModel = true;

            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Move)
            {
                MenuItem.Children.Move(e.OldStartingIndex, e.NewStartingIndex);
            }
            else
            {
                foreach (MenuItemViewModel item in e.OldItems?.OfType<MenuItemViewModel>() ?? Array.Empty<MenuItemViewModel>())
                {
                    MenuItem.Children.Remove(item.MenuItem);
                }

                foreach (MenuItemViewModel item in e.NewItems?.OfType<MenuItemViewModel>() ?? Array.Empty<MenuItemViewModel>())
                {
                    MenuItem.Children.Insert(e.NewStartingIndex, item.MenuItem);
                    // Expands this item so the child that was just inserted is visible in the
                    // tree.
                    IsExpanded = true;
                }
            }

            _isSynchronizingCollectionFromViewModel = false;
        }

        /// <summary>
        /// The endpoint decides which file icon ActionIcon returns, so any change to it re-raises
        /// ActionIcon.
        /// </summary>
        private void Endpoint_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.RaisePropertyChanged(nameof(ActionIcon));
        }
    }
}
