using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Services;
using System.IO;
using System.Reflection;

namespace solroFen.Studio.Core.Shell.WhatsNew;

/// <summary>
/// Shows the what's-new document (WhatsNew/WhatsNew.md beside the program) once for each version of
/// the program: the version it was last shown for is kept in the settings.
/// </summary>
public class WhatsNewOpener : IWhatsNew
{
    /// <summary>
    /// The id the what's-new document is registered under.
    /// </summary>
    public const string DocumentId = "Pit.Studio.WhatsNew";

    private const string _lastShownVersionSetting = "WhatsNew.LastShownVersion";

    private readonly ISettingsProvider _settingsProvider;
    private readonly IDocumentPresenter _documentPresenter;

    public WhatsNewOpener(ISettingsProvider settingsProvider, IDocumentPresenter documentPresenter)
    {
        _settingsProvider = settingsProvider;
        _documentPresenter = documentPresenter;
    }

    public static string DocumentPath => Path.Combine(AppContext.BaseDirectory, "WhatsNew", "WhatsNew.md");

    /// <summary>
    /// The version of the program, the one the document describes.
    /// </summary>
    public static string CurrentVersion =>
        (Assembly.GetEntryAssembly() ?? typeof(WhatsNewOpener).Assembly).GetName().Version?.ToString() ?? string.Empty;

    public void OpenWhatsNewDocumentIfNewVersionDetected()
    {
        string version = CurrentVersion;
        if (_settingsProvider.LoadSetting<string>(_lastShownVersionSetting) == version)
        {
            return;
        }

        // Without the document there is nothing to show; the version stays unseen.
        if (!File.Exists(DocumentPath))
        {
            return;
        }

        _settingsProvider.SaveSetting(_lastShownVersionSetting, version);
        _documentPresenter.ShowDocument(DocumentId);
    }
}
