/*
 * Converts a menu tree to its JSON form. Each top-level item is exported recursively with its
 * icon, its action, the names of its user roles, its children and its custom properties. Child
 * items whose web action has no endpoint are left out entirely. Top-level items are always
 * exported, even when the action exporter returns a null action for them.
 */
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Export.WorkflowItems;

namespace solroFen.Studio.Web.Export;

internal class MenuExporter
{
    private readonly IconExporter _iconExporter;
    private readonly MenuActionExporter _actionExporter;
    private readonly CustomPropertyExporter _customPropertyExporter;

    public MenuExporter(IconExporter iconExporter, EndpointExporter endpointExporter, IModeConverter modeConverter,
        CustomPropertyExporter customPropertyExporter)
    {
        _iconExporter = iconExporter;
        // The action exporter is built here so that it shares the caller's endpoint exporter, mode
        // converter and custom property exporter.
        _actionExporter = new MenuActionExporter(endpointExporter, modeConverter, customPropertyExporter);
        _customPropertyExporter = customPropertyExporter;
    }

    public Json.Menu ExportMenu(Entities.Menu menu)
    {
        var jsonMenu = new Json.Menu();
        foreach (MenuItem menuItem in menu.Items)
        {
            Json.MenuItem jsonMenuItem = ExportMenuItem(menuItem);
            jsonMenu.Main.Add(jsonMenuItem);
        }

        jsonMenu.CustomProperties = _customPropertyExporter.ExportCustomProperties(menu, jsonMenu);
        return jsonMenu;
    }

    private Json.MenuItem ExportMenuItem(MenuItem menuItem)
    {
        var jsonMenuItem = new Json.MenuItem
        {
            Name = menuItem.Name,
            Icon = _iconExporter.ExportIcon(menuItem.MenuIcon),
            Action = _actionExporter.ExportMenuAction(menuItem.Action, menuItem)
        };

        foreach (var userRole in menuItem.UserRoles)
        {
            jsonMenuItem.UserRoles.Add(userRole.Name);
        }

        foreach (Entities.MenuItem child in menuItem.Children)
        {
            // This check skips such children even when they have custom properties, whereas
            // MenuActionExporter would give them a type-less action.
            if (child.Action.Type == ActionType.Web && child.Action.Endpoint == null)
            {
                continue;
            }

            // Recursion follows the tree's depth, so grandchildren are exported in the same way.
            Json.MenuItem jsonChild = ExportMenuItem(child);
            jsonMenuItem.Children.Add(jsonChild);
        }

        jsonMenuItem.CustomProperties = _customPropertyExporter.ExportCustomProperties(menuItem, jsonMenuItem);
        return jsonMenuItem;
    }
}
