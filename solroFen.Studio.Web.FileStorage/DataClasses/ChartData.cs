/*
 * Abstract stored chart base: a printable flag and a get-only button list.
 */
namespace solroFen.Studio.Web.FileStorage.DataClasses;

public abstract class ChartData : WidgetData
{
    public bool IsPrintable { get; set; }

    public List<ChartButtonData> Buttons { get; } = new();
}
