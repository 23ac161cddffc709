/*
 * One case pairing a condition string with an activator name.
 */
namespace solroFen.Studio.Mobile.Json;

public class Case : ExtensibleEntity
{
   public string? Activator { get; set; }
   public string? Condition { get; set; }
}
