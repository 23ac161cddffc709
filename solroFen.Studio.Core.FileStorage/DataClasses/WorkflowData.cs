/*
 * Workflow record: an edge list and an item list, both starting empty; the Transitions list is
 * marked obsolete, points readers to Edges, and may be null.
 */
namespace solroFen.Studio.Core.FileStorage.DataClasses;

public class WorkflowData : EntityData
{
    [Obsolete(
        $"This property is deprecated since version 2.5. It will be removed in Version 2.11. Use the new property {nameof(Edges)} instead.")]
    public List<EdgeData>? Transitions { get; set; }

    
    public List<EdgeData> Edges { get; set; } = new();
    public List<WorkflowItemData> Items { get; set; } = new();
}
