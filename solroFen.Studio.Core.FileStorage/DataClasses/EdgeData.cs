/*
 * Plain record for one edge: start and end points, plus optional strings for the items at each
 * end.
 */
using solroFen.Studio.Core.Contract;

namespace solroFen.Studio.Core.FileStorage.DataClasses;

public class EdgeData : WorkflowItemData
{
    public Point Start { get; set; } = new();
    public Point End { get; set; } = new();

    public string? StartItem { get; set; }
    public string? EndItem { get; set; }
}
