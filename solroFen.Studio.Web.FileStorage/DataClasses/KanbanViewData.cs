/*
 * Stored Kanban view; it adds nothing to the base workflow item data.
 */
using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class KanbanViewData : WorkflowItemData
{
    
}
