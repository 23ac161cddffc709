/*
 * The "wizard" view: ordered pages and an optional submit target view.
 */
namespace solroFen.Studio.Web.Json;

public class Wizard : DataboundView
{
    public string? TargetSubmitView { get; set; }
    public List<Page> Children { get; set; } = new();
}
