namespace solroFen.Studio.Core.Entities.SolutionItems;

/// <summary>
/// The remembered explorer state of one solution item, found by its id.
/// </summary>
public class SolutionItemMetaData
{
    public string Id { get; set; } = string.Empty;

    public bool IsExpanded { get; set; }
}
