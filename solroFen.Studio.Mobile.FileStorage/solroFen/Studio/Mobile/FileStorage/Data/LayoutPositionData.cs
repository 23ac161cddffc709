using solroFen.Studio.Core.FileStorage.DataClasses;
using System.ComponentModel;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// Where a cell sits in the layout of the same type; a new record spans one row and one column.
/// </summary>
public class LayoutPositionData : EntityData
{
    public int LayoutType { get; set; }
    public int Row { get; set; }
    public int Column { get; set; }
    [DefaultValue(1)]
    public int RowSpan { get; set; } = 1;
    [DefaultValue(1)]
    public int ColumnSpan { get; set; } = 1;
}
