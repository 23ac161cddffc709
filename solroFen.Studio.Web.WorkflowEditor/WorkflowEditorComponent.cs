/*
 * Connects the workflow editor to the studio's registries. It registers an editor for ".swf"
 * documents, an icon property template read from a XAML resource dictionary, and the editor
 * manager as a service. It also registers creation commands with keyboard gestures and matching
 * Add-menu entries. Documents, property templates, commands and menus each have a Register and an
 * Unregister method, and each Unregister removes entries by the same string ids its Register used,
 * so an id changed in one place must be changed in the other. The menu entries depend on the
 * commands by id and on the editor id through their predicates, which ties all three together.
 */
using System;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using System.Windows;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.WorkflowEditor.Properties;

namespace solroFen.Studio.Web.WorkflowEditor;

public class WorkflowEditorComponent : IComponent,
    IDocumentContributor,
    IPropertyTemplateContributor,
    ICommandContributor,
    IServiceContributor,
    IMenuContributor
{
    /// <summary>
    /// Null until Initialize runs. The create-workflow command's lambda reads this field each time
    /// the command is invoked, not when it is registered, so Initialize may be called before or
    /// after RegisterCommands.
    /// </summary>
    private IFileCreator? _fileCreator;

    /// <summary>
    /// This evaluates to "solroFen.Studio.Web.WorkflowEditor", the same text as the editor id
    /// registered below. UnregisterDocuments relies on that match, so renaming the namespace or the
    /// id alone breaks unregistration.
    /// </summary>
    public string Name => typeof(WorkflowEditorComponent).Namespace ?? string.Empty;

    /// <summary>
    /// The command that adds a workflow file (the editor's document creation entry) does nothing
    /// until this has supplied the creator.
    /// </summary>
    public void Initialize(IFileCreator fileCreator)
    {
        _fileCreator = fileCreator;
    }

    public void RegisterDocuments(IDocumentRegistry registry)
    {
        // Binds the workflow entity type to WebWorkflowEditorManager as the editor for files
        // ending in ".swf". The id literal is also compared with the active docking panel in every
        // predicate in RegisterMenus, so changing it here means changing all 22 of those as well.
        registry.RegisterEditor<Core.Entities.Workflow.WorkflowEditor, WebWorkflowEditorManager>(
            "solroFen.Studio.Web.WorkflowEditor", ".swf");
    }

    public void UnregisterDocuments(IDocumentRegistry registry)
    {
        registry.UnregisterEditor(Name);
    }

    public void RegisterPropertyTemplates(IPropertyTemplateRegistry registry)
    {
        var source = $"pack://application:,,,/{typeof(WorkflowEditorComponent).Namespace};component/Properties/PropertyTemplates.xaml";
        
        // Assigning Source loads and parses the XAML immediately, so a missing or malformed
        // resource fails here, during registration.
        var dict = new ResourceDictionary {Source = new Uri(source)};
        // The XAML file must contain an entry keyed "IconTemplate"; the object found is passed on
        // uncast.
        var template = dict["IconTemplate"];

        // Associates the template with properties of type Reference<FontAwesomeIcon>. The string
        // id is the only handle UnregisterPropertyTemplates has for removing it.
        registry.RegisterPropertyTemplate<Reference<FontAwesomeIcon>>("Pit.Studio.Web.IconReferenceTemplate",
            template);
    }

    public void UnregisterPropertyTemplates(IPropertyTemplateRegistry registry)
    {
        // Must be the exact id string used in RegisterPropertyTemplates.
        registry.UnregisterPropertyTemplate("Pit.Studio.Web.IconReferenceTemplate");
    }

    public void RegisterServices(IServiceRegistry registry)
    {
        // Registers the manager by type alone; it is the same type given as the editor's manager
        // in RegisterDocuments.
        registry.RegisterService<WebWorkflowEditorManager>();
    }

    public void RegisterCommands(ICommandRegistry registry)
    {
        // Each entry pairs a string id with a static command object on WorkflowEditor and a
        // keyboard gesture. Menus refer to the command by that id, and UnregisterCommands removes
        // it by that id. Command ids and menu ids are separate strings: for example, the menu
        // "Pit.Studio.Web.Edit.Add.ListView" points at the command "Pit.Studio.Web.CreateList".
        registry.RegisterCommand("Pit.Studio.Web.CreateEdge", WorkflowEditor.CreateEdgeCommand, "Shift+Alt+T");
        registry.RegisterCommand("Pit.Studio.Web.CreateRoute", WorkflowEditor.CreateRouteCommand, "Shift+Alt+R");
        registry.RegisterCommand("Pit.Studio.Web.CreateAction", WorkflowEditor.CreateActionCommand, "Shift+Alt+A");
        registry.RegisterCommand("Pit.Studio.Web.CreateContextMenu", WorkflowEditor.CreateContextMenuCommand,
            "Shift+Alt+C");
        registry.RegisterCommand("Pit.Studio.Web.CreateContextMenuItem", WorkflowEditor.CreateContextMenuItemCommand,
            "Shift+Alt+X");
        registry.RegisterCommand("Pit.Studio.Web.CreateList", WorkflowEditor.CreateListViewCommand, "Shift+Alt+L");
        registry.RegisterCommand("Pit.Studio.Web.CreateColumn", WorkflowEditor.CreateColumnCommand, "Shift+Alt+C");
        
        registry.RegisterCommand("Pit.Studio.Web.CreateForm", WorkflowEditor.CreateFormCommand, "Shift+Alt+D");
        registry.RegisterCommand("Pit.Studio.Web.CreateSection", WorkflowEditor.CreateSectionCommand, "Shift+Alt+S");
        registry.RegisterCommand("Pit.Studio.Web.CreateField", WorkflowEditor.CreateFieldCommand, "Shift+Alt+F");
        
        registry.RegisterCommand("Pit.Studio.Web.CreateTabBar", WorkflowEditor.CreateTabBarCommand, "Shift+Alt+V");
        registry.RegisterCommand("Pit.Studio.Web.CreateTab", WorkflowEditor.CreateTabCommand, "Shift+Alt+G");
        
        registry.RegisterCommand("Pit.Studio.Web.CreateWizard", WorkflowEditor.CreateWizardCommand, "Shift+Alt+W");
        registry.RegisterCommand("Pit.Studio.Web.CreatePage", WorkflowEditor.CreatePageCommand, "Shift+Alt+P");
        
        // The id says ViewButton while the static member is CreateButtonCommand; only the id
        // string is used elsewhere in this class.
        registry.RegisterCommand("Pit.Studio.Web.CreateViewButton", WorkflowEditor.CreateButtonCommand, "Shift+Alt+B");
        registry.RegisterCommand("Pit.Studio.Web.CreateKanbanView", WorkflowEditor.CreateKanbanViewCommand, "Shift+Alt+K");
        registry.RegisterCommand("Pit.Studio.Web.CreateGanttView", WorkflowEditor.CreateGanttViewCommand, "Shift+Alt+G");
        registry.RegisterCommand("Pit.Studio.Web.CreateMatrixView", WorkflowEditor.CreateMatrixViewCommand, "Shift+Alt+M");
        registry.RegisterCommand("Pit.Studio.Web.CreateTimelineView", WorkflowEditor.CreateTimelineViewCommand, "Shift+Alt+U");
        registry.RegisterCommand("Pit.Studio.Web.CreateSchedulerView", WorkflowEditor.CreateSchedulerViewCommand, "Shift+Alt+P");
        registry.RegisterCommand("Pit.Studio.Web.CreateRecurrenceView", WorkflowEditor.CreateRecurrenceViewCommand, "Shift+Alt+I");
        registry.RegisterCommand("Pit.Studio.Web.CreateNote", WorkflowEditor.CreateNoteCommand, "Shift+Alt+N");
        // Unlike the entries above, this command is created here rather than taken from a static
        // member, and its id comes from WebConstants. The lambda closes over this instance, so it
        // acts on whatever _fileCreator holds at the moment of invocation.
        registry.RegisterCommand(WebConstants.Commands.CreateWorkflow, new Command(() => _fileCreator?.CreateWorkflowFile()));
    }

    public void UnregisterCommands(ICommandRegistry registry)
    {
        // Removal is by id only, so the order here need not follow RegisterCommands (Section is
        // removed before Form). All 23 ids registered there are listed, including the
        // CreateWorkflow id.
        registry.UnregisterCommand("Pit.Studio.Web.CreateEdge");
        registry.UnregisterCommand("Pit.Studio.Web.CreateRoute");
        registry.UnregisterCommand("Pit.Studio.Web.CreateAction");
        registry.UnregisterCommand("Pit.Studio.Web.CreateContextMenu");
        registry.UnregisterCommand("Pit.Studio.Web.CreateContextMenuItem");
        registry.UnregisterCommand("Pit.Studio.Web.CreateList");
        registry.UnregisterCommand("Pit.Studio.Web.CreateColumn");
        
        registry.UnregisterCommand("Pit.Studio.Web.CreateSection");
        registry.UnregisterCommand("Pit.Studio.Web.CreateForm");
        registry.UnregisterCommand("Pit.Studio.Web.CreateField");
        
        registry.UnregisterCommand("Pit.Studio.Web.CreateTabBar");
        registry.UnregisterCommand("Pit.Studio.Web.CreateTab");
        
        registry.UnregisterCommand("Pit.Studio.Web.CreateWizard");
        registry.UnregisterCommand("Pit.Studio.Web.CreatePage");
        
        registry.UnregisterCommand("Pit.Studio.Web.CreateViewButton");
        registry.UnregisterCommand("Pit.Studio.Web.CreateKanbanView");
        registry.UnregisterCommand("Pit.Studio.Web.CreateGanttView");
        registry.UnregisterCommand("Pit.Studio.Web.CreateMatrixView");
        registry.UnregisterCommand("Pit.Studio.Web.CreateTimelineView");
        registry.UnregisterCommand("Pit.Studio.Web.CreateSchedulerView");
        registry.UnregisterCommand("Pit.Studio.Web.CreateRecurrenceView");
        registry.UnregisterCommand("Pit.Studio.Web.CreateNote");
        // Uses the same WebConstants expression as the registration, so the two cannot drift
        // apart.
        registry.UnregisterCommand(WebConstants.Commands.CreateWorkflow);
    }

    public void RegisterMenus(IMenuRegistry registry)
    {
        // Each call passes a menu id, a label from Translations, the command id registered in
        // RegisterCommands, the parent "Pit.Studio.Edit.Add", an icon key, the group "0_General",
        // an integer and a context predicate. The integers rise from -50 in steps of 10 to 160 in
        // call order, so a new entry must fall between its neighbours' values to keep that
        // sequence. The predicate is true only when ctx.Docking.ActivePanel equals the editor id
        // from RegisterDocuments.
        registry.RegisterMenu("Pit.Studio.Web.Edit.Add.Edge", Translations.EdgeAccessText,
            "Pit.Studio.Web.CreateEdge", "Pit.Studio.Edit.Add", @"EdgeIcon", "0_General", -50,
            ctx => ctx.Docking.ActivePanel == "solroFen.Studio.Web.WorkflowEditor");

        registry.RegisterMenu("Pit.Studio.Web.Edit.Add.Route", Translations.RouteAccessText,
            "Pit.Studio.Web.CreateRoute", "Pit.Studio.Edit.Add", @"RouteIcon", "0_General", -40,
            ctx => ctx.Docking.ActivePanel == "solroFen.Studio.Web.WorkflowEditor");
        
        registry.RegisterMenu("Pit.Studio.Web.Edit.Add.Action", Translations.ActionAccessText,
            "Pit.Studio.Web.CreateAction", "Pit.Studio.Edit.Add", @"ActionIcon", "0_General", -30,
            ctx => ctx.Docking.ActivePanel == "solroFen.Studio.Web.WorkflowEditor");
        
        registry.RegisterMenu("Pit.Studio.Web.Edit.Add.ContextMenu", Translations.ContextMenuAccessText,
            "Pit.Studio.Web.CreateContextMenu", "Pit.Studio.Edit.Add", @"ContextMenuIcon", "0_General", -20,
            ctx => ctx.Docking.ActivePanel == "solroFen.Studio.Web.WorkflowEditor");
        
        registry.RegisterMenu("Pit.Studio.Web.Edit.Add.ContextMenuItem", Translations.MenuItemAccessText,
            "Pit.Studio.Web.CreateContextMenuItem", "Pit.Studio.Edit.Add", @"MenuItemIcon", "0_General", -10,
            ctx => ctx.Docking.ActivePanel == "solroFen.Studio.Web.WorkflowEditor");
        
        registry.RegisterMenu("Pit.Studio.Web.Edit.Add.ListView", Translations.ListAccessText,
            "Pit.Studio.Web.CreateList", "Pit.Studio.Edit.Add", @"TableViewIcon", "0_General", 0,
            ctx => ctx.Docking.ActivePanel == "solroFen.Studio.Web.WorkflowEditor");
        
        registry.RegisterMenu("Pit.Studio.Web.Edit.Add.Column", Translations.ColumnAccessText,
            "Pit.Studio.Web.CreateColumn", "Pit.Studio.Edit.Add", @"ColumnIcon", "0_General", 10,
            ctx => ctx.Docking.ActivePanel == "solroFen.Studio.Web.WorkflowEditor");
        
        registry.RegisterMenu("Pit.Studio.Web.Edit.Add.Form", Translations.FormAccessText,
            "Pit.Studio.Web.CreateForm", "Pit.Studio.Edit.Add", @"FormIcon", "0_General", 20,
            ctx => ctx.Docking.ActivePanel == "solroFen.Studio.Web.WorkflowEditor");
        
        registry.RegisterMenu("Pit.Studio.Web.Edit.Add.Section", Translations.SectionAccessText,
            "Pit.Studio.Web.CreateSection", "Pit.Studio.Edit.Add", @"SectionIcon", "0_General", 30,
            ctx => ctx.Docking.ActivePanel == "solroFen.Studio.Web.WorkflowEditor");
        
        registry.RegisterMenu("Pit.Studio.Web.Edit.Add.Field", Translations.FieldAccessText,
            "Pit.Studio.Web.CreateField", "Pit.Studio.Edit.Add", @"FieldIcon", "0_General", 40,
            ctx => ctx.Docking.ActivePanel == "solroFen.Studio.Web.WorkflowEditor");
        
        registry.RegisterMenu("Pit.Studio.Web.Edit.Add.TabBar", Translations.TabBarAccessText,
            "Pit.Studio.Web.CreateTabBar", "Pit.Studio.Edit.Add", @"TabBarIcon", "0_General", 50,
            ctx => ctx.Docking.ActivePanel == "solroFen.Studio.Web.WorkflowEditor");
        
        registry.RegisterMenu("Pit.Studio.Web.Edit.Add.Tab", Translations.TabAccessText,
            "Pit.Studio.Web.CreateTab", "Pit.Studio.Edit.Add", @"TabIcon", "0_General", 60,
            ctx => ctx.Docking.ActivePanel == "solroFen.Studio.Web.WorkflowEditor");
        
        registry.RegisterMenu("Pit.Studio.Web.Edit.Add.Wizard", Translations.WizardAccessText,
            "Pit.Studio.Web.CreateWizard", "Pit.Studio.Edit.Add", @"WizardIcon", "0_General", 70,
            ctx => ctx.Docking.ActivePanel == "solroFen.Studio.Web.WorkflowEditor");
        
        registry.RegisterMenu("Pit.Studio.Web.Edit.Add.Page", Translations.PageAccessText,
            "Pit.Studio.Web.CreatePage", "Pit.Studio.Edit.Add", @"PageIcon", "0_General", 80,
            ctx => ctx.Docking.ActivePanel == "solroFen.Studio.Web.WorkflowEditor");
        
        registry.RegisterMenu("Pit.Studio.Web.Edit.Add.ViewButton", Translations.ButtonAccessText,
            "Pit.Studio.Web.CreateViewButton", "Pit.Studio.Edit.Add", @"ButtonIcon", "0_General", 90,
            ctx => ctx.Docking.ActivePanel == "solroFen.Studio.Web.WorkflowEditor");
        
        registry.RegisterMenu("Pit.Studio.Web.Edit.Add.KanbanView", Translations.KanbanViewAccessText,
            "Pit.Studio.Web.CreateKanbanView", "Pit.Studio.Edit.Add", @"KanbanIcon", "0_General", 100,
            ctx => ctx.Docking.ActivePanel == "solroFen.Studio.Web.WorkflowEditor");
        
        registry.RegisterMenu("Pit.Studio.Web.Edit.Add.GanttView", Translations.GanttViewAccessText,
            "Pit.Studio.Web.CreateGanttView", "Pit.Studio.Edit.Add", @"GanttIcon", "0_General", 110,
            ctx => ctx.Docking.ActivePanel == "solroFen.Studio.Web.WorkflowEditor");
        
        registry.RegisterMenu("Pit.Studio.Web.Edit.Add.MatrixView", Translations.MatrixViewAccessText,
            "Pit.Studio.Web.CreateMatrixView", "Pit.Studio.Edit.Add", @"MatrixIcon", "0_General", 120,
            ctx => ctx.Docking.ActivePanel == "solroFen.Studio.Web.WorkflowEditor");
        
        registry.RegisterMenu("Pit.Studio.Web.Edit.Add.TimelineView", Translations.TimelineViewAccessText,
            "Pit.Studio.Web.CreateTimelineView", "Pit.Studio.Edit.Add", @"TimelineIcon", "0_General", 130,
            ctx => ctx.Docking.ActivePanel == "solroFen.Studio.Web.WorkflowEditor");
        
        registry.RegisterMenu("Pit.Studio.Web.Edit.Add.SchedulerView", Translations.SchedulerViewAccessText,
            "Pit.Studio.Web.CreateSchedulerView", "Pit.Studio.Edit.Add", @"SchedulerIcon", "0_General", 140,
            ctx => ctx.Docking.ActivePanel == "solroFen.Studio.Web.WorkflowEditor");
        
        registry.RegisterMenu("Pit.Studio.Web.Edit.Add.RecurrenceView", Translations.RecurrenceViewAccessText,
            "Pit.Studio.Web.CreateRecurrenceView", "Pit.Studio.Edit.Add", @"RecurrenceIcon", "0_General", 150,
            ctx => ctx.Docking.ActivePanel == "solroFen.Studio.Web.WorkflowEditor");
        
        // This last entry takes 160. Its icon key is a regular string literal, which for this text
        // equals the verbatim form used by the other entries.
        registry.RegisterMenu("Pit.Studio.Web.Edit.Add.Note", Translations.NoteAccessText,
            "Pit.Studio.Web.CreateNote", "Pit.Studio.Edit.Add", "MessageIcon", "0_General", 160,
            ctx => ctx.Docking.ActivePanel == "solroFen.Studio.Web.WorkflowEditor");
    }

    public void UnregisterMenus(IMenuRegistry registry)
    {
        // Removes the 22 menu ids from RegisterMenus by the same strings. The grouping of the
        // calls differs from registration, which does not matter because removal is by id.
        registry.UnregisterMenu("Pit.Studio.Web.Edit.Add.Edge");
        registry.UnregisterMenu("Pit.Studio.Web.Edit.Add.Route");
        registry.UnregisterMenu("Pit.Studio.Web.Edit.Add.Action");
        registry.UnregisterMenu("Pit.Studio.Web.Edit.Add.ContextMenu");
        registry.UnregisterMenu("Pit.Studio.Web.Edit.Add.ContextMenuItem");
        registry.UnregisterMenu("Pit.Studio.Web.Edit.Add.ListView");
        registry.UnregisterMenu("Pit.Studio.Web.Edit.Add.Column");
        
        registry.UnregisterMenu("Pit.Studio.Web.Edit.Add.Form");
        registry.UnregisterMenu("Pit.Studio.Web.Edit.Add.Section");
        registry.UnregisterMenu("Pit.Studio.Web.Edit.Add.Field");
        registry.UnregisterMenu("Pit.Studio.Web.Edit.Add.TabBar");
        registry.UnregisterMenu("Pit.Studio.Web.Edit.Add.Tab");
        
        registry.UnregisterMenu("Pit.Studio.Web.Edit.Add.Wizard");
        registry.UnregisterMenu("Pit.Studio.Web.Edit.Add.Page");
        
        registry.UnregisterMenu("Pit.Studio.Web.Edit.Add.ViewButton");
        registry.UnregisterMenu("Pit.Studio.Web.Edit.Add.KanbanView");
        registry.UnregisterMenu("Pit.Studio.Web.Edit.Add.GanttView");
        registry.UnregisterMenu("Pit.Studio.Web.Edit.Add.MatrixView");
        registry.UnregisterMenu("Pit.Studio.Web.Edit.Add.TimelineView");
        registry.UnregisterMenu("Pit.Studio.Web.Edit.Add.SchedulerView");
        registry.UnregisterMenu("Pit.Studio.Web.Edit.Add.RecurrenceView");
        registry.UnregisterMenu("Pit.Studio.Web.Edit.Add.Note");
    }
}
