namespace solroFen.Studio.Core.Entities.SolutionItems;

/// <summary>
/// The connection of a solution to its information service.
/// </summary>
public class SolutionSettings
{
    public string WebServiceUrl { get; set; } = string.Empty;

    public string Username { get; set; } = string.Empty;

    public string Password { get; set; } = string.Empty;
}
