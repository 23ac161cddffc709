/*
 * Holds a bar's title elements and its activator buttons, both starting empty.
 */
namespace solroFen.Studio.Web.Json;

public class Bar
{
    public List<TitleElement> Title { get; set; } = new();
    public List<Activator> Activators { get; set; } = new();
}
