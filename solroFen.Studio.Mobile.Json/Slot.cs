/*
 * Named slot with an optional source description.
 */
namespace solroFen.Studio.Mobile.Json;

public class Slot
{
    public required string Name { get; set; }
    public SlotSource? Source { get; set; }
}
