/*
 * Stores one edge: optional start and end item references, their points (never null by default),
 * and an integer display mode.
 */
using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class EdgeData : WorkflowItemData
{
    public string? StartItem { get; set; }
    public Core.Contract.Point Start { get; set; } = new();
    public string? EndItem { get; set; }
    public Core.Contract.Point End { get; set; } = new();
    public int DisplayMode { get; set; }
}
