/*
 * Adds no members beyond the inherited workflow item data.
 */
using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class SchedulerViewData : WorkflowItemData
{
}
