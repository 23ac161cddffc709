/*
 * Child of a container, naming its view and an optional grid cell.
 */
namespace solroFen.Studio.Mobile.Json;

public class ContainerChild : ExtensibleEntity
{
    public string? Name { get; set; }
    public string? View { get; set; }
    public LayoutPosition? GridIndex { get; set; }
}
