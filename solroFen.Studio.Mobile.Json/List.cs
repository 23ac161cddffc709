/*
 * View listing bound items, with activators, an optional item template and an ordering string.
 */
namespace solroFen.Studio.Mobile.Json;

public class List : View
{
    public string? Binding { get; set; }
    public List<Activator> Activators { get; set; } = new();
    public TemplateDefinition? Template { get; set; }
    public string? OrderBy { get; set; }
}
