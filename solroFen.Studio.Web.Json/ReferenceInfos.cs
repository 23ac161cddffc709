/*
 * Four string members that name reference attributes and classes. Any of them may be null.
 */
namespace solroFen.Studio.Web.Json;

public class ReferenceInfos
{
    public string? ReferenceAttribute { get; set; }
    public string? HTClassName { get; set; }
    public string? HTReferenceAttribute { get; set; }
    public string? ReferenceClassName { get; set; }
}
