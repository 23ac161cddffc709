/*
 * Stored list: columns, sort field and direction, filter file, title elements, heading, integer
 * mode and buttons. Only the sort direction has a default (empty); the other references start
 * null.
 */
namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class ListData : DataboundViewData
{
    public List<ColumnData> Columns { get; set; }

    public string SortField { get; set; }

    public string SortDirection { get; set; } = string.Empty;
    
    public string FilterFile { get; set; }

    public List<TitleElementData> Title { get; set; }

    public string Heading { get; set; }

    public int Mode { get; set; }

    public List<ButtonData> Buttons { get; set; }
}
