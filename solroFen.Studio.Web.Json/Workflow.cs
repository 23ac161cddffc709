using System.Runtime.Serialization;

namespace solroFen.Studio.Web.Json;

public class Workflow : ExtensibleEntity
{
    public string? Name { get; set; }
    /// <summary>
    /// Keyed by view name.
    /// </summary>
    public Dictionary<string, View> Views { get; set; } = new();

    /// <summary>
    /// View names are not written, so each view gets its key back once read.
    /// </summary>
    [OnDeserialized]
    internal void OnDeserialized(StreamingContext context)
    {
        foreach (var view in Views)
            view.Value.Name = view.Key;
    }
}
