/*
 * Groups a list of fields, which starts empty, into one section.
 */
using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class SectionData : WorkflowItemData
{
    // data
    public List<FieldData> Fields { get; set; } = new();
}
