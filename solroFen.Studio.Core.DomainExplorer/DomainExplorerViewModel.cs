/*
 * Backs the domain tree by mirroring the open solution's classes as DomainClassViewModel items and
 * keeping them in sync as the class list changes. Broker messages switch the current solution and
 * report class-fetch progress, and UpdateClassProgress doubles as the busy flag for Connect. The
 * add-class and add-attribute wizards run modally; the chosen items are then created through the
 * domain manager and the new nodes are selected. Reordering top-level items moves the matching
 * classes in the solution. Selection changes end in UpdateSelection, which rebuilds the context
 * menu and raises SelectedElements.
 */
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Input;
using GongSolutions.Wpf.DragDrop;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Contract.Docking;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Internal.Classes;
using solroFen.Studio.Core.Contract.Internal.Messages;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Wizard;
using solroFen.Studio.Core.DomainExplorer.AddAttribute;
using solroFen.Studio.Core.DomainExplorer.AddClass;
using solroFen.Studio.Core.DomainExplorer.Properties;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Menus;
using static System.Array;

namespace solroFen.Studio.Core.DomainExplorer;

public class DomainExplorerViewModel : HierarchyObject<DomainItemViewModel>, IDockableWindow, ISelector
{
  private readonly IExternalClassManager _externalClassManager;
  private readonly IApplicationKernel _kernel;
  private readonly ISettingsPresenter _settingsManager;
  private readonly IDomainManager _domainManager;
  /// <summary>
  /// Null while no solution is open; SolutionOpened and SolutionClosed keep the weak collection
  /// handler attached only to this solution's Classes.
  /// </summary>
  private Solution _currentSolution;
  /// <summary>
  /// Zero means idle, and any nonzero value makes IsUpdatingClasses true.
  /// </summary>
  private double _updateClassProgress;

  public DomainExplorerViewModel(
    ICommandManager commandManager,
    StudioContext context,
    ISettingsPresenter settingsManager,
    IExternalClassManager externalClassManager,
    IDomainManager domainManager,
    IMessageBroker messageBroker,
    IApplicationKernel kernel)
  {
    _settingsManager = settingsManager;
    _externalClassManager = externalClassManager;
    _domainManager = domainManager;
    _kernel = kernel;
    // The inspector gets this view model, so a delete in the inspector comes back here as
    // DeleteAsync.
    Inspector = new DomainInspector(this);

    messageBroker.Subscribe<FetchClassesProgressMessage>(FetchClassesDidUpdateProgress);
    messageBroker.Subscribe<SolutionOpenedMessage>(SolutionOpened);
    messageBroker.Subscribe<SolutionClosedMessage>(SolutionClosed);

    ConnectCommand = new Command(Connect);
    OpenSettingsCommand = new Command(OpenSettings);
    AddClassCommand = new Command(AddClasses);

    var menuManager = new MenuManager(commandManager, context);
    ContextMenu = new ContextMenuBuilder(this).Build(menuManager);

    // Watches the tree's own items so that drag reorders can be copied into the solution's class
    // order.
    CollectionChangedEventManager.AddHandler(Items, ItemsChanged);
  }

  public string Title => Translations.Domain;

  public string Id => "Pit.Studio.ClassExplorer";

  public ICommand ConnectCommand { get; }

  public ICommand OpenSettingsCommand { get; }

  public ICommand AddClassCommand { get; }

  /// <summary>
  /// Recomputed on every read, so listeners see a new selection only after UpdateSelection raises
  /// this property.
  /// </summary>
  public IEnumerable<IInspectable> SelectedElements => AllItems.Where(i => i.IsSelected);

  public MenuManager ContextMenu { get; }

  public IInspector Inspector { get; }

  /// <summary>
  /// Each read returns a new handler instance.
  /// </summary>
  public IDropTarget DropHandler => new CustomDomainItemDropHandler();

  public Solution CurrentSolution
  {
    get => _currentSolution;
    set => SetProperty(ref _currentSolution, value);
  }

  public bool IsUpdatingClasses => UpdateClassProgress != 0;

  public double UpdateClassProgress
  {
    get => _updateClassProgress;
    set
    {
      // When SetProperty reports no change, the dependent IsUpdatingClasses notification is
      // skipped.
      if (!SetProperty(ref _updateClassProgress, value))
      {
        return;
      }

      RaisePropertyChanged(nameof(IsUpdatingClasses));
    }
  }

  private void SolutionOpened(SolutionOpenedMessage message)
  {
    // Detaches from the previous solution first, so opening a second solution without closing the
    // first does not leave the old list wired.
    if (CurrentSolution != null)
    {
      CollectionChangedEventManager.RemoveHandler(CurrentSolution.Classes, Classes_CollectionChanged);
    }

    CurrentSolution = message.Solution;
    CollectionChangedEventManager.AddHandler(CurrentSolution.Classes, Classes_CollectionChanged);
    Build();
  }

  private void SolutionClosed(SolutionClosedMessage message)
  {
    if (CurrentSolution != null)
    {
      CollectionChangedEventManager.RemoveHandler(CurrentSolution.Classes, Classes_CollectionChanged);
    }

    CurrentSolution = null;
    Items.Clear();
  }

  /// <summary>
  /// Moves are skipped because ItemsChanged pushes tree reorders into Classes, so a move here
  /// matches an order the tree already has. A Replace carries both lists and is handled as an add
  /// plus a remove. A Reset carries neither list, so it adds and removes nothing.
  /// </summary>
  private void Classes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
  {
    if (e.Action == NotifyCollectionChangedAction.Move)
    {
      return;
    }

    IEnumerable<DomainClass> newClasses = e.NewItems?.OfType<DomainClass>() ?? Empty<DomainClass>();

    foreach (DomainClass newClass in newClasses)
    {
      // New nodes are appended at the end, whatever NewStartingIndex the change reports.
      BuildClass(newClass);
    }

    IEnumerable<DomainClass> removedClasses = e.OldItems?.OfType<DomainClass>() ?? Empty<DomainClass>();

    foreach (DomainClass oldClass in removedClasses)
    {
      DomainClassViewModel viewModel =
        Items.OfType<DomainClassViewModel>().FirstOrDefault(i => i.DomainClass == oldClass);

      if (viewModel is not null)
      {
        Items.Remove(viewModel);

        // The menu and selection are refreshed only when the removed node was selected.
        if (viewModel.IsSelected)
        {
          UpdateSelection();
        }
      }
    }
  }

  private void Build()
  {
    Items.Clear();

    if (CurrentSolution == null)
    {
      return;
    }

    // Builds from an array copy, so a change to Classes during the loop cannot break the
    // enumeration.
    foreach (DomainClass domainClass in CurrentSolution.Classes.ToArray())
    {
      BuildClass(domainClass);
    }
  }

  private void BuildClass(DomainClass domainClass)
  {
    // The class view model is resolved with the class and this explorer as arguments.
    var viewModel = _kernel.Resolve<DomainClassViewModel>(domainClass, this);
    Items.Add(viewModel);
  }

  private void OpenSettings()
  {
    _settingsManager.ShowSettings("Pit.Studio.WebService");
  }

  private async void Connect()
  {
    if (CurrentSolution == null)
    {
      return;
    }

    // Starts with a small nonzero value so IsUpdatingClasses is true before the first progress
    // message arrives; the finally block resets it to 0 even when loading throws.
    UpdateClassProgress = 0.001;

    try
    {
      await _externalClassManager.LoadClassesAsync(CurrentSolution);
    }
    finally
    {
      UpdateClassProgress = 0;
    }
  }

  private void FetchClassesDidUpdateProgress(FetchClassesProgressMessage message)
  {
    // Scales the reported fraction to a percentage; for example, a Progress of 0.25 becomes 25. A
    // message with Progress 0 sets the value to 0, which clears IsUpdatingClasses even while
    // loading continues.
    UpdateClassProgress = message.Progress * 100;
  }

  private void AddClasses()
  {
    var viewModel = _kernel.Resolve<AddClassWizardViewModel>();
    var window = new WizardWindow { DataContext = viewModel };
    window.ShowDialog();

    // A null Result means the wizard produced nothing to add, so the current selection is left as
    // it was.
    if (viewModel.Result == null)
    {
      return;
    }

    // Clears every selection, so that only the newly created classes end up selected.
    AllItems.ToList().ForEach(i => i.IsSelected = false);

    foreach (var chosenClass in viewModel.Result.ChosenClasses)
    {
      _domainManager.CreateClass(chosenClass);

      // A new class is selected only if its view model already exists in Items when this lookup
      // runs; otherwise it is created but stays unselected.
      DomainClassViewModel classViewModel = Items.OfType<DomainClassViewModel>()
        .FirstOrDefault(c => c.DomainClass.ExternalClass == chosenClass);

      if (classViewModel != null)
      {
        classViewModel.IsSelected = true;
      }
    }

    UpdateSelection();
  }

  public async Task DeleteAsync()
  {
    IEnumerable<DomainItemViewModel> selectedItems = AllItems.Where(i => i.IsSelected);

    // Iterates over a snapshot list, because each awaited removal can change AllItems. The
    // removals run one after another in selection order.
    foreach (DomainItemViewModel item in selectedItems.ToList())
    {
      if (item is DomainClassViewModel viewModelClass)
      {
        await _domainManager.RemoveClassAsync(viewModelClass.DomainClass);
      }
      else if (item is DomainAttributeViewModel viewModelAttribute)
      {
        await _domainManager.RemoveAttributeAsync(viewModelAttribute.DomainAttribute, viewModelAttribute.DomainClass);
      }
    }

    UpdateSelection();
  }

  /// <summary>
  /// Walks AllItems and stops at the first class or attribute node that wraps the target.
  /// </summary>
  public void Present(Entities.Entity target)
  {
    foreach (DomainItemViewModel viewModel in AllItems)
    {
      if (viewModel is DomainClassViewModel viewModelClass && viewModelClass.DomainClass == target)
      {
        Select(viewModelClass);

        return;
      }

      if (viewModel is DomainAttributeViewModel viewModelAttribute &&
          viewModelAttribute.DomainAttribute == target as DomainAttribute)
      {
        // The parent class is expanded first, so the selected attribute is visible in the tree.
        if (viewModelAttribute.Parent is DomainClassViewModel parentClass && parentClass.IsExpandable)
        {
          parentClass.IsExpanded = true;
        }

        Select(viewModelAttribute);

        return;
      }
    }
  }

  private void Select(DomainItemViewModel domainItem)
  {
    // Leaves exactly the given node selected and every other node deselected.
    AllItems.ToList().ForEach(i => i.IsSelected = i == domainItem);
    UpdateSelection();
  }

  internal void UpdateSelection()
  {
    ContextMenu.Rebuild();
    RaisePropertyChanged(nameof(SelectedElements));
  }

  internal void AddAttributes()
  {
    // Reads only the top-level Items, so this proceeds only when exactly one selected top-level
    // node is a class; selected attributes are not counted.
    var selected = Items.Where(i => i.IsSelected);

    if (selected.Count() != 1 || selected.First() is not DomainClassViewModel classViewModel)
    {
      return;
    }

    var viewModel = _kernel.Resolve<AddAttributeWizardViewModel>(classViewModel);
    var window = new WizardWindow { DataContext = viewModel };
    window.ShowDialog();

    if (viewModel.Result == null)
    {
      return;
    }

    AllItems.ToList().ForEach(i => i.IsSelected = false);

    var attributes = viewModel.Result.ChosenAttributes.ToArray();
    _domainManager.CreateAttributes(attributes, viewModel.Result.DomainClass.DomainClass);

    // The class is expanded so that its new attribute nodes are visible when they are selected
    // below.
    classViewModel.IsExpanded = true;

    // Attribute nodes are matched through their ExternalAttribute against the attributes chosen in
    // the wizard.
    AllItems.OfType<DomainAttributeViewModel>().Where(a => attributes.Contains(a.DomainAttribute.ExternalAttribute))
      .ToList().ForEach(a => a.IsSelected = true);

    UpdateSelection();
  }

  private void ItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
  {
    //We only move existing items
    if (e.Action == NotifyCollectionChangedAction.Move)
    {
      if (CurrentSolution == null)
      {
        return;
      }

      // Copies the reorder into Classes at the same indices; Classes_CollectionChanged then
      // ignores the resulting Move.
      if (e.NewStartingIndex != e.OldStartingIndex)
      {
        CurrentSolution.Classes.Move(e.OldStartingIndex, e.NewStartingIndex);
      }
    }
  }
}
