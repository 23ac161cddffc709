/*
 * Dictionary from string keys to string lists; it adds no members.
 */
namespace solroFen.Studio.Mobile.Json;

public class EdgeEnd : Dictionary<string, List<string>>
{
}
