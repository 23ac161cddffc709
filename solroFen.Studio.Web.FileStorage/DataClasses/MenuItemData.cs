/*
 * Describes one menu entry: display name, icon, an action, the roles it applies to, and nested
 * child entries that form a tree.
 */
using Newtonsoft.Json;
using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class MenuItemData : EntityData
{
    // data
    public string Name { get; set; } = string.Empty;
    
    public string Icon { get; set; } = string.Empty;
    
    public string IconFont { get; set; } = string.Empty;

    public MenuActionData Action { get; set; } = new();
    
    /// <summary>
    /// Starts empty, and the same list instance is kept across reads.
    /// </summary>
    public List<UserRoleData> UserRoles { get; set; } = new();

    // tree structure
    public List<MenuItemData> Children { get; } = new();
}
