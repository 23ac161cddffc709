/*
 * Holds the string keys for the web editors, property templates and commands, and the file
 * extensions for projects, workflows, menus and cockpits, grouped in nested classes.
 */
namespace solroFen.Studio.Web.Contract;

/// <summary>
/// Every member is a const, so its value is copied into each calling assembly at compile time;
/// changing a value means rebuilding those callers, or they keep the old string.
/// </summary>
public class WebConstants
{
    /// <summary>
    /// Editor identifiers use a different prefix from the template and command keys below, so a
    /// lookup must use the exact constant rather than a built-up string.
    /// </summary>
    public class Editors
    {
        public const string Cockpit = "solroFen.Studio.Web.CockpitEditor";
        public const string Menu = "solroFen.Studio.Web.MenuEditor";
        public const string Workflow = "solroFen.Studio.Web.WorkflowEditor";
    }

    /// <summary>
    /// Keys for property templates: one for action types and one for icon references.
    /// </summary>
    public class PropertyTemplates
    {
        public const string ActionType = "Pit.Studio.Web.ActionTypeTemplate";
        public const string IconReference = "Pit.Studio.Web.IconReferenceTemplate";
    }

    /// <summary>
    /// Many keys share a name with a creation method on the manager interfaces, such as
    /// CreateTeaser or CreateKanbanView, but a constant is only a key string and invokes nothing
    /// itself.
    /// </summary>
    public class Commands
    {
        public const string CreateEdge = "Pit.Studio.Web.CreateEdge";
        public const string CreateWorkflow = "Pit.Studio.Web.CreateWorkflowFile";
        /// <summary>
        /// CreateCockpit and CreateMenu use a Project segment in their keys, while the other
        /// commands use Web; any match against these keys has to be exact.
        /// </summary>
        public const string CreateCockpit = "Pit.Studio.Project.CreateCockpitFile";
        public const string CreateMenu = "Pit.Studio.Project.CreateMenuFile";
        public const string CreateTeaser = "Pit.Studio.Web.CreateTeaser";
        public const string CreateChartButton = "Pit.Studio.Web.CreateChartButton";
        public const string CreateTileGroup = "Pit.Studio.Web.CreateTileGroup";
        public const string CreateTile = "Pit.Studio.Web.CreateTile";
        public const string CreateClassChart = "Pit.Studio.Web.CreateClassChart";
        public const string CreateClassSegment = "Pit.Studio.Web.CreateClassSegment";
        public const string CreateDonutChart = "Pit.Studio.Web.CreateDonutChart";
        public const string CreateDonutSegment = "Pit.Studio.Web.CreateDonutSegment";
        public const string CreateNumericValueChart = "Pit.Studio.Web.CreateNumericValueChart";
        public const string CreateMenuItem = "Pit.Studio.Web.CreateMenuItem";
        public const string CreateFilter = "Pit.Studio.Web.CreateFilter";
        public const string CreateRoute = "Pit.Studio.Web.CreateRoute";
        public const string CreateAction = "Pit.Studio.Web.CreateAction";
        public const string CreateContextMenu = "Pit.Studio.Web.CreateContextMenu";
        public const string CreateContextMenuItem = "Pit.Studio.Web.CreateContextMenuItem";
        public const string CreateList = "Pit.Studio.Web.CreateList";
        public const string CreateColumn = "Pit.Studio.Web.CreateColumn";
        public const string CreateForm = "Pit.Studio.Web.CreateForm";
        public const string CreateSection = "Pit.Studio.Web.CreateSection";
        public const string CreateField = "Pit.Studio.Web.CreateField";
        public const string CreateTabBar = "Pit.Studio.Web.CreateTabBar";
        public const string CreateTab = "Pit.Studio.Web.CreateTab";
        public const string CreateWizard = "Pit.Studio.Web.CreateWizard";
        public const string CreatePage = "Pit.Studio.Web.CreatePage";
        public const string CreateViewButton = "Pit.Studio.Web.CreateViewButton";
        public const string CreateKanbanView = "Pit.Studio.Web.CreateKanbanView";
        public const string CreateGanttView = "Pit.Studio.Web.CreateGanttView";
        public const string CreateMatrixView = "Pit.Studio.Web.CreateMatrixView";
        public const string CreateTimelineView = "Pit.Studio.Web.CreateTimelineView";
        public const string CreateSchedulerView = "Pit.Studio.Web.CreateSchedulerView";
        public const string CreateRecurrenceView = "Pit.Studio.Web.CreateRecurrenceView";
        public const string CreateNote = "Pit.Studio.Web.CreateNote";
    }

    /// <summary>
    /// Each extension includes the leading dot, the same form Path.GetExtension returns, so no dot
    /// needs to be added before comparing.
    /// </summary>
    public const string ProjectFileExtension = ".psproj";
    public const string WorkflowFileExtension = ".swf";
    public const string MenuFileExtension = ".smn";
    public const string CockpitFileExtension = ".scp";
}
