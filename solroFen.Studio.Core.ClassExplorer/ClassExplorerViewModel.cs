/*
 * Backs the class explorer tree. It mirrors the classes of the open solution as view models, keeps
 * them sorted by name, and routes user actions to the local and remote class managers. Messages
 * about a solution opening or closing switch which Classes collection is watched, and changes to
 * that collection then add or remove top-level view models. Actions that change the selection
 * reset IsSelected across the tree and end with UpdateSelection, which rebuilds the context menu
 * and republishes SelectedElements. Remote loading reports progress through messages, and these
 * drive UpdateClassProgress and IsUpdatingClasses.
 */
using solroFen.Studio.Core.ClassExplorer.AddAttribute;
using solroFen.Studio.Core.ClassExplorer.AddClass;
using solroFen.Studio.Core.ClassExplorer.Resources;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Contract.Docking;
using solroFen.Studio.Core.Contract.Internal.Classes;
using solroFen.Studio.Core.Contract.Internal.Messages;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.Wizard;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Classes;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Menus;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows.Input;

namespace solroFen.Studio.Core.ClassExplorer;

public class ClassExplorerViewModel : HierarchyObject<LocalObjectViewModel>, IDockableWindow, ISelector
{
    private readonly ISettingsPresenter _settingsManager;
    private readonly IRemoteClassManager _remoteClassManager;
    private readonly ILocalClassManager _localClassManager;
    private readonly IApplicationKernel _kernel;
    /// <summary>
    /// The solution whose Classes collection is currently hooked; null when none is open.
    /// </summary>
    private Solution? _currentSolution;
    private double _updateClassProgress;

    public ClassExplorerViewModel(ICommandManager commandManager, StudioContext context,
        ISettingsPresenter settingsManager, IRemoteClassManager remoteClassManager,
        ILocalClassManager localClassManager,
        IMessageBroker messageBroker, IApplicationKernel kernel)
    {
        _settingsManager = settingsManager;
        _remoteClassManager = remoteClassManager;
        _localClassManager = localClassManager;
        _kernel = kernel;

        // The inspector holds this view model so that its Delete can call DeleteAsync.
        Inspector = new ClassInspector(this);

        // SolutionOpened and SolutionClosed switch the watched collection; progress messages feed
        // UpdateClassProgress.
        messageBroker.Subscribe<FetchClassesProgressMessage>(FetchClassesDidUpdateProgress);
        messageBroker.Subscribe<SolutionOpenedMessage>(SolutionOpened);
        messageBroker.Subscribe<SolutionClosedMessage>(SolutionClosed);

        ConnectCommand = new Command(Connect);
        OpenSettingsCommand = new Command(OpenSettings);
        AddClassCommand = new Command(AddClasses);

        var menuManager = new MenuManager(commandManager, context);
        // The menu is built from this view model and rebuilt on every UpdateSelection.
        ContextMenu = new ContextMenuBuilder(this).Build(menuManager);

        AddSorting();
    }

    public string Title => Translations.Domain;

    public string Id => "Pit.Studio.ClassExplorer";

    public ICommand ConnectCommand { get; }

    public ICommand OpenSettingsCommand { get; }

    public ICommand AddClassCommand { get; }

    public IEnumerable<IInspectable> SelectedElements => AllItems.Where(i => i.IsSelected);

    public MenuManager ContextMenu { get; }

    public IInspector Inspector { get; }

    public Solution? CurrentSolution
    {
        get => _currentSolution;
        set => SetProperty(ref _currentSolution, value);
    }

    /// <summary>
    /// True for any nonzero progress. Connect sets a tiny value up front, so this is already true
    /// before the first progress message arrives.
    /// </summary>
    public bool IsUpdatingClasses => UpdateClassProgress != 0;

    public double UpdateClassProgress
    {
        get => _updateClassProgress;
        set
        {
            // IsUpdatingClasses is derived, so it is announced only when the progress value
            // actually changes.
            if (SetProperty(ref _updateClassProgress, value))
            {
                RaisePropertyChanged(nameof(IsUpdatingClasses));
            }
        }
    }

    private void SolutionOpened(SolutionOpenedMessage message)
    {
        // Detach from the previous solution first, so its collection no longer drives this tree.
        if (CurrentSolution is not null)
        {
            CollectionChangedEventManager.RemoveHandler(CurrentSolution.Classes, Classes_CollectionChanged);
        }

        CurrentSolution = message.Solution;
        // The weak event manager keeps the solution's collection from holding this view model
        // alive.
        CollectionChangedEventManager.AddHandler(CurrentSolution.Classes, Classes_CollectionChanged);

        Build();
    }

    private void SolutionClosed(SolutionClosedMessage message)
    {
        if (CurrentSolution is not null)
        {
            CollectionChangedEventManager.RemoveHandler(CurrentSolution.Classes, Classes_CollectionChanged);
        }

        CurrentSolution = null;
        Items.Clear();
    }

    private void Classes_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        // Reset notifications carry no NewItems or OldItems, so both loops do nothing for them.
        foreach (var newClass in e.NewItems?.OfType<LocalClass>() ?? Array.Empty<LocalClass>())
        {
            BuildClass(newClass);
        }

        foreach (var oldClass in e.OldItems?.OfType<LocalClass>() ?? Array.Empty<LocalClass>())
        {
            // Only top-level Items are searched. The first model wrapping the removed class is
            // dropped, and the selection is republished only if that model was selected.
            var classModel = Items.OfType<LocalClassViewModel>().FirstOrDefault(i => i.LocalClass == oldClass);

            if (classModel is not null)
            {
                Items.Remove(classModel);

                if (classModel.IsSelected)
                {
                    UpdateSelection();
                }
            }
        }
    }

    private void Build()
    {
        Items.Clear();

        if (CurrentSolution is null)
        {
            return;
        }

        // ToArray takes a snapshot, so the loop does not iterate the live collection.
        foreach (var localClass in CurrentSolution.Classes.ToArray())
        {
            BuildClass(localClass);
        }
    }

    private void BuildClass(LocalClass localClass)
    {
        // The kernel builds the model with the class and this explorer as arguments.
        var model = _kernel.Resolve<LocalClassViewModel>(localClass, this);

        Items.Add(model);
    }

    private void OpenSettings()
    {
        _settingsManager.ShowSettings("Pit.Studio.WebService");
    }

    private async void Connect()
    {
        if (CurrentSolution is null)
        {
            return;
        }

        UpdateClassProgress = 0.001;

        // Load errors are only traced. The finally block resets progress to 0, so
        // IsUpdatingClasses turns false whether the load succeeds or fails.
        try
        {
            await _remoteClassManager.LoadClassesAsync(CurrentSolution);
        }
        catch (Exception ex)
        {
            System.Diagnostics.Trace.TraceError(ex.ToString());
        }
        finally
        {
            UpdateClassProgress = 0;
        }
    }

    private void FetchClassesDidUpdateProgress(FetchClassesProgressMessage message)
    {
        // Scales the reported value by 100, so 0.25 becomes 25. A reported 0 makes
        // IsUpdatingClasses false even in the middle of a load.
        UpdateClassProgress = message.Progress * 100;
    }

    private void AddClasses()
    {
        var wizardViewModel = _kernel.Resolve<AddClassWizardViewModel>();
        var wizardWindow = new WizardWindow
        {
            DataContext = wizardViewModel
        };
        wizardWindow.ShowDialog();

        // With a null Result, nothing is created and the selection stays as it was.
        if (wizardViewModel.Result is null)
        {
            return;
        }

        // Clears every selection, so only the newly created classes end up selected.
        AllItems.ToList().ForEach(i => i.IsSelected = false);

        foreach (var chosenClass in wizardViewModel.Result.ChosenClasses)
        {
            _localClassManager.CreateClass(chosenClass);

            // The model is found only if CreateClass has already raised the Classes change that
            // builds it; otherwise that class stays unselected.
            var model = Items.OfType<LocalClassViewModel>().FirstOrDefault(c => c.LocalClass.RemoteClass == chosenClass);

            if (model is not null)
            {
                model.IsSelected = true;
            }
        }

        UpdateSelection();
    }

    private void AddSorting()
    {
        // Sorts the tree by Name in ascending order. Live sorting on a ListCollectionView reorders
        // items when a Name changes.
        CollectionView.SortDescriptions.Add(new SortDescription
        {
            PropertyName = nameof(LocalObjectViewModel.Name),
            Direction = ListSortDirection.Ascending
        });
        if (CollectionView is ListCollectionView listCollectionView)
        {
            listCollectionView.IsLiveSorting = true;
        }
    }

    public async Task DeleteAsync()
    {
        var selectedElements = AllItems.Where(i => i.IsSelected);

        // ToList snapshots the selection, since removals can change the tree while the loop
        // awaits. Removals run one at a time, in selection order.
        foreach (var selectedElement in selectedElements.ToList())
        {
            if (selectedElement is LocalClassViewModel classModel)
            {
                await _localClassManager.RemoveClassAsync(classModel.LocalClass);
            }
            else if (selectedElement is LocalAttributeViewModel attributeModel)
            {
                await _localClassManager.RemoveAttributeAsync(attributeModel.LocalAttribute, attributeModel.LocalClass);
            }
        }

        UpdateSelection();
    }

    public void Present(Entities.Entity target)
    {
        // Stops at the first item matching the target, whether that item is a class or an
        // attribute.
        foreach (var item in AllItems)
        {
            if (item is LocalClassViewModel classModel && classModel.LocalClass == target)
            {
                Select(classModel);
                break;
            }

            if (item is LocalAttributeViewModel attributeModel && attributeModel.LocalAttribute == target)
            {
                // Expands the owning class before selecting the attribute.
                if (attributeModel.Parent is LocalClassViewModel { IsExpandable: true } parentModel)
                {
                    parentModel.IsExpanded = true;
                }

                Select(attributeModel);
                break;
            }
        }
    }

    private void Select(LocalObjectViewModel localObject)
    {
        // Afterwards exactly one item, the target, is selected, and all others are cleared.
        AllItems.ToList().ForEach(i => i.IsSelected = i == localObject);

        UpdateSelection();
    }

    internal void UpdateSelection()
    {
        ContextMenu.Rebuild();
        RaisePropertyChanged(nameof(SelectedElements));
    }

    internal void AddAttributes()
    {
        // Only top-level Items count. The action needs exactly one selected top-level item, and it
        // must be a class; in any other case the method returns silently.
        var selectedElements = Items.Where(i => i.IsSelected);

        if (selectedElements.Count() != 1 || selectedElements.First() is not LocalClassViewModel classModel)
        {
            return;
        }

        var wizardViewModel = _kernel.Resolve<AddAttributeWizardViewModel>(classModel);
        var wizardWindow = new WizardWindow
        {
            DataContext = wizardViewModel
        };
        wizardWindow.ShowDialog();

        if (wizardViewModel.Result is null)
        {
            return;
        }

        AllItems.ToList().ForEach(i => i.IsSelected = false);

        var attributes = wizardViewModel.Result.ChosenAttributes.ToArray();
        // Creates the chosen attributes on the class the wizard reports, then expands the class.
        _localClassManager.CreateAttributes(attributes, wizardViewModel.Result.LocalClass.LocalClass);

        classModel.IsExpanded = true;

        // Selects each attribute model whose remote attribute is among the chosen ones, so the
        // added attributes end up selected.
        AllItems
            .OfType<LocalAttributeViewModel>()
            .Where(a => attributes.Contains(a.LocalAttribute.RemoteAttribute))
            .ToList()
            .ForEach(a => a.IsSelected = true);

        UpdateSelection();
    }
}
