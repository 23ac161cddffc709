using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Services;

namespace solroFen.Studio.Core.Shell.ExportSettings;

/// <summary>
/// Backs the export page of the options: whether an export goes on when the validation finds
/// errors. The value reaches the settings only on Save.
/// </summary>
public class ExportSettingsProviderViewModel : ObservableObject, IOptionsManager
{
    private const string _continueOnErrorSetting = "Export.ContinueOnError";

    private readonly ISettingsProvider _settingsProvider;
    private bool _continueOnError;

    public ExportSettingsProviderViewModel(ISettingsProvider settingsProvider)
    {
        _settingsProvider = settingsProvider;
        _continueOnError = settingsProvider.LoadSetting<bool>(_continueOnErrorSetting);
    }

    public bool ContinueOnError
    {
        get => _continueOnError;
        set => SetProperty(ref _continueOnError, value);
    }

    public void Save()
    {
        _settingsProvider.SaveSetting(_continueOnErrorSetting, ContinueOnError);
    }
}
