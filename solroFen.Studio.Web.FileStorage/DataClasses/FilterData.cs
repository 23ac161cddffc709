/*
 * Stored filter entity that pairs a file with a name, both empty by default.
 */
using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class FilterData : EntityData
{
    public string File { get; set; } = string.Empty;
    
    public string Name { get; set; } = string.Empty;
}
