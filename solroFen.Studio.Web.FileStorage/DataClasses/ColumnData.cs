/*
 * Stored list column: a label, attribute and color attribute string arrays (null unless set), and
 * a searchable flag.
 */
using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class ColumnData : WorkflowItemData
{
    public string Label { get; set; } = string.Empty;

    public string[] Attribute { get; set; }

    public string[] ColorAttribute { get; set; }

    public bool IsSearchable { get; set; }
}
