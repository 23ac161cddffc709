/*
 * Edits a menu tree made of top-level items, nested child items, action filters and user roles,
 * and logs each change through the injected logger. New or inserted items get a name from the name
 * generator that is unique among their siblings. Siblings are either a menu's top-level Items or
 * one parent item's Children. Rename checks uniqueness against the siblings minus the item's own
 * current name, so keeping the same name does not count as a clash. Remove acts on the object's
 * runtime type: it detaches items from their menu or parent, and filters from their action. Any
 * other type is ignored.
 */
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Routines.Managers;

internal class MenuItemManager : IMenuItemManager
{
    private readonly INameGenerator _nameGenerator;
    private readonly ILogger _logger;

    public MenuItemManager(INameGenerator nameGenerator, ILogger logger)
    {
        _nameGenerator = nameGenerator;
        _logger = logger;
    }

    public MenuItem CreateMenuItem(Menu parent)
    {
        // Sibling names are read while the generator runs, before the new item is added, so the
        // generated name avoids every existing top-level item.
        var names = parent.Items.Select(i => i.Name);
        var newItem = new MenuItem(parent) { Name = _nameGenerator.GenerateUniqueName("MenuItem", names) };
        // New items always start with their action in View mode.
        newItem.Action.ActionMode = ActionMode.View;
        parent.Items.Add(newItem);
        _logger.Log($"Added menu item '{newItem.Name}' to menu.");
        return newItem;
    }

    public void InsertMenuItem(MenuItem menuItem, Menu parent, int index)
    {
        var names = parent.Items.Select(i => i.Name);
        // The item's own current name is the base for uniqueness, so an inserted item is renamed
        // if a sibling already uses that name.
        menuItem.Name = _nameGenerator.GenerateUniqueName(menuItem.Name, names);
        // If Insert rejects the index with ArgumentOutOfRangeException, the item is appended to
        // the end instead, so a bad index never fails the call.
        try
        {
            parent.Items.Insert(index, menuItem);
            _logger.Log($"Inserted menu item '{menuItem.Name}' to menu at index {index}.");
        }
        catch (ArgumentOutOfRangeException)
        {
            parent.Items.Add(menuItem);
            _logger.Log($"Added menu item '{menuItem.Name}' to menu.");
        }
    }

    public MenuItem CreateMenuItem(MenuItem parent)
    {
        var names = parent.Children.Select(i => i.Name);
        // The child is built from the parent's Menu, so nested items share the root's menu, but
        // names only need to be unique within this parent's Children.
        var newItem = new MenuItem(parent.Menu) { Name = _nameGenerator.GenerateUniqueName("MenuItem", names) };
        newItem.Action.ActionMode = ActionMode.View;
        parent.Children.Add(newItem);
        _logger.Log($"Added menu item '{newItem.Name}' to menu item '{parent.Name}'.");
        return newItem;
    }

    public void InsertMenuItem(MenuItem menuItem, MenuItem parent, int index)
    {
        var names = parent.Children.Select(i => i.Name);
        menuItem.Name = _nameGenerator.GenerateUniqueName(menuItem.Name, names);
        try
        {
            parent.Children.Insert(index, menuItem);
            _logger.Log($"Added menu item '{menuItem.Name}' to menu item '{parent.Name}' at index {index}.");
        }
        catch (ArgumentOutOfRangeException)
        {
            parent.Children.Add(menuItem);
            _logger.Log($"Added menu item '{menuItem.Name}' to menu item '{parent.Name}'.");
        }
    }

    public MenuFilter CreateFilter(MenuAction parent)
    {
        // Filters always get the fixed name "Filter" with no uniqueness check, so several filters
        // on one action can share it.
        var filter = new MenuFilter(parent.Menu) { Name = "Filter" };
        parent.Filters.Add(filter);
        // If the action's parent is not an Entity, the name in the log message is empty.
        _logger.Log($"Added filter '{filter.Name}' to action of menu item '{(parent.Parent as Entity)?.Name}'.");
        return filter;
    }

    public UserRole CreateUserRole(MenuItem parent)
    {
        // The user role name is fixed to "UserRole" and is not made unique among the item's roles.
        var userRole = new UserRole() { Name = "UserRole" };
        parent.UserRoles.Add(userRole);
        _logger.Log($"Added user role '{userRole.Name}' to menu item '{parent.Name}'.");
        return userRole;
    }

    public void Rename(Menu menu, MenuItem menuItem, string newName)
    {
        // Whitespace-only names are rejected the same way as empty or null names.
        if (string.IsNullOrWhiteSpace(newName))
        {
            // An empty name is not allowed
            return;
        }

        // Both the requested name and its unique form are compared with the current name, so a
        // request that would only yield the current name changes nothing.
        var uniqueName = this.GetUniqueName(menu, menuItem, newName);
        if (menuItem.Name == newName || menuItem.Name == uniqueName)
        {
            // No need to rename, the menu item already has that name
            return;
        }

        // Membership is checked in the item's own Menu.AllItems, not in the menu argument.
        if (!menuItem.Menu.AllItems.Contains(menuItem))
        {
            // The menu doesn't contain the item - nothing to replace
            return;
        }

        var oldName = menuItem.Name;
        menuItem.Name = uniqueName;
        _logger.Log($"Renamed menu item '{oldName}' to '{menuItem.Name}'.");
    }

    private string GetUniqueName(Menu menu, MenuItem item, string desiredName)
    {
        // An item that is neither under a parent item nor in menu.Items is checked against no
        // names, so the desired name goes straight to the generator.
        var existingNames = Enumerable.Empty<string>();
        if (item.Parent is MenuItem parent)
        {
            // Except drops the item's own current name, so the item is never seen as clashing with
            // itself.
            existingNames = parent.Children.Select(x => x.Name).Except(new[] { item.Name });
        }
        else if (menu.Items.Contains(item))
        {
            existingNames = menu.Items.Select(x => x.Name).Except(new[] { item.Name });
        }

        return _nameGenerator.GenerateUniqueName(desiredName, existingNames);
    }

    public void Remove(MenuObject menuObject)
    {
        if (menuObject is MenuItem menuItem)
        {
            // A null Parent marks a top-level item in its Menu.Items; a parent that is not a
            // MenuItem leaves the item in place.
            if (menuItem.Parent == null)
            {
                menuItem.Menu.Items.Remove(menuItem);
                _logger.Log($"Removed menu item '{menuItem.Name}' from its menu.");
            }
            else if (menuItem.Parent is MenuItem parent)
            {
                parent.Children.Remove(menuItem);
                _logger.Log($"Removed menu item '{menuItem.Name}' from menu item '{parent.Name}'.");
            }
        }
        else if (menuObject is MenuFilter menuFilter)
        {
            // Filters whose parent is not a MenuAction are left untouched.
            if (menuFilter.Parent is MenuAction menuAction)
            {
                menuAction.Filters.Remove(menuFilter);
                _logger.Log($"Removed filter '{menuFilter.Name}' from action of menu item '{(menuAction.Parent as Entity)?.Name}'.");
            }
        }
    }

    public void RemoveUserRole(UserRole userRole, MenuItem parent)
    {
        // The log entry is written whether or not the role was in the item's list.
        parent.UserRoles.Remove(userRole);
        _logger.Log($"Removed user role '{userRole.Name}' from menu item '{parent.Name}'.");
    }
}
