/*
 * The view read for type "detail": an ordered list of sections.
 */
namespace solroFen.Studio.Web.Json;

public class Form : BarView
{
    public List<Section> Sections { get; set; } = new();
}
