/*
 * Holds a workflow's edges and items in lists that start empty rather than null.
 */
using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class WorkflowData : EntityData
{
    public List<EdgeData> Edges { get; set; } = [];
    /// <summary>
    /// Unlike Edges, this obsolete list has no default and may stay null.
    /// </summary>
    [Obsolete("This property is deprecated since version 2.5. It will be removed in Version 2.11. Use the new property Edges instead.")]
    public List<EdgeData>? Transitions { get; set; }
    public List<WorkflowItemData> Items { get; set; } = [];
}
