/*
 * Stored action workflow item: an integer action mode plus address, class formula and command
 * strings, all empty by default.
 */
using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class ActionData : WorkflowItemData
{
    public int ActionMode { get; set; }
    
    public string Address { get; set; } = string.Empty;
    
    public string ClassFormula { get; set; } = string.Empty;

    public string Command { get; set; } = string.Empty;
}
