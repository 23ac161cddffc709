/*
 * Obsolete stored list, still read by WorkflowItemParser next to ListData, which has the same
 * members plus a filter file and a mode. Only the sort direction defaults to empty; the rest start
 * null.
 */
namespace solroFen.Studio.Web.FileStorage.DataClasses;

[Obsolete("This class is deprecated since version 2.5. It will be removed in Version 2.11. Use the new class ListData instead.")]
public class ListViewData : DataboundViewData
{
    public List<ColumnData> Columns { get; set; }

    public string SortField { get; set; }

    public string SortDirection { get; set; } = string.Empty;

    public List<TitleElementData> Title { get; set; }

    public string Heading { get; set; }

    public List<ButtonData> Buttons { get; set; }
}
