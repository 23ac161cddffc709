/*
 * Keeps a tree of menu items built from registered definitions, showing each one only while its
 * When predicate accepts the shared StudioContext. Registration stores the definition, builds a
 * MenuItemViewModel and parks it in a waiting list until its parent id is found in the tree, so
 * children may be registered before their parents. Every property change on the context calls
 * Rebuild, which adds or removes items as their predicates flip. Items are grouped by a group
 * string: separators are added when a group first appears in a parent, and removal tries to trim
 * the separators left around a vanished group.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using System.Reflection;

namespace solroFen.Studio.Core.Menus
{
    /// <summary>
	/// This class represents the menu manager that handles a list of 
	/// menus in a hierarchical fashion.
	/// </summary>
    public class MenuManager : HierarchyObject<IMenuItem>, IMenuRegistry
    {
        private readonly ICommandManager _commandManager;
        private readonly StudioContext _context;
        /// <summary>
        /// Built items whose predicate passed but whose parent id is not yet in the tree. They stay
        /// here until a later registration places that parent.
        /// </summary>
        private readonly List<MenuItemViewModel> _waitingMenuItems = [];
        /// <summary>
        /// Every registered definition in registration order, including those whose predicate is
        /// currently false, so Rebuild can add them once the context changes. Duplicate ids are
        /// kept here, but IsAdded lets only the first become an item.
        /// </summary>
        private readonly List<MenuDefinition> _definitions = [];

        /// <summary>
        /// Only placed items are included, so lookups by id here never see separators or parked
        /// children.
        /// </summary>
        public IEnumerable<MenuItemViewModel> AllMenuItems => AllItems.OfType<MenuItemViewModel>();

        public MenuManager(ICommandManager commandManager, StudioContext context)
        {
            _commandManager = commandManager;
            _context = context;

            _context.PropertyChanged += StudioContext_PropertyChanged;
            // MenuNodeComparer orders children by group name ignoring case, then by Priority
            // within a group. It puts Above separators before a group's items and Below separators
            // after them.
            Comparer = new MenuNodeComparer();
        }

        /// <summary>
        /// Definitions are visited in registration order. One whose predicate became true and that
        /// has no placed item is added, or parked if its parent is absent. A placed item whose
        /// predicate became false is removed. Waiting items are not matched here, but the IsAdded
        /// check in AddMenuItem stops them from being built twice.
        /// </summary>
        public void Rebuild()
        {
            foreach (var definition in _definitions)
            {
                var shouldShow = definition.When(_context);
                var existingItem = AllMenuItems.FirstOrDefault(m => m.Id == definition.Id);

                if (shouldShow && existingItem == null)
                {
                    AddMenuItem(definition);
                }
                else if (!shouldShow && existingItem != null)
                {
                    RemoveMenuItem(existingItem);
                }
            }
        }

        private void StudioContext_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            Rebuild();
        }

        /// <summary>
        /// A top-level menu with no command: the null parent id makes the manager itself the
        /// parent.
        /// </summary>
        public void RegisterParentMenu(string id, string title, int priority = 0, System.Predicate<StudioContext>? when = null)
            => RegisterMenuCore(new MenuDefinition(id, title, priority: priority, when: when));

        /// <summary>
        /// A submenu header with no command, nested under parentId.
        /// </summary>
        public void RegisterParentMenu(string id, string title, string parentId, string? group = null, int priority = 0, System.Predicate<StudioContext>? when = null)
            => RegisterMenuCore(new MenuDefinition(id, title, parentId, group: group, priority: priority, when: when));

        public void RegisterMenu(string id, string title, string commandId, string? parentId = null, string? icon = null, string? group = null, int priority = 0, System.Predicate<StudioContext>? when = null)
        {
            if (icon != null)
            {
                var currentAssembly = Assembly.GetCallingAssembly();
                var assemblyName = currentAssembly.GetName().Name;
            }

            RegisterMenuCore(new MenuDefinition(id, title, parentId, commandId, icon, group, priority, when));
        }

        public void RegisterMenu(MenuDefinition definition) => RegisterMenuCore(definition);

        /// <summary>
        /// The definition is stored even when its predicate is false, so a later Rebuild can show
        /// it; AddMenuItem then decides whether to build it now.
        /// </summary>
        private void RegisterMenuCore(MenuDefinition menuDefinition)
        {
            _definitions.Add(menuDefinition);
            AddMenuItem(menuDefinition);
        }

        private void AddMenuItem(MenuDefinition menuDefinition)
        {
            // The entry is hidden by the current context, and its stored definition waits for
            // Rebuild.
            if (!menuDefinition.When(_context)) return;
            if (IsAdded(menuDefinition)) return;

            MenuItemViewModel menuItem = BuildMenuItem(menuDefinition);
            _waitingMenuItems.Add(menuItem);

            TryResolveWaitingMenuItems();
        }

        /// <summary>
        /// The waiting list is checked as well as the tree, so an item parked for a missing parent
        /// is not built again by a second registration or a Rebuild.
        /// </summary>
        private bool IsAdded(MenuDefinition menuDefinition)
        {
            return _waitingMenuItems.Any(i => i.Id == menuDefinition.Id) || AllMenuItems.Any(m => m.Id == menuDefinition.Id);
        }

        private MenuItemViewModel BuildMenuItem(MenuDefinition menuDefinition)
        {
            PitCommand? command = null;
            // A command definition set directly on the menu definition takes precedence over
            // looking up CommandId in the command manager.
            if (menuDefinition.CommandDefinition != null)
            {
                command = new PitCommand(menuDefinition.CommandDefinition);
            }
            else
            {
                command = _commandManager.GetCommand(menuDefinition.CommandId);
            }

            var item = new MenuItemViewModel(menuDefinition, command);
            return item;
        }

        /// <summary>
        /// Placing a parent can free children that were waiting for it, so any pass that places an
        /// item triggers another pass. Each such pass removes at least one waiting item, so the
        /// recursion ends. Example: a child registered before its parent waits; when the parent
        /// registers, the first pass over [child, parent] places only the parent, and the second
        /// pass places the child.
        /// </summary>
        private void TryResolveWaitingMenuItems()
        {
            var hasMore = false;

            // Iterates over a copy because each successful resolve removes that item from
            // _waitingMenuItems.
            foreach (var waitingMenuItem in _waitingMenuItems.ToList())
            {
                if (TryResolveWaitingMenuItem(waitingMenuItem))
                {
                    hasMore = true;
                }
            }

            if (hasMore) TryResolveWaitingMenuItems();
        }

        private bool TryResolveWaitingMenuItem(MenuItemViewModel menuItem)
        {
            var parent = GetParentMenuItem(menuItem);
            if (parent != null)
            {
                // Separators are worked out before the add, because UpdateSeparators decides by
                // whether the parent already holds something of the item's group.
                UpdateSeparators(menuItem, parent);

                parent.Add(menuItem);
                _waitingMenuItems.Remove(menuItem);
                return true;
            }

            return false;
        }

        private IHierarchyObject<IMenuItem>? GetParentMenuItem(MenuItemViewModel menuItem)
        {
            IHierarchyObject<IMenuItem>? parent = null;

            // No parent id means a top-level item hosted by the manager itself.
            if (menuItem.ParentId == null)
            {
                parent = this;
            }
            else
            {
                // Only placed items are searched, so a parent that is still waiting yields null
                // and the child keeps waiting.
                var parentMenuItem = AllMenuItems
                    .FirstOrDefault(i => i.Id == menuItem.ParentId);

                if (parentMenuItem is IHierarchyObject<IMenuItem> hierarchyObject)
                {
                    parent = hierarchyObject;
                }
            }

            return parent;
        }

        private void UpdateSeparators(MenuItemViewModel item, IHierarchyObject<IMenuItem> parent)
        {
            // Any child counts, item or separator, since a separator carries the group of the item
            // that created it. So only the first arrival of a group adds separators.
            var groupExists = parent.Items.Any(i => i.Group == item.Group);
            if (!groupExists)
            {
                AdjacentGroupNames adjacentGroupNames = FindAdjacentGroupNames(item, parent);
                AddSeparatorBelow(item, parent, adjacentGroupNames.Next);
                AddSeparatorAbove(item, parent, adjacentGroupNames.Previous);
            }
        }

        /// <summary>
        /// Among sibling menu items, Previous becomes the largest group name ordering before the
        /// item's group, and Next the smallest ordering after it. Either is null when no such group
        /// exists. Example: siblings in 0_General and 2_Edit, with the item in 1_File, give
        /// Previous 0_General and Next 2_Edit. Names compare as strings, so 10_X orders before 2_Y.
        /// </summary>
        private AdjacentGroupNames FindAdjacentGroupNames(MenuItemViewModel item, IHierarchyObject<IMenuItem> parent)
        {
            string? previousGroupName = null; // the group that this menu item's group is shifting (right) ahead of
            string? nextGroupName = null; // the group that this menu item's group is shifting (left) behind of
            foreach (var sibling in parent.Items.OfType<MenuItemViewModel>())
            {
                previousGroupName = UpdateGroupName(item, sibling, previousGroupName, comparison => comparison < 0);
                nextGroupName = UpdateGroupName(item, sibling, nextGroupName, comparison => comparison > 0);
            }
            return new AdjacentGroupNames(previousGroupName, nextGroupName);
        }

        /// <summary>
        /// evaluate sets the direction. For Previous it is comparison &lt; 0: a lower sibling group
        /// replaces the candidate only when the candidate orders below it, which keeps the closest
        /// lower group. For Next the mirrored test keeps the closest higher group.
        /// </summary>
        private string? UpdateGroupName(MenuItemViewModel item, MenuItemViewModel sibling, string? groupName, System.Func<int, bool> evaluate)
        {
            if (evaluate(string.Compare(sibling.Group, item.Group, System.StringComparison.OrdinalIgnoreCase)))
            {
                if (groupName == null)
                {
                    return sibling.Group;
                }
                else
                {
                    if (evaluate(string.Compare(groupName, sibling.Group, System.StringComparison.OrdinalIgnoreCase)))
                    {
                        return sibling.Group;
                    }
                }
            }
            return groupName;
        }

        /// <summary>
        /// Marks the boundary to the following group with a Below separator in the item's group.
        /// This is skipped if the following group already has an Above separator, so the two groups
        /// get one divider rather than two.
        /// </summary>
        private void AddSeparatorBelow(MenuItemViewModel item, IHierarchyObject<IMenuItem> parent, string? nextGroupName)
        {
            if (nextGroupName != null)
            {
                var existingSeparatorWithGroupAbove = parent.Items
                    .OfType<SeparatorViewModel>()
                    .Where(s => s.Group == nextGroupName)
                    .Any(s => s.Alignment == SeparatorAlignment.Above);
                if (!existingSeparatorWithGroupAbove)
                {
                    var separator = new SeparatorViewModel(item.Group, SeparatorAlignment.Below);
                    parent.Add(separator);
                }
            }
        }

        /// <summary>
        /// Mirrors AddSeparatorBelow for the preceding group: an Above separator in the item's
        /// group is added unless the preceding group already owns a Below separator.
        /// </summary>
        private void AddSeparatorAbove(MenuItemViewModel item, IHierarchyObject<IMenuItem> parent, string? previousGroupName)
        {
            if (previousGroupName != null)
            {
                var existingSeparatorWithGroupBelow = parent.Items
                    .OfType<SeparatorViewModel>()
                    .Where(s => s.Group == previousGroupName)
                    .Any(s => s.Alignment == SeparatorAlignment.Below);
                if (!existingSeparatorWithGroupBelow)
                {
                    var separator = new SeparatorViewModel(item.Group, SeparatorAlignment.Above);
                    parent.Add(separator);
                }
            }
        }

        /// <summary>
        /// The definition is dropped first so a later Rebuild cannot bring the item back. The id is
        /// then cleared from the waiting list and from the tree.
        /// </summary>
        public void UnregisterMenu(string id)
        {
            _definitions.RemoveAll(d => d.Id == id);
            RemoveWaitingItem(id);
            RemoveMenuItem(id);
        }

        /// <summary>
        /// Removes only the first waiting item with this id; IsAdded keeps a second one from being
        /// parked.
        /// </summary>
        private void RemoveWaitingItem(string id)
        {
            var item = _waitingMenuItems.FirstOrDefault(i => i.Id == id);
            if (item != null)
                _waitingMenuItems.Remove(item);
        }

        private void RemoveMenuItem(string id)
        {
            var item = AllMenuItems.FirstOrDefault(i => i.Id == id);
            if (item != null)
                RemoveMenuItem(item);
        }

        /// <summary>
        /// An item without a parent is not in the tree, so nothing is done. Separator cleanup runs
        /// after the item leaves, so the sibling checks see only the remaining children.
        /// </summary>
        private void RemoveMenuItem(MenuItemViewModel menuItem)
        {
            if (menuItem.Parent != null)
            {
                menuItem.Parent.Remove(menuItem);

                RemoveSeparators(menuItem);
            }
        }

        /// <summary>
        /// Cleanup runs only when IsOnlySibling reports that no menu item of the same group remains
        /// in the parent. It then removes that group's separators and restores the divider count
        /// between the neighbouring groups.
        /// </summary>
        private void RemoveSeparators(MenuItemViewModel menuItem)
        {
            var isOnlySibling = IsOnlySibling(menuItem);
            if (!isOnlySibling && menuItem.Parent != null)
            {
                RemoveSeparatorsOfSameGroup(menuItem);
                EnsureRemainingSeparatorCount(menuItem);
            }
        }

        /// <summary>
        /// True when the parent still holds a menu item in the same group as this one.
        /// </summary>
        private bool IsOnlySibling(MenuItemViewModel menuItem)
        {
            return menuItem.Parent != null && menuItem.Parent.Items.OfType<MenuItemViewModel>().Any(i => i.Group == menuItem.Group);
        }

        /// <summary>
        /// Removes every separator tagged with the item's group, whether Above or Below.
        /// </summary>
        private void RemoveSeparatorsOfSameGroup(MenuItemViewModel menuItem)
        {
            if (menuItem.Parent is not { })
                return;

            var separators = menuItem.Parent.Items
                .OfType<SeparatorViewModel>()
                .Where(s => s.Group == menuItem.Group)
                .ToList();
            separators.ForEach(s => menuItem.Parent.Remove(s));
        }

        private void EnsureRemainingSeparatorCount(MenuItemViewModel menuItem)
        {
            // An orphan item (not yet resolved into a tree) has no Parent. Bail out
            // before touching Parent.Items — mirrors RemoveSeparatorsOfSameGroup.
            if (menuItem.Parent is not { } parent)
                return;

            // Computed after the group's items are gone, so Previous and Next are now the groups
            // adjacent to each other.
            var adjacentGroupNames = FindAdjacentGroupNames(menuItem, parent);

            // at this point, we expect the separator count for the adjancent group names to be equal (i.e. the separator above)
            var countOfExpectedSeparators = 0;
            if (adjacentGroupNames.Previous != null && adjacentGroupNames.Next != null)
            {
                // if both are not null, then we expect that we have a separator count of 1 (between the (2) adjacent groups)
                countOfExpectedSeparators = 1;
            }

            // update the separator counts and only keep the right amount
            var separators = parent.Items
                .OfType<SeparatorViewModel>()
                .Where(s => (s.Group == adjacentGroupNames.Previous && s.Alignment == SeparatorAlignment.Below) ||
                            (s.Group == adjacentGroupNames.Next && s.Alignment == SeparatorAlignment.Above));
            // Example: with groups A, B and C, removing B leaves Previous A and Next C, so one
            // divider is expected. If neither A's Below nor C's Above separator is left, one is
            // added; if both remain, one is dropped. When B was the last group, Next is null, no
            // divider is expected, and any Below separator of A is removed.
            var currentSeparatorCount = separators.Count();
            if (currentSeparatorCount < countOfExpectedSeparators)
            {
                // When a divider is expected, both names are set, so the new Below separator is
                // tagged with the earlier group and sits at its end.
                var withGroupName = adjacentGroupNames.Previous ?? adjacentGroupNames.Next;
                parent.Add(new SeparatorViewModel(withGroupName!, SeparatorAlignment.Below));
            }
            else if (currentSeparatorCount > countOfExpectedSeparators)
            {
                // Keeps the first countOfExpectedSeparators in child order and removes the rest.
                separators
                    .Skip(countOfExpectedSeparators)
                    .ToList()
                    .ForEach(s => parent.Remove(s));
            }
        }

        /// <summary>
        /// Empties the tree, the waiting list and the stored definitions, so later context changes
        /// rebuild nothing until menus are registered again.
        /// </summary>
        public void Clear()
        {
            Items.Clear();
            _waitingMenuItems.Clear();
            _definitions.Clear();
        }
    }
}
