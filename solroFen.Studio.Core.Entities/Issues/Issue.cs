namespace solroFen.Studio.Core.Entities.Issues;

/// <summary>
/// A problem reported to the user in the error list.
/// </summary>
public abstract class Issue
{
    public string Message { get; init; } = string.Empty;
}
