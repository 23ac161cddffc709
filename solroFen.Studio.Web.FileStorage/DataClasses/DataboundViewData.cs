/*
 * Abstract base for stored views tied to a binding string, which is null unless set.
 */
using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.DataClasses;

public abstract class DataboundViewData : WorkflowItemData
{
    public string Binding { get; set; }
}
