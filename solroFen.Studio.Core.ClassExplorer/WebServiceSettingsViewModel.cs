/*
 * Holds the web service address and credentials of the active solution for editing in a settings
 * dialog. Values load once from the solution settings at construction, and Save passes the edited
 * values to the web service changer. A copy command puts the address and credentials on the
 * clipboard, enabled while an address is present.
 */
using System.Windows.Input;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.ClassExplorer.Resources;
using System.Windows;

namespace solroFen.Studio.Core.ClassExplorer;

public class WebServiceSettingsViewModel : ObservableObject, IOptionsManager
{
    private readonly Workspace _workspace;
    private readonly IWebserviceChanger _webserviceChanger;
    private string _url = string.Empty;
    private string _username = string.Empty;
    private string _password = string.Empty;

    public WebServiceSettingsViewModel(Workspace workspace, IWebserviceChanger changer)
    {
        _workspace = workspace;
        _webserviceChanger = changer;
        CopyToClipboardCommand = new Command(CopyToClipboard);

        // With no active solution, all three fields keep their empty defaults.
        if (_workspace.ActiveSolution == null) return;

        _url = _workspace.ActiveSolution.Settings.WebServiceUrl;
        _username = _workspace.ActiveSolution.Settings.Username;
        _password = _workspace.ActiveSolution.Settings.Password;
    }

    public string Url
    {
        get => _url;
        set
        {
            // CanCopy depends on the address, so it is re-announced only when the address actually
            // changes.
            if (SetProperty(ref _url, value)) RaisePropertyChanged(nameof(CanCopy));
        }
    }

    public string Username
    {
        get => _username;
        set => SetProperty(ref _username, value);
    }

    public string Password
    {
        get => _password;
        set => SetProperty(ref _password, value);
    }

    public bool HasActiveSolution => _workspace.ActiveSolution != null;

    public async void Save()
    {
        // The edited values go to the changer; the solution settings object is not written
        // directly here.
        await _webserviceChanger.ChangeWebserviceAsync(Url, Username, Password);
    }

    private void CopyToClipboard()
    {
        var text = $"{Translations.WebService}: {Url}";
        var username = $"{Translations.Username}: {Username}";
        var password = $"{Translations.Password}: {Password}";
        // Produces three lines, such as "Web service: X", "Username: Y" and "Password: Z",
        // labelled by translated resource strings.
        Clipboard.SetText(text + "\n" + username + "\n" + password);
    }

    public bool CanCopy => !string.IsNullOrWhiteSpace(Url);

    public ICommand CopyToClipboardCommand { get; }
}
