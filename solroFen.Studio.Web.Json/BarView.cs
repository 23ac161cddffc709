/*
 * A data-bound view with a top bar and a view bar, either of which may be null.
 */
namespace solroFen.Studio.Web.Json;

public abstract class BarView : DataboundView
{
    public Bar? Topbar { get; set; }
    public Bar? Viewbar { get; set; }
}
