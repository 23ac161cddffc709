/*
 * Builds menu trees: items are created under a menu or under another item, filters under a menu
 * action, and user roles under an item. Items are renamed within their menu, and any menu object
 * is removed through one method.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Contract.Managers;

public interface IMenuItemManager
{
    MenuItem CreateMenuItem(Menu parent);

    MenuItem CreateMenuItem(MenuItem parent);

    MenuFilter CreateFilter(MenuAction parent);
    
    UserRole CreateUserRole(MenuItem parent);

    void Rename(Menu menu, MenuItem menuItem,string newName);

    void Remove(MenuObject menuObject);

    void RemoveUserRole(UserRole userRole, MenuItem parent);
}
