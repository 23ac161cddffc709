using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Contract.Docking;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Internal.Repositories;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.SolutionExplorer.Resources;

namespace solroFen.Studio.Core.SolutionExplorer
{
    /// <summary>
    /// The tool window's view model: one root node for the active solution, rebuilt whenever the
    /// workspace opens or closes a solution. It is the selector of the explorer, so the properties
    /// window shows the selected items; renaming, deleting and opening go to the solution routines.
    /// </summary>
    public class SolutionExplorerViewModel : HierarchyObject<SolutionItemViewModel>, IDockableWindow, ISelector
    {
        private readonly Workspace _workspace;
        private readonly IApplicationKernel _kernel;
        private readonly ISolutionItemManager _solutionItemManager;
        private readonly IFileOpener _fileOpener;
        private readonly SolutionInspector _inspector;
        private SolutionViewModel? _solution;

        public SolutionExplorerViewModel(
            Workspace workspace,
            IApplicationKernel kernel,
            ISolutionItemManager solutionItemManager,
            IUserOptionsRepository userOptionsRepository,
            IFileOpener fileOpener,
            ICommandManager commandManager,
            StudioContext context)
        {
            _workspace = workspace;
            _kernel = kernel;
            _solutionItemManager = solutionItemManager;
            _fileOpener = fileOpener;

            Selector = new Selector(context.SolutionExplorer, this);
            ExpansionManager = new ExpansionManager(userOptionsRepository, this);
            ContextMenuBuilder = new ContextMenuBuilder(this, commandManager, context);
            _inspector = new SolutionInspector(this);

            // Weak subscription, so the workspace does not keep a closed explorer alive.
            PropertyChangedEventManager.AddHandler(workspace, Workspace_PropertyChanged, nameof(Workspace.ActiveSolution));
            BuildSolution();
        }

        public string Id => "Pit.Studio.SolutionExplorer";

        public string Title => Translations.SolutionExplorer;

        /// <summary>
        /// Gets the root node of the active solution; null while no solution is open.
        /// </summary>
        public SolutionViewModel? Solution
        {
            get => _solution;
            private set => SetProperty(ref _solution, value);
        }

        public Selector Selector { get; }

        public ExpansionManager ExpansionManager { get; }

        public ContextMenuBuilder ContextMenuBuilder { get; }

        public IEnumerable<SolutionItemViewModel> SelectedItems => AllItems.Where(i => i.IsSelected);

        /// <summary>
        /// Gets the first selected item; null when nothing is selected.
        /// </summary>
        public SolutionItemViewModel? SelectedItem => SelectedItems.FirstOrDefault();

        public IEnumerable<IInspectable> SelectedElements => SelectedItems.Where(i => i.CanBeInspected);

        public IInspector Inspector => _inspector;

        /// <summary>
        /// True while something is selected and every selected item may be deleted.
        /// </summary>
        public bool CanDelete => SelectedItems.Any() && SelectedItems.All(i => i.CanBeDeleted);

        public void Present(Entity target) => Selector.Select(target);

        /// <summary>
        /// Called by the selector after the selection changed.
        /// </summary>
        internal void UpdateSelection()
        {
            _inspector.UpdateDeleteText();
            RaisePropertyChanged(nameof(SelectedItems));
            RaisePropertyChanged(nameof(SelectedItem));
            RaisePropertyChanged(nameof(SelectedElements));
        }

        /// <summary>
        /// Renames the item's solution item; false when the routine refuses the name.
        /// </summary>
        internal bool Rename(SolutionItemViewModel item, string newName)
        {
            return _solutionItemManager.Rename(item.SolutionItem, newName);
        }

        internal void Delete() => DeleteAsync().FireAndForget();

        /// <summary>
        /// Projects, folders and files are removed by the solution routines, which ask for
        /// confirmation first; other nodes delete themselves. Nothing else is deleted when the
        /// confirmation is refused.
        /// </summary>
        internal async Task DeleteAsync()
        {
            if (!CanDelete)
            {
                return;
            }

            List<SolutionItemViewModel> selectedItems = SelectedItems.ToList();
            List<SolutionItem> solutionItems = selectedItems.Where(i => i.SolutionItem is Project || i.SolutionItem is Asset).Select(i => i.SolutionItem).ToList();

            if (solutionItems.Count > 0 && !await _solutionItemManager.RemoveSolutionItemsAsync(solutionItems))
            {
                return;
            }

            foreach (SolutionItemViewModel item in selectedItems.Where(i => !(i.SolutionItem is Project || i.SolutionItem is Asset)))
            {
                item.Delete();
            }

            Selector.UpdateSelection();
        }

        /// <summary>
        /// A file opens in its editor; any other node is expanded or collapsed.
        /// </summary>
        internal void Open(SolutionItemViewModel item)
        {
            if (item.SolutionItem is FileAsset file)
            {
                _fileOpener.OpenFileAsync(file).FireAndForget();
                return;
            }

            item.ToggleExpansion();
        }

        private void Workspace_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // The expansion of the closing solution is stored before its tree is dropped.
            ExpansionManager.SaveExpandedAssets();
            BuildSolution();
        }

        private void BuildSolution()
        {
            Items.Clear();
            Solution = null;

            if (_workspace.ActiveSolution == null)
            {
                Selector.UpdateSelection();
                return;
            }

            Solution = _kernel.Resolve<SolutionViewModel>(_workspace.ActiveSolution);
            Items.Add(Solution);
            ExpansionManager.RestoreExpandedState();
            Selector.UpdateSelection();
        }
    }
}
