/*
 * Keeps the main window's title, solution name and solution path in step with the workspace's
 * active solution. It also exposes the menu, docking and status services for binding, and passes
 * save, layout, open-solution and exit requests to their services. The title is updated when the
 * active solution changes and when that solution's name, id or modified state changes.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Docking;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using ISolution = solroFen.Studio.Core.Entities.SolutionItems.Solution;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace solroFen.Studio.Core.Shell;

public class MainWindowViewModel : ObservableObject
{
    /// <summary>
    /// With no solution open, the title is the product name, or empty if the product name is null.
    /// </summary>
    private string _title = Application.ProductName ?? "";
    private string _solutionName;
    private string _solutionPath;
    private ProgressViewModel _progressViewModel;

    private readonly Workspace _workspace;

    private readonly ISolutionOpener _solutionOpener;
    private readonly IEditorSaver _editorSaver;
    private readonly IWindowLayoutSerializer _layoutSerializer;
    private readonly IExitRoutine _exitRoutine;

    public string Title
    {
        get { return _title; }
        set { SetProperty(ref _title, value); }
    }

    public string SolutionName
    {
        get { return _solutionName; }
        set { SetProperty(ref _solutionName, value); }
    }

    public string SolutionPath
    {
        get { return _solutionPath; }
        set { SetProperty(ref _solutionPath, value); }
    }

    public ProgressViewModel ProgressViewModel
    {
        get { return _progressViewModel; }
        set { SetProperty(ref _progressViewModel, value); }
    }

    public IMenuRegistry Menu { get; }

    public IDockingManager DockingManager { get; }

    public IStatusManager StatusManager { get; }

    public MainWindowViewModel(Workspace workspace, IMenuRegistry menuManager, IDockingManager dockingManager, IWindowLayoutSerializer layoutSerializer, IStatusManager statusManager, ISolutionOpener solutionOpener, IEditorSaver fileSaver, IExitRoutine exitRoutine)
    {
        Menu = menuManager;
        DockingManager = dockingManager;
        StatusManager = statusManager;

        _workspace = workspace;
        
        if (_workspace.ActiveSolution is not null)
        {
            // PropertyChangedEventManager subscribes weakly. Passing string.Empty as the property
            // name delivers changes of every property; the handler below filters them.
            PropertyChangedEventManager.AddHandler(_workspace.ActiveSolution, Solution_PropertyChanged, string.Empty);
        }

        _solutionOpener = solutionOpener;
        _editorSaver = fileSaver;
        _layoutSerializer = layoutSerializer;
        _exitRoutine = exitRoutine;

        UpdateTitle();
        // Only changes to ActiveSolution are delivered here.
        PropertyChangedEventManager.AddHandler(_workspace, Workspace_SolutionChanged, nameof(Workspace.ActiveSolution));
    }

    private void Workspace_SolutionChanged(object sender, PropertyChangedEventArgs e)
    {
        UpdateTitle();
        // A newly active solution is subscribed, so that its renames and modified state also
        // update the title.
        if (_workspace.ActiveSolution is not null)
        {
            PropertyChangedEventManager.AddHandler(_workspace.ActiveSolution, Solution_PropertyChanged, string.Empty);
        }
    }

    private void Solution_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Only these three properties appear in the title, so other solution changes are ignored.
        if (e.PropertyName == nameof(ISolution.Name) ||
           e.PropertyName == nameof(ISolution.Id) ||
           e.PropertyName == nameof(ISolution.IsModified))
        {
            UpdateTitle();
        }
    }

    /// <summary>
    /// Example: an active solution named Demo with unsaved changes gives the solution name "Demo*"
    /// and the title "Demo* - " followed by the product name. The solution's Id is shown as the
    /// path.
    /// </summary>
    private void UpdateTitle()
    {
        if (_workspace.ActiveSolution is null)
        {
            SolutionName = null;
            SolutionPath = null;
            Title = Application.ProductName ?? "";
        }
        else
        {
            SolutionName = _workspace.ActiveSolution.Name;
            if (_workspace.ActiveSolution.IsModified)
            {
                SolutionName += "*";
            }
            SolutionPath = _workspace.ActiveSolution.Id;
            Title = SolutionName + " - " + Application.ProductName;
        }
    }

    internal bool CanSave()
    {
        return _editorSaver.CanSaveLastActiveEditor();
    }

    internal void Save()
    {
        _editorSaver.SaveLastActiveEditor();
    }

    internal void LoadWindowLayout()
    {
        _layoutSerializer.LoadActiveOrDefaultWindowLayout();
    }

    internal void SaveWindowLayout()
    {
        _layoutSerializer.SaveWindowLayout();
    }

    internal void OpenSolution()
    {
        // The open is not awaited: this call returns at once and the open runs on via
        // FireAndForget.
        _solutionOpener.OpenSolutionAsync().FireAndForget();
    }

    /// <summary>
    /// The window closes only if this returns true.
    /// </summary>
    internal async Task<bool> ExitAsync()
    {
        return await _exitRoutine.ExitAsync();
    }
}
