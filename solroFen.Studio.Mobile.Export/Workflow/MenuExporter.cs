/*
 * Builds the menu of a mobile view as a map from category key to JSON menu category. Scanning,
 * entry points and object creation each add a "scan", "list" or "create" entry when enabled. For
 * each of these, the next workflow item after the capability is located, and each tile of that
 * menu becomes an activator. The activator's logic id comes from the edge exporter and its UI id
 * from the visual exporter, which also registers the tile's visual. List views with search enabled
 * get a fixed "search" entry.
 */
using Json = solroFen.Studio.Mobile.Json;
using Entities = solroFen.Studio.Mobile.Entities;
namespace solroFen.Studio.Mobile.Export.Workflow;

internal class MenuExporter(ExportLocator locator, EdgeExporter edgeExporter, VisualExporter visualExporter, CustomPropertyExporter customPropertyExporter)
{
    public Dictionary<string, Json.MenuCategory>? ExportMenu(Entities.MobileView mobileView)
    {
        var menu = new Dictionary<string, Json.MenuCategory>();
        
        if (mobileView.Scanning.IsEnabled)
        {
            var menuCategory = new Json.MenuCategory();

            menuCategory.Items = ExportItems(mobileView.Scanning);
            
            menu["scan"] = menuCategory;
        }
        
        if (mobileView.EntryPoints.IsEnabled)
        {
            var menuCategory = new Json.MenuCategory();

            menuCategory.Items = ExportItems(mobileView.EntryPoints);
            
            menu["list"] = menuCategory;
        }

        if (mobileView.ObjectCreation.IsEnabled)
        {
            var menuCategory = new Json.MenuCategory();

            menuCategory.Items = ExportItems(mobileView.ObjectCreation);
            
            menu["create"] = menuCategory;
        }

        // Search gets no located menu; it always holds one activator with fixed logic and UI ids.
        if (mobileView is Entities.List { Search.IsEnabled: true })
        {
            menu["search"] = new Json.MenuCategory
            {
                Items = new[]
                {
                    new Json.Activator
                    {
                        LogicID = "ADefaultSearch",
                        UIID = "ui_ADefaultSearch"
                    }
                }
            };
        }
        
        // Returns null rather than an empty map when no category is enabled.
        return menu.Count == 0 ? null : menu;
    }
    
    /// <summary>
    /// Used for all three capabilities despite the parameter name. It returns an empty array when
    /// the capability is null or the next item is not a Menu, so an enabled category can still end
    /// up with no items.
    /// </summary>
    private Json.Activator[] ExportItems(Entities.Capability? createButton)
    {
        if (createButton == null)
        {
            return [];
        }
        
        if (locator.LocateNextWorkflowItem(createButton).Item is not Entities.Menu menu)
        {
            return [];
        }
        
        var items = new List<Json.Activator>();
        
        foreach (var menuTile in menu.Tiles)
        {
            // ExportVisual stores the tile's visual in the JSON workflow as a side effect, so
            // building an activator also fills Visuals.
            var item = new Json.Activator
            {
                LogicID = edgeExporter.ExportEdge(menuTile),
                UIID = visualExporter.ExportVisual(menuTile)
            };
            
            customPropertyExporter.ExportCustomProperties(menuTile, item);

            items.Add(item);
        }
        
        return items.ToArray();
    }
}
