using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Entities.Issues;

/// <summary>
/// A problem found while exporting a project.
/// </summary>
public class ExportIssue : Issue
{
    public string Id { get; init; } = string.Empty;

    public Project? Project { get; init; }

    public Severity Severity { get; init; }
}
