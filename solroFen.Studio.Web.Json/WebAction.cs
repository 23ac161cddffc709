/*
 * Extends Action with one optional string, HandleAttribute.
 */
namespace solroFen.Studio.Web.Json;

public class WebAction : Action
{
    public string? HandleAttribute { get; set; }
}
