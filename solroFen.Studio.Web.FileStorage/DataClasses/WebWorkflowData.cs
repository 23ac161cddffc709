/*
 * Older workflow container that holds edges and items. Each use triggers an obsolete warning that
 * names WorkflowData.
 */
using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.DataClasses;

[Obsolete("This class is deprecated since version 2.6. It will be removed in Version 2.12. Use the new class " + nameof(WorkflowData) + " instead.")]
public class WebWorkflowData : EntityData
{
    // data
    public List<WebEdgeData> Transitions { get; set; }

    public List<WebEdgeData> Edges { get; set; } = new();

    public List<WorkflowItemData> Items { get; set; } = new();
}
