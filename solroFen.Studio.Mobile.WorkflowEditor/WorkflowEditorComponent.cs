/*
 * Connects the mobile workflow editor to the studio through its registries. It registers a
 * service, an editor for workflow files, commands and Edit > Add menu entries. Each Register
 * method has an Unregister counterpart that removes the same ids, so the two stay symmetric. The
 * menu entries are driven by the CreateCommands table, which sets both their order and their menu
 * ids. Initialize supplies the file creator that the add-workflow command uses when it runs.
 */
using System.Collections.Generic;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.WorkflowEditor.Properties;

namespace solroFen.Studio.Mobile.WorkflowEditor
{
    /// <summary>
    /// Plugs the mobile workflow editor into the studio: the editor of ".mwf" files, the command
    /// that adds a new workflow file, the Create commands of the workflow items and their entries
    /// under Edit > Add, shown while the mobile workflow editor is the active panel.
    /// </summary>
    public class WorkflowEditorComponent : IComponent, IServiceContributor, IDocumentContributor, ICommandContributor, IMenuContributor
    {
        /// <summary>
        /// The Create commands in the order of the Edit > Add menu, with their titles and icons.
        /// </summary>
        private static readonly (string CommandId, string Title, string Icon)[] CreateCommands =
        [
            new(MobileConstants.Commands.CreateControlEdge, Translations.ControlEdgeAccessText, "EdgeIcon"),
            new(MobileConstants.Commands.CreateDataEdge, Translations.DataEdgeAccessText, "DataEdgeIcon"),
            new(MobileConstants.Commands.CreateRoute, Translations.RouteAccessText, "RouteIcon"),
            new(MobileConstants.Commands.CreateNote, Translations.NoteAccessText, "MessageIcon"),
            new(MobileConstants.Commands.CreateTileGroup, Translations.TileGroupAccessText, "TileGroupIcon"),
            new(MobileConstants.Commands.CreateTile, Translations.TileAccessText, "ButtonIcon"),
            new(MobileConstants.Commands.CreateMenu, Translations.MenuAccessText, "MenuIcon"),
            new(MobileConstants.Commands.CreateList, Translations.ListAccessText, "ListIcon"),
            new(MobileConstants.Commands.CreateForm, Translations.FormAccessText, "FormIcon"),
            new(MobileConstants.Commands.CreateSection, Translations.SectionAccessText, "SectionIcon"),
            new(MobileConstants.Commands.CreateField, Translations.FieldAccessText, "FieldIcon"),
            new(MobileConstants.Commands.CreateTabBar, Translations.TabBarAccessText, "TabBarIcon"),
            new(MobileConstants.Commands.CreateTab, Translations.TabAccessText, "TabIcon"),
            new(MobileConstants.Commands.CreateWizard, Translations.WizardAccessText, "WizardIcon"),
            new(MobileConstants.Commands.CreatePage, Translations.PageAccessText, "PageIcon"),
            new(MobileConstants.Commands.CreateGrid, Translations.GridAccessText, "GridIcon"),
            new(MobileConstants.Commands.CreateCell, Translations.CellAccessText, "CellIcon"),
            new(MobileConstants.Commands.CreateBarChart, Translations.BarChartAccessText, "BarChartIcon"),
            new(MobileConstants.Commands.CreateDonutChart, Translations.DonutChartAccessText, "DonutChartIcon"),
            new(MobileConstants.Commands.CreateImage, Translations.ImageAccessText, "ImageIcon"),
            new(MobileConstants.Commands.CreateTreeView, Translations.TreeViewAccessText, "TreeViewIcon"),
            new(MobileConstants.Commands.CreateTextView, Translations.TextViewAccessText, "TextViewIcon"),
            new(MobileConstants.Commands.CreateSchedulerView, Translations.SchedulerViewAccessText, "SchedulerIcon"),
            new(MobileConstants.Commands.CreateIf, Translations.IfAccessText, "SwitchIcon"),
            new(MobileConstants.Commands.CreateSwitch, Translations.SwitchAccessText, "SwitchIcon"),
            new(MobileConstants.Commands.CreateSwitchOnAttributeAction, Translations.SwitchOnAttributeAccessText, "SwitchIcon"),
            new(MobileConstants.Commands.CreateCase, Translations.CaseAccessText, "CaseIcon"),
            new(MobileConstants.Commands.CreateCreateEntity, Translations.CreateEntityAccessText, "NewEntityIcon"),
            new(MobileConstants.Commands.CreateEditEntity, Translations.EditEntityAccessText, "EditEntityIcon"),
            new(MobileConstants.Commands.CreateSetter, Translations.SetterAccessText, "EditAttributeIcon"),
            new(MobileConstants.Commands.CreateFindEntity, Translations.FindEntityAccessText, "FindEntityIcon"),
            new(MobileConstants.Commands.CreateAccessEntity, Translations.AccessEntityAccessText, "GetEntityIcon"),
            new(MobileConstants.Commands.CreateAccessAttribute, Translations.AccessAttributeAccessText, "GetAttributeIcon"),
            new(MobileConstants.Commands.CreateEquals, Translations.EqualsActionAccessText, "EqualityIcon"),
            new(MobileConstants.Commands.CreateNegate, Translations.NegateActionAccessText, "FunctionIcon"),
            new(MobileConstants.Commands.CreateContainsItem, Translations.ContainsItemActionAccessText, "ExistsInCollectionIcon"),
            new(MobileConstants.Commands.CreateLess, Translations.LessActionAccessText, "FunctionIcon"),
            new(MobileConstants.Commands.CreateGreater, Translations.GreaterActionAccessText, "FunctionIcon"),
            new(MobileConstants.Commands.CreateOr, Translations.OrActionAccessText, "OrIcon"),
            new(MobileConstants.Commands.CreateAnd, Translations.AndActionAccessText, "AndIcon"),
            new(MobileConstants.Commands.CreateFieldDynamic, Translations.FieldDynamicAccessText, "DynamicIcon"),
            new(MobileConstants.Commands.CreateFormatText, Translations.FormatTextAccessText, "LabelIcon"),
            new(MobileConstants.Commands.CreateFormatString, Translations.StringAccessText, "LabelIcon"),
            new(MobileConstants.Commands.CreateAddFile, Translations.AddFileAccessText, "AddFileIcon"),
            new(MobileConstants.Commands.CreateSyncDatabase, Translations.SyncDatabaseAccessText, "SyncIcon"),
            new(MobileConstants.Commands.CreateScanCode, Translations.ScanCodeAccessText, "ScanCodeIcon"),
            new(MobileConstants.Commands.CreateShowMessage, Translations.ShowMessageAccessText, "MessageIcon"),
            new(MobileConstants.Commands.CreateScript, Translations.ScriptAccessText, "CodeIcon")
        ];

        /// <summary>
        /// This field is null until Initialize runs.
        /// </summary>
        private IFileCreator? _fileCreator;

        /// <summary>
        /// The component's name is its own namespace. It falls back to an empty string only if the
        /// type has no namespace.
        /// </summary>
        public string Name => typeof(WorkflowEditorComponent).Namespace ?? string.Empty;

        /// <summary>
        /// The command that adds a workflow file does nothing until this has supplied the creator.
        /// </summary>
        public void Initialize(IFileCreator fileCreator)
        {
            _fileCreator = fileCreator;
        }

        public void RegisterServices(IServiceRegistry registry)
        {
            // The registered manager type is the same one the workflow editor is registered with
            // below.
            registry.RegisterService<MobileWorkflowEditorManager>();
        }

        public void RegisterDocuments(IDocumentRegistry registry)
        {
            // Files with the workflow extension open in a Core WorkflowEditor. That editor is
            // keyed by the workflow editor id, which UnregisterDocuments and the menu predicate
            // also use.
            registry.RegisterEditor<Core.Entities.Workflow.WorkflowEditor, MobileWorkflowEditorManager>(MobileConstants.Editors.Workflow, MobileConstants.WorkflowFileExtension);
        }

        public void UnregisterDocuments(IDocumentRegistry registry)
        {
            registry.UnregisterEditor(MobileConstants.Editors.Workflow);
        }

        public void RegisterCommands(ICommandRegistry registry)
        {
            // The lambda reads _fileCreator each time the command executes, not at registration.
            // Initialize can therefore run after RegisterCommands, and until it does, executing
            // the command does nothing.
            registry.RegisterCommand(MobileConstants.Commands.AddNewWorkflow, new Command(() => _fileCreator?.AddNewWorkflowFile()));

            // The editor view handles these routed commands for the active workflow.
            foreach (var (commandId, command) in MobileWorkflowEditorView.Commands)
            {
                // These are the view's static commands, registered under their own ids.
                // UnregisterCommands removes them by iterating the same collection's keys.
                registry.RegisterCommand(commandId, command);
            }
        }

        public void UnregisterCommands(ICommandRegistry registry)
        {
            // These are the same ids that RegisterCommands added.
            registry.UnregisterCommand(MobileConstants.Commands.AddNewWorkflow);

            foreach (var commandId in MobileWorkflowEditorView.Commands.Keys)
            {
                registry.UnregisterCommand(commandId);
            }
        }

        public void RegisterMenus(IMenuRegistry registry)
        {
            // Priorities rise by 10 in table order. For example, CreateControlEdge gets 0,
            // CreateDataEdge gets 10 and CreateRoute gets 20, so the menu keeps the order of
            // CreateCommands.
            var priority = 0;
            foreach (var (commandId, title, icon) in CreateCommands)
            {
                // Each entry goes under the studio's Edit > Add menu in group "0_General". Its
                // menu id comes from GetMenuId, which cuts the Create prefix by length alone, so
                // every command id must begin with "Pit.Studio.Mobile.Create". The predicate
                // compares the active docking panel with the workflow editor id.
                registry.RegisterMenu(GetMenuId(commandId), title, commandId, "Pit.Studio.Edit.Add", icon, "0_General", priority,
                    ctx => ctx.Docking.ActivePanel == MobileConstants.Editors.Workflow);
                priority += 10;
            }
        }

        public void UnregisterMenus(IMenuRegistry registry)
        {
            foreach (var (commandId, _, _) in CreateCommands)
            {
                // The ids are rebuilt from the same table with the same GetMenuId, so they match
                // the ones RegisterMenus created.
                registry.UnregisterMenu(GetMenuId(commandId));
            }
        }

        /// <summary>
        /// "Pit.Studio.Mobile.CreateForm" gives "Pit.Studio.Mobile.Edit.Add.Form".
        /// </summary>
        private static string GetMenuId(string commandId) =>
            "Pit.Studio.Mobile.Edit.Add." + commandId.Substring("Pit.Studio.Mobile.Create".Length);
    }
}
