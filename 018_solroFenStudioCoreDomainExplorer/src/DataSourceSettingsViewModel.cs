using System.Windows;
using System.Windows.Input;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.DomainExplorer.Properties;
using solroFen.Studio.Core.Entities;

namespace solroFen.Studio.Core.DomainExplorer;

/// <summary>
/// The data source options page: the web service address and the logon of the active solution.
/// Saving hands all three values to the changer, which stores them and connects again.
/// </summary>
public class DataSourceSettingsViewModel : ObservableObject, IOptionsManager
{
  private readonly Workspace _workspace;
  private readonly IWebserviceChanger _webserviceChanger;
  private string _url = string.Empty;
  private string _username = string.Empty;
  private string _password = string.Empty;

  public DataSourceSettingsViewModel(Workspace workspace, IWebserviceChanger webserviceChanger)
  {
    _workspace = workspace;
    _webserviceChanger = webserviceChanger;
    CopyToClipboardCommand = new Command(CopyToClipboard);

    // With no active solution the fields stay empty and the form is disabled through
    // HasActiveSolution.
    if (_workspace.ActiveSolution == null)
    {
      return;
    }

    _url = _workspace.ActiveSolution.Settings.WebServiceUrl;
    _username = _workspace.ActiveSolution.Settings.Username;
    _password = _workspace.ActiveSolution.Settings.Password;
  }

  public string Url
  {
    get => _url;
    set
    {
      if (SetProperty(ref _url, value))
      {
        RaisePropertyChanged(nameof(CanCopy));
      }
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

  /// <summary>
  /// A URL made only of whitespace counts as empty and disables copying.
  /// </summary>
  public bool CanCopy => !string.IsNullOrWhiteSpace(Url);

  public ICommand CopyToClipboardCommand { get; }

  public void Save()
  {
    SaveAsync().FireAndForget();
  }

  /// <summary>
  /// Nothing is written to the solution here; the changer does that and reloads the classes.
  /// </summary>
  public Task SaveAsync() => _webserviceChanger.ChangeWebserviceAsync(Url, Username, Password);

  private void CopyToClipboard()
  {
    // One line each for address, user name and password.
    Clipboard.SetText($"{Translations.DataSource}: {Url}\n{Translations.Username}: {Username}\n{Translations.Password}: {Password}");
  }
}
