using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Issues;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.Issues;

namespace solroFen.Studio.Tests.Core;

/// <summary>
/// Test stand-in: the registries whose implementations live in projects these tests do not load
/// (menus, windows, documents, ... ). ComponentManager resolves all ten registries, so these take
/// the place of the missing ones and ignore what they get.
/// </summary>
internal class IgnoringRegistries : IProjectRegistry, IMenuRegistry, IThemeRegistry, IWindowRegistry, IDocumentRegistry,
    IOptionsRegistry, IPropertyTemplateRegistry, IAnalyzerRegistry
{
    public static void RegisterAll(IServiceRegistry registry)
    {
        var registries = new IgnoringRegistries();
        registry.RegisterService<IProjectRegistry>(registries);
        registry.RegisterService<IMenuRegistry>(registries);
        registry.RegisterService<IThemeRegistry>(registries);
        registry.RegisterService<IWindowRegistry>(registries);
        registry.RegisterService<IDocumentRegistry>(registries);
        registry.RegisterService<IOptionsRegistry>(registries);
        registry.RegisterService<IPropertyTemplateRegistry>(registries);
        registry.RegisterService<IAnalyzerRegistry>(registries);
    }

    public void RegisterProject<TProjectManager, TProjectPresenter>(string id)
        where TProjectManager : class, IProjectManager
        where TProjectPresenter : class, solroFen.Studio.Core.Contract.Presentation.IProjectPresenter { }
    public void UnregisterProject(string id) { }
    public void RegisterParentMenu(string id, string title, int priority = 0, Predicate<StudioContext>? when = null) { }
    public void RegisterParentMenu(string id, string title, string parentId, string? group = null, int priority = 0, Predicate<StudioContext>? when = null) { }
    public void RegisterMenu(string id, string title, string commandId, string? parentId = null, string? icon = null, string? group = null, int priority = 0, Predicate<StudioContext>? when = null) { }
    public void UnregisterMenu(string id) { }
    public void RegisterTheme(string id, Theme theme) { }
    public void UnregisterTheme(string id) { }
    public void RegisterWindow<T>(string id) where T : class { }
    public void UnregisterWindow(string id) { }
    public void RegisterDocument<T>(string id) where T : class { }
    public void UnregisterDocument(string id) { }
    public void RegisterEditor<TEditor, TEditorManager>(string id, params string[] supportedFileExtensions)
        where TEditor : solroFen.Studio.Core.Entities.Editor
        where TEditorManager : solroFen.Studio.Core.Contract.Documents.IEditorManager { }
    public void UnregisterEditor(string id) { }
    public void RegisterOptionsForm<T>(string id, string title, int priority) where T : class { }
    public void UnregisterOptionsForm(string id) { }
    public void RegisterPropertyTemplate<T>(string id, object dataTemplate) { }
    public void UnregisterPropertyTemplate(string id) { }
    public void RegisterAnalyzer(IAnalyzer analyzer) { }
    public void UnregisterAnalyzer(string id) { }
}

/// <summary>
/// Test stand-in for the WPF platform: runs the action at once on the calling thread.
/// </summary>
internal class InlinePlatform : IPlatform
{
    public void OnMainThread(Action action) => action();
}

/// <summary>
/// Test stand-in logger that keeps what it was told.
/// </summary>
internal class ListLogger : ILogger
{
    public List<string> Entries { get; } = [];

    public void Log(string message) => Entries.Add(message);

    public void LogException(Exception exception, string message) => Entries.Add(message + ": " + exception.Message);
}

/// <summary>
/// Test stand-in logger registered after <see cref="ListLogger"/>.
/// </summary>
internal class OtherLogger : ListLogger
{
}

/// <summary>
/// Keeps HOME on a temporary folder while a test runs, so the settings file goes there. On Linux
/// the documents folder is HOME/Documents, and GetFolderPath gives it only when it exists.
/// </summary>
internal sealed class TemporaryHome : IDisposable
{
    private readonly string? _previousHome = Environment.GetEnvironmentVariable("HOME");

    public TemporaryHome()
    {
        Directory.CreateDirectory(System.IO.Path.Combine(Path, "Documents"));
        Environment.SetEnvironmentVariable("HOME", Path);
    }

    public string Path { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "studio-home-" + Guid.NewGuid().ToString("N"));

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("HOME", _previousHome);
        Directory.Delete(Path, true);
    }
}

/// <summary>
/// Tests that change HOME run alone.
/// </summary>
[CollectionDefinition(nameof(TemporaryHome), DisableParallelization = true)]
public class TemporaryHomeCollection
{
}
