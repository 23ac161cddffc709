/*
 * Text table of one language, keyed by string, starting empty.
 */
namespace solroFen.Studio.Mobile.Json;

public class ResourceLanguage
{
    public Dictionary<string, string> Texts { get; set; } = new Dictionary<string, string>();
}
