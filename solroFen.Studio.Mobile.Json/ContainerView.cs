/*
 * View holding named children, optionally placed on a grid layout.
 */
namespace solroFen.Studio.Mobile.Json;

public class ContainerView : View
{
    public Layout? Layout { get; set; }
    public List<ContainerChild> Children { get; set; } = new();
}
