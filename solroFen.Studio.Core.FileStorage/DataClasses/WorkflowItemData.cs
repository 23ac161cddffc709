/*
 * Base record for workflow items: a name, a position and a size, each starting with a non-null
 * default.
 */
using solroFen.Studio.Core.Contract;

namespace solroFen.Studio.Core.FileStorage.DataClasses;

public class WorkflowItemData : EntityData
{
    public string Name { get; set; } = string.Empty;
    public Point Position { get; set; } = new();
    public Size Size { get; set; } = new();
}
