using Newtonsoft.Json;

namespace solroFen.Studio.Web.Json;

/// <summary>
/// Read back as the subclass its "type" names, through ViewConverter. Not abstract: a view of a
/// type no subclass stands for is read as a plain View, which the importer skips.
/// </summary>
[JsonConverter(typeof(ViewConverter))]
public class View : ExtensibleEntity
{
    /// <summary>
    /// The view's key in Workflow.Views, not written to JSON; Workflow sets it from the key when
    /// read.
    /// </summary>
    [JsonIgnore]
    public string Name { get; set; } = string.Empty;
    public string? Type { get; set; }
}
