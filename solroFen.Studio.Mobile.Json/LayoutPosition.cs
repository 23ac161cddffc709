/*
 * Grid cell by row and column; both spans default to 1, in the initializers and the DefaultValue
 * attributes alike.
 */
using System.ComponentModel;

namespace solroFen.Studio.Mobile.Json;

public class LayoutPosition
{
    public int Row { get; set; }
    public int Column { get; set; }
    [DefaultValue(1)]
    public int RowSpan { get; set; } = 1;
    [DefaultValue(1)]
    public int ColumnSpan { get; set; } = 1;
}
