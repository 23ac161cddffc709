/*
 * Names a source and one of its outputs.
 */
namespace solroFen.Studio.Mobile.Json;

public class WireSource
{
    public string? Source { get; set; }
    public string? Out { get; set; }
}
