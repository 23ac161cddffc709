/*
 * Keeps one recursive file-system watcher per project of the workspace's active solution and turns
 * file create, rename and delete events into AssetManager calls. When the active solution changes,
 * or its project collection is reset, Build drops every watcher and the collection subscription
 * and then attaches to the new solution. Add and remove notifications on the project collection
 * attach or detach single watchers. Watcher events arrive off the main thread, so each one is
 * posted through the platform to the main thread. There it is mapped back to its project by
 * looking the watcher up in the shared dictionary.
 */
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using Project = solroFen.Studio.Core.Entities.SolutionItems.Project;

namespace solroFen.Studio.Core.FileStorage.Observer;

public class SolutionObserver
{
    private readonly Workspace _workspace;
    private readonly IPlatform _platform;
    private readonly AssetManager _assetManager;
    /// <summary>
    /// Each watcher is the key to its project in reverse: GetProject searches the values to find
    /// which project raised an event.
    /// </summary>
    private readonly Dictionary<Project, FileSystemWatcher> _watchers = new();
    /// <summary>
    /// Solution whose Projects collection currently holds our handler, kept so the handler can be
    /// removed after the workspace has already switched to another solution.
    /// </summary>
    private Solution? _activeSolution;

    public SolutionObserver(Workspace workspace, IPlatform platform, AssetManager assetManager)
    {
        _platform = platform;
        _assetManager = assetManager;
        _workspace = workspace;
        _workspace.PropertyChanged += Workspace_PropertyChanged;
    }

    private void Workspace_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(Workspace.ActiveSolution))
            Build();
    }

    private void Build()
    {
        // Detaching comes first, so switching solutions, or switching to no solution, leaves no
        // handlers or watchers from the previous one.
        DetachFromCurrentSolution();

        if (_workspace.ActiveSolution != null) AttachToCurrentSolution(_workspace.ActiveSolution);
    }

    private void DetachFromCurrentSolution()
    {
        if (_activeSolution != null)
        {
            _activeSolution.Projects.CollectionChanged -= Projects_CollectionChanged;
            _activeSolution = null;
        }

        foreach (var project in _watchers.Keys) DetachWatcherFromProject(project);

        _watchers.Clear();
    }


    private void DetachWatcherFromProject(Project project)
    {
        // Projects that never got a watcher, such as faulty ones or ones without a resolvable
        // directory, are skipped here.
        if (!_watchers.ContainsKey(project))
            return;

        var watcher = _watchers[project];
        var path = watcher.Path;
        watcher.Created -= Watcher_Created;
        watcher.Renamed -= Watcher_Renamed;
        watcher.Deleted -= Watcher_Deleted;
        // Dispose stops the watcher from raising further events and releases its system resources.
        watcher.Dispose();
        _watchers.Remove(project);
    }

    private void AttachToCurrentSolution(Solution solution)
    {
        _activeSolution = solution;
        solution.Projects.CollectionChanged += Projects_CollectionChanged;
        foreach (var project in solution.Projects) AttachWatcherToProject(project);
    }

    private void Projects_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        // A Reset notification carries no list of removed items, so the whole state is rebuilt
        // from the workspace's current ActiveSolution.
        if (e.Action == NotifyCollectionChangedAction.Reset)
        {
            Build();
            return;
        }

        // Detaching old items before attaching new ones lets a Replace notification swap watchers
        // cleanly; a Move detaches and then recreates the same project's watcher.
        if (e.OldItems != null)
            foreach (var oldItem in e.OldItems.OfType<Project>())
                DetachWatcherFromProject(oldItem);

        if (e.NewItems != null)
            foreach (var newItem in e.NewItems.OfType<Project>())
                AttachWatcherToProject(newItem);
    }

    private void AttachWatcherToProject(Project project)
    {
        if (project is FaultyProject) return;

        // Project paths are resolved against the directory of the solution's Id. Example: a
        // solution Id of C:\Work\App.sln and a project Id of Proj\Proj.proj combine to
        // C:\Work\Proj\Proj.proj, so the watched directory is C:\Work\Proj. An absolute project Id
        // wins in Path.Combine.
        var solutionDir = Path.GetDirectoryName(project.Solution.Id);
        if (solutionDir == null) return;

        var projectDir = Path.GetDirectoryName(Path.Combine(solutionDir, project.Id));
        if (projectDir == null) return;

        // IncludeSubdirectories makes files in nested folders of the project directory raise
        // events too.
        var watcher = new FileSystemWatcher(projectDir)
        {
            IncludeSubdirectories = true,
            EnableRaisingEvents = true
        };
        // Stored so that GetProject can map events back to this project and
        // DetachWatcherFromProject can find and dispose the watcher.
        _watchers[project] = watcher;
        watcher.Created += Watcher_Created;
        watcher.Renamed += Watcher_Renamed;
        watcher.Deleted += Watcher_Deleted;

        watcher.Changed += Watcher_Changed;
        watcher.Error += Watcher_Error;
    }

    private void Watcher_Error(object sender, ErrorEventArgs e)
    {
    }

    private void Watcher_Changed(object sender, FileSystemEventArgs? e)
    {
    }

    private void Watcher_Created(object sender, FileSystemEventArgs e)
    {
        // FileSystemWatcher raises events on worker threads, so the asset update is posted to the
        // main thread. The project lookup also happens there, so an event from a watcher detached
        // in the meantime finds no project and is dropped.
        _platform.OnMainThread(() =>
        {
            var project = GetProject(sender);
            if (project == null)
                return;
            _assetManager.CreateAsset(project, e.FullPath);
        });
    }

    private void Watcher_Renamed(object sender, RenamedEventArgs e)
    {
        _platform.OnMainThread(() =>
        {
            var project = GetProject(sender);
            if (project == null)
                return;
            _assetManager.RenameAsset(project, e.OldFullPath, e.FullPath);
        });
    }

    private void Watcher_Deleted(object sender, FileSystemEventArgs e)
    {
        _platform.OnMainThread(() =>
        {
            var project = GetProject(sender);
            if (project == null)
                return;
            // When the callback runs, a file may exist again at the deleted path, for example
            // after a save that deletes and rewrites it. In that case the asset is kept.
            if (File.Exists(e.FullPath))
                return;
            _assetManager.DeleteAsset(project, e.FullPath);
        });
    }

    /// <summary>
    /// Compares watchers by reference and scans linearly, so the cost grows with the number of
    /// watched projects; it returns null for any sender not currently registered.
    /// </summary>
    private Project? GetProject(object sender)
    {
        if (sender is FileSystemWatcher watcher && _watchers.ContainsValue(watcher))
            return _watchers.First(e => e.Value == sender).Key;
        return null;
    }
}
