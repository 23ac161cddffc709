/*
 * A data-bound view whose children are tabs, starting as an empty list.
 */
namespace solroFen.Studio.Web.Json;

public class TabBar : DataboundView
{
    public List<Tab> Children { get; set; } = new();
}
