/*
 * Dictionary from string keys to lists of wire sources; it adds no members.
 */
namespace solroFen.Studio.Mobile.Json;

public class Wire : Dictionary<string, List<WireSource>>
{
}
