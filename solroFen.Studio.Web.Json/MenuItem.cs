/*
 * A menu entry with an optional action, the user roles it lists, and nested child entries.
 */
namespace solroFen.Studio.Web.Json;

public class MenuItem : ExtensibleEntity
{
    public string? Name { get; set; }
    public string? Icon { get; set; }
    public WebAction? Action { get; set; }
    public List<string> UserRoles { get; set; } = new();
    public List<MenuItem> Children { get; set; } = new();
}
