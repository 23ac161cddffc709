/*
 * Stored context menu holding its buttons; the list is null unless assigned.
 */
using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class ContextMenuData : WorkflowItemData
{
    public List<ButtonData> Buttons { get; set; }
}
