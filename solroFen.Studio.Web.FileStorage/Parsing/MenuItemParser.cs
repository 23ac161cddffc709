/*
 * Converts a menu's tree of MenuItem entities to and from MenuItemData. Each item carries an icon,
 * one action, user roles and child items. LoadMenuItem and SaveMenuItem recurse depth first
 * through Children, so call depth equals nesting depth and child order is kept. Icon and action
 * work is delegated to IconParser and MenuActionParser, and custom properties are applied last on
 * each item.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.Parsing
{
    internal class MenuItemParser
    {
        private readonly CustomPropertiesParser _customPropertiesParser;
        private readonly IconParser _iconParser;
        private readonly MenuActionParser _actionParser;
        private readonly UserRoleParser _userRoleParser;

        public MenuItemParser()
        {
            _customPropertiesParser = new CustomPropertiesParser();
            _iconParser = new IconParser();
            _actionParser = new MenuActionParser();
            _userRoleParser = new UserRoleParser();
        }

        internal MenuItem LoadMenuItem(MenuItemData menuItemData, Menu menu)
        {
            MenuItem menuItem = new MenuItem(menu)
            {
                Id = menuItemData.Id,
                Name = menuItemData.Name,
                MenuIcon = _iconParser.LoadIcon(menuItemData.Icon, menuItemData.IconFont),
                Action = _actionParser.LoadAction(menuItemData.Action, menu)
            };

            foreach (UserRoleData userRoleData in menuItemData.UserRoles)
            {
                menuItem.UserRoles.Add(_userRoleParser.LoadUserRole(userRoleData));
            }
            
            foreach (MenuItemData childrenData in menuItemData.Children)
            {
                // Every descendant gets the same menu as its owner, not its parent item; the
                // parent link exists only through the Children collection.
                MenuItem childMenuItem = LoadMenuItem(childrenData, menu);
                menuItem.Children.Add(childMenuItem);
            }

            _customPropertiesParser.LoadCustomProperties(menuItem, menuItemData);

            return menuItem;
        }

        internal MenuItemData SaveMenuItem(MenuItem menuItem)
        {
            MenuItemData menuItemData = new MenuItemData
            {
                Id = menuItem.Id,
                Name = menuItem.Name,
                Icon = _iconParser.SaveIcon(menuItem.MenuIcon),
                IconFont = _iconParser.SaveIconFont(menuItem.MenuIcon),
                Action = _actionParser.SaveAction(menuItem.Action)
            };

            foreach (UserRole userRole in menuItem.UserRoles)
            {
                menuItemData.UserRoles.Add(_userRoleParser.SaveUserRole(userRole));
            }
            
            foreach (MenuItem child in menuItem.Children)
            {
                MenuItemData childMenuItemData = SaveMenuItem(child);
                menuItemData.Children.Add(childMenuItemData);
            }

            _customPropertiesParser.SaveCustomProperties(menuItem, menuItemData);

            return menuItemData;
        }
    }
}
