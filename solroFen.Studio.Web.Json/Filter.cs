/*
 * A named filter stored in File, with an optional default sorting field and direction.
 */
namespace solroFen.Studio.Web.Json;

public class Filter : ExtensibleEntity
{
    public string? Name { get; set; }
    public string? File { get; set; }
    public string? DefaultFilterSortingField { get; set; }
    /// <summary>
    /// "eAscending" or "eDescending".
    /// </summary>
    public string? DefaultFilterSortingDirection { get; set; }
}
