using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Contract.Documents;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.TranslatableText;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage.DataClasses;
using solroFen.Studio.Core.WorkflowEditor;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.WorkflowEditor.Actions;
using solroFen.Studio.Mobile.WorkflowEditor.Base;
using solroFen.Studio.Mobile.WorkflowEditor.Edges;
using solroFen.Studio.Mobile.WorkflowEditor.Form;
using solroFen.Studio.Mobile.WorkflowEditor.FormatText;
using solroFen.Studio.Mobile.WorkflowEditor.Switch;
using solroFen.Studio.Mobile.WorkflowEditor.Views;
using Point = System.Windows.Point;

namespace solroFen.Studio.Mobile.WorkflowEditor
{
    /// <summary>
    /// View model of the editor of a mobile workflow (.mwf). Items are found by the item view model
    /// types of this assembly; items are created and removed through the mobile item manager, so
    /// every change can be undone and a removed item takes its ports and their edges along. The
    /// editor offers the toolbox items of mobile workflows.
    /// </summary>
    public class MobileWorkflowEditorViewModel : WorkflowEditorViewModel, IToolboxItemProvider
    {
        private readonly IMobileWorkflowRepository _repository;
        private readonly ViewModelFactory _factory;

        public MobileWorkflowEditorViewModel(
            Core.Entities.Workflow.WorkflowEditor editor,
            IEditorManager manager,
            IDocumentCloser documentCloser,
            IMobileWorkflowRepository repository,
            IApplicationKernel kernel,
            IMobileWorkflowItemManager mobileItemManager,
            ICommandManager commandManager,
            StudioContext context)
            : base(editor, manager, documentCloser, mobileItemManager, repository, kernel)
        {
            _repository = repository;
            _factory = new ViewModelFactory(kernel);
            MobileItemManager = mobileItemManager;
            ContextMenuBuilder = new ContextMenuBuilder(this, commandManager, context);

            // The items are built when the workflow is set; only then do all ports exist that the
            // edges attach to.
            PropertyChanged += Editor_PropertyChanged;
        }

        public IMobileWorkflowItemManager MobileItemManager { get; }

        public IEnumerable<ToolboxItemDefinition> ToolboxItems => new ToolBoxItemProvider().CreateToolboxItems();

        internal TranslatableTextViewModel CreateTranslatableText(WorkflowItem item) => _factory.CreateTranslatableText(item);

        /// <summary>
        /// Selects the view model of the model item; nothing when the item has none.
        /// </summary>
        public void Select(WorkflowItem item)
        {
            var viewModel = AllItems.FirstOrDefault(i => i.Model == item);
            if (viewModel != null)
            {
                Select(viewModel);
            }
        }

        /// <summary>
        /// Runs a Create command of a top-level item at the position, a model position, and selects
        /// the new item.
        /// </summary>
        public WorkflowItem? CreateItem(string commandId, Point position)
        {
            if (Workflow == null)
            {
                return null;
            }

            var item = MobileItemCreator.Create(MobileItemManager, commandId, Workflow, new Core.Contract.Point(position.X, position.Y));
            if (item != null)
            {
                Select(item);
            }

            return item;
        }

        /// <summary>
        /// The Create commands that add a child to the selected item or to the item it belongs to.
        /// </summary>
        public static IReadOnlyCollection<string> ChildCommandIds { get; } =
        [
            MobileConstants.Commands.CreateCase,
            MobileConstants.Commands.CreateSection,
            MobileConstants.Commands.CreateField,
            MobileConstants.Commands.CreateFormatString,
            MobileConstants.Commands.CreateTile,
            MobileConstants.Commands.CreateTab,
            MobileConstants.Commands.CreatePage,
            MobileConstants.Commands.CreateCell,
            MobileConstants.Commands.CreateSetter,
        ];

        public bool CanCreateChild(string commandId) => GetChildTarget(commandId) != null;

        /// <summary>
        /// Adds a child to the selected item, or to the nearest item above it that takes such a
        /// child, and selects it. Fields and setters are picked from the attributes of the bound
        /// class first.
        /// </summary>
        public void CreateChild(string commandId)
        {
            IWorkflowItemViewModel? created = GetChildTarget(commandId) switch
            {
                EditableSwitchActionViewModel<Entities.Switch> s => s.CreateCase(),
                EditableSwitchActionViewModel<Entities.SwitchOnAttributeAction> s => s.CreateCase(),
                EditableSwitchActionViewModel<Entities.SwitchOnValueAction> s => s.CreateCase(),
                FormViewModel form => form.CreateSection(),
                SectionViewModel section => CreateFields(section),
                FormatTextViewModel formatText => formatText.CreateString(),
                TileGroupViewModel tileGroup => tileGroup.CreateTile(),
                MenuViewModel menu => menu.CreateTile(),
                TabBarViewModel tabBar => tabBar.CreateTab(),
                WizardViewModel wizard => wizard.CreatePage(),
                GridViewModel grid => grid.CreateCell(),
                AttributeValueActionViewModel<Entities.CreateEntity> action => CreateSetters(action),
                AttributeValueActionViewModel<Entities.EditEntity> action => CreateSetters(action),
                _ => null
            };

            if (created != null)
            {
                Select(created);
            }
        }

        private static IWorkflowItemViewModel? CreateFields(SectionViewModel section)
        {
            section.CreateAndSelectFields();
            return null;
        }

        private static IWorkflowItemViewModel? CreateSetters<T>(AttributeValueActionViewModel<T> action) where T : Entities.AttributeValueAction
        {
            action.CreateAndSelectSetters();
            return null;
        }

        /// <summary>
        /// The selected item, or the nearest item above it, that takes the command's kind of child;
        /// null unless exactly one item is selected.
        /// </summary>
        private IWorkflowItemViewModel? GetChildTarget(string commandId)
        {
            var selected = SelectedItems.ToList();
            if (selected.Count != 1)
            {
                return null;
            }

            for (var item = selected[0]; item != null; item = item.Parent)
            {
                var takesChild = commandId switch
                {
                    MobileConstants.Commands.CreateCase => item is ISwitchActionViewModel and not IfViewModel,
                    MobileConstants.Commands.CreateSection => item is FormViewModel,
                    MobileConstants.Commands.CreateField => item is SectionViewModel,
                    MobileConstants.Commands.CreateFormatString => item is FormatTextViewModel,
                    MobileConstants.Commands.CreateTile => item is TileGroupViewModel or MenuViewModel,
                    MobileConstants.Commands.CreateTab => item is TabBarViewModel,
                    MobileConstants.Commands.CreatePage => item is WizardViewModel,
                    MobileConstants.Commands.CreateCell => item is GridViewModel,
                    MobileConstants.Commands.CreateSetter => item is AttributeValueActionViewModel<Entities.CreateEntity> or AttributeValueActionViewModel<Entities.EditEntity>,
                    _ => false
                };

                if (takesChild)
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Adds the item a toolbox entry describes at the position, a model position, and selects
        /// it.
        /// </summary>
        public WorkflowItem? AddItem(WorkflowItemData data, Point position)
        {
            if (Workflow == null)
            {
                return null;
            }

            var result = _repository.LoadWorkflowItem(data, Workflow);
            if (result?.Item == null)
            {
                return null;
            }

            ItemManager.AddItem(result.Item, result.Parent!, new Core.Contract.Point(position.X, position.Y));
            Select(result.Item);
            return result.Item;
        }

        /// <summary>
        /// Moves the attached ends of all edges onto their ports.
        /// </summary>
        public void UpdateEdges()
        {
            foreach (var edge in Items.OfType<ControlEdgeViewModel>())
            {
                edge.Update();
            }

            foreach (var edge in Items.OfType<DataEdgeViewModel>())
            {
                edge.Update();
            }
        }

        private void Editor_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Workflow))
            {
                UpdateEdges();
            }
        }
    }
}
