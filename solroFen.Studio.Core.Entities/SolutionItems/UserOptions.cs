namespace solroFen.Studio.Core.Entities.SolutionItems;

/// <summary>
/// Per-user options of a solution (stored beside it in .studio/options.json).
/// </summary>
public class UserOptions
{
    /// <summary>
    /// The remembered state of solution explorer items.
    /// </summary>
    public List<SolutionItemMetaData> SolutionItems { get; set; } = new();
}
