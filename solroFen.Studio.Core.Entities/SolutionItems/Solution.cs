using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Localization;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace solroFen.Studio.Core.Entities.SolutionItems;

/// <summary>
/// The solution: its projects, domain classes, languages and settings. Its id is the absolute
/// path of the solution file. It observes its projects, classes, languages and settings and
/// becomes modified when one of them changes, unless it is being loaded.
/// </summary>
public class Solution : SolutionItem, IChangeObserver
{
    private bool _isModified;
    private bool _isLoading;

    public Solution(string id, string name, Workspace workspace)
    {
        Id = id;
        Name = name;
        Workspace = workspace;
        Projects.CollectionChanged += Children_CollectionChanged;
        Classes.CollectionChanged += Children_CollectionChanged;
        Languages.CollectionChanged += Children_CollectionChanged;
        Settings.ChangeObserver = this;
    }

    public override string Icon => "SolutionIcon";

    public Workspace Workspace { get; }

    public ObservableCollection<Project> Projects { get; } = new();

    public ObservableCollection<DomainClass> Classes { get; } = new();

    public ObservableCollection<Language> Languages { get; } = new();

    public SolutionSettings Settings { get; } = new();

    /// <summary>
    /// True when the solution has changes that are not saved yet.
    /// </summary>
    public bool IsModified
    {
        get => _isModified;
        set => SetProperty(ref _isModified, value);
    }

    /// <summary>
    /// True while the solution is filled from its file; changes then do not mark it modified.
    /// </summary>
    public bool IsLoading
    {
        get => _isLoading;
        set => SetProperty(ref _isLoading, value);
    }

    /// <summary>
    /// All items of all projects.
    /// </summary>
    public IEnumerable<ProjectItem> AllItems => Projects.SelectMany(project => project.AllItems);

    public void Add(Project project)
    {
        Projects.Add(project);
    }

    public void Remove(Project project)
    {
        Projects.Remove(project);
    }

    public void ChangesOccurred(object? sender)
    {
        if (!IsLoading)
            IsModified = true;
    }

    private void Children_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        foreach (var item in e.OldItems?.OfType<PersistentObject>() ?? [])
        {
            if (item.ChangeObserver == this) item.ChangeObserver = null;
        }

        foreach (var item in e.NewItems?.OfType<PersistentObject>() ?? [])
            item.ChangeObserver = this;

        ChangesOccurred(this);
    }
}
