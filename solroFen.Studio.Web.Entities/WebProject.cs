using System.Collections.ObjectModel;
using System.Collections.Specialized;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Web.Entities;

/// <summary>
/// A web project (.psproj) of a solution: its workflows, cockpits, menus and landing pages, the
/// main menu and the settings of the web client.
/// </summary>
public class WebProject : Project
{
    private string _targetVersion = "2024_v2.0.2";
    private FileAsset _mainMenuFile;
    private WebSettings _settings = new();

    public WebProject(string id, string title, Solution solution) : base(id, title, solution)
    {
        LandingPages.CollectionChanged += LandingPages_CollectionChanged;
    }

    public override string Icon => "WebProjectIcon";

    /// <summary>
    /// The web client version the export is made for; "Legacy" selects the older file layout.
    /// </summary>
    public string TargetVersion
    {
        get => _targetVersion;
        set => SetPersistentProperty(ref _targetVersion, value);
    }

    /// <summary>
    /// The .smn file exported as the main menu.
    /// </summary>
    public FileAsset MainMenuFile
    {
        get => _mainMenuFile;
        set => SetPersistentProperty(ref _mainMenuFile, value);
    }

    public WebSettings Settings
    {
        get => _settings;
        set => SetPersistentProperty(ref _settings, value);
    }

    public ObservableCollection<LandingPage> LandingPages { get; } = [];

    /// <summary>
    /// Added landing pages report to this project's observer, so renaming one marks the project
    /// changed; adding or removing one does too.
    /// </summary>
    private void LandingPages_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        foreach (var page in e.OldItems?.OfType<LandingPage>() ?? [])
        {
            if (page.ChangeObserver == ChangeObserver)
                page.ChangeObserver = null;
        }

        foreach (var page in e.NewItems?.OfType<LandingPage>() ?? [])
        {
            page.ChangeObserver = ChangeObserver;
        }

        ChangeObserver?.ChangesOccurred(this);
    }

    protected override void OnChangeObserverSet()
    {
        base.OnChangeObserverSet();
        LandingPages.ToList().ForEach(p => p.ChangeObserver = ChangeObserver);
    }
}
