namespace solroFen.Studio.Core.FileStorage.DataClasses;

/// <summary>
/// The information service connection; Password holds the protected (encrypted, base64) text.
/// </summary>
public class SolutionSettingsData
{
    public string WebServiceUrl { get; set; } = string.Empty;
    public string Username { get; set; } = string.Empty;
    public string Password { get; set; } = string.Empty;
}
