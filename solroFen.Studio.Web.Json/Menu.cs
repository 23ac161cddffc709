/*
 * The main menu, held as a top-level list of items.
 */
namespace solroFen.Studio.Web.Json;

public class Menu : ExtensibleEntity
{
    public List<MenuItem> Main { get; set; } = new();
}
