using solroFen.Studio.Core.Contract;

namespace solroFen.Studio.Core.Entities.SolutionItems;

/// <summary>
/// The connection of a solution to its information service; changes are reported to the change
/// observer (the solution).
/// </summary>
public class SolutionSettings : PersistentObject
{
    private string _webServiceUrl = string.Empty;
    private string _username = string.Empty;
    private string _password = string.Empty;

    public string WebServiceUrl
    {
        get => _webServiceUrl;
        set => SetPersistentProperty(ref _webServiceUrl, value);
    }

    public string Username
    {
        get => _username;
        set => SetPersistentProperty(ref _username, value);
    }

    public string Password
    {
        get => _password;
        set => SetPersistentProperty(ref _password, value);
    }
}
