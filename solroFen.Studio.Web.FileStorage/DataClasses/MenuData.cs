/*
 * Holds a menu as a tree whose top level is the Main list.
 */
using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class MenuData : EntityData
{
    // data
    public List<MenuItemData> Main { get; } = new();
}
