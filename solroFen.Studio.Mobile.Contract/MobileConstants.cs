/*
 * Collects shared string constants for the mobile studio: file extensions, an editor identifier,
 * button names and command identifiers. Every member is a const string, so C# copies each value
 * into any assembly that references it at build time. Changing a value therefore needs those
 * assemblies rebuilt, and it changes what every user of that value matches against.
 */
namespace solroFen.Studio.Mobile.Contract;

/// <summary>
/// A non-static class used only as a container; its nested classes group the constants by purpose
/// and add no behaviour.
/// </summary>
public class MobileConstants
{
    /// <summary>
    /// The file extension for project files
    /// </summary>
    public const string ProjectFileExtension = ".pmproj";
        
    /// <summary>
    /// The file extension for workflow files
    /// </summary>
    public const string WorkflowFileExtension = ".mwf";

    /// <summary>
    /// The single editor id uses the same dotted prefix as every command id below.
    /// </summary>
    public class Editors
    {
        public const string Workflow = "Pit.Studio.Mobile.WorkflowEditor";
    }

    /// <summary>
    /// Button names are bare words without the dotted prefix, and each value is identical to its
    /// field name.
    /// </summary>
    public class Buttons
    {
        public const string Scan = "Scan";
        public const string Search = "Search";
        public const string List = "List";
        public const string Create = "Create";
    }

    /// <summary>
    /// Each command id is the dotted prefix followed by a suffix, and every suffix equals its field
    /// name except AddNewWorkflow's. That makes most ids easy to trace from field to string and
    /// back.
    /// </summary>
    public class Commands
    {
        /// <summary>
        /// The value ends in AddNewWorkflowFile while the field is AddNewWorkflow, so searching for
        /// the field name's text will not find this string.
        /// </summary>
        public const string AddNewWorkflow = "Pit.Studio.Mobile.AddNewWorkflowFile";
            
        /// <summary>
        /// There is one command per edge kind, matching the separate control edge and data edge
        /// manager interfaces.
        /// </summary>
        public const string CreateControlEdge = "Pit.Studio.Mobile.CreateControlEdge";
        public const string CreateDataEdge = "Pit.Studio.Mobile.CreateDataEdge";

        public const string CreateIf = "Pit.Studio.Mobile.CreateIf";
            
        /// <summary>
        /// CreateCase sits with the switch commands because ICaseManager creates a case from a
        /// SwitchAction.
        /// </summary>
        public const string CreateSwitch = "Pit.Studio.Mobile.CreateSwitch";
        public const string CreateSwitchOnAttributeAction = "Pit.Studio.Mobile.CreateSwitchOnAttributeAction";
        public const string CreateCase = "Pit.Studio.Mobile.CreateCase";
        public const string CreateRoute = "Pit.Studio.Mobile.CreateRoute";
            
        /// <summary>
        /// CreateSetter sits beside the entity commands. Setters are created through
        /// IAttributeValueActionManager, which binds the action to a domain class first.
        /// </summary>
        public const string CreateCreateEntity = "Pit.Studio.Mobile.CreateCreateEntity";
        public const string CreateEditEntity = "Pit.Studio.Mobile.CreateEditEntity";
        public const string CreateSetter = "Pit.Studio.Mobile.CreateSetter";
            
        public const string CreateFindEntity = "Pit.Studio.Mobile.CreateFindEntity";

        public const string CreateAccessEntity = "Pit.Studio.Mobile.CreateAccessEntity";
        public const string CreateAccessAttribute = "Pit.Studio.Mobile.CreateAccessAttribute";

        public const string CreateEquals = "Pit.Studio.Mobile.CreateEquals";
        public const string CreateNegate = "Pit.Studio.Mobile.CreateNegate";
            
        public const string CreateContainsItem = "Pit.Studio.Mobile.CreateContainsItem";

        public const string CreateLess = "Pit.Studio.Mobile.CreateLess";
        public const string CreateGreater = "Pit.Studio.Mobile.CreateGreater";
            
        public const string CreateOr = "Pit.Studio.Mobile.CreateOr";
        public const string CreateAnd = "Pit.Studio.Mobile.CreateAnd";

        public const string CreateFieldDynamic = "Pit.Studio.Mobile.CreateFieldDynamic";
        /// <summary>
        /// CreateFormatString pairs with IFormatTextManager.CreateString, which adds a string to an
        /// existing FormatText rather than to a workflow.
        /// </summary>
        public const string CreateFormatText = "Pit.Studio.Mobile.CreateFormatText";
        public const string CreateFormatString = "Pit.Studio.Mobile.CreateFormatString";
            
        public const string CreateAddFile = "Pit.Studio.Mobile.CreateAddFile";

        public const string CreateSyncDatabase = "Pit.Studio.Mobile.CreateSyncDatabase";
        public const string CreateScanCode = "Pit.Studio.Mobile.CreateScanCode";
            
        public const string CreateShowMessage = "Pit.Studio.Mobile.CreateShowMessage";
        public const string CreateScript = "Pit.Studio.Mobile.CreateScript";
            
        public const string CreateTileGroup = "Pit.Studio.Mobile.CreateTileGroup";
        public const string CreateTile = "Pit.Studio.Mobile.CreateTile";
            
        public const string CreateList = "Pit.Studio.Mobile.CreateList";
            
        /// <summary>
        /// These three ids follow the form, section and field levels that IFormManager edits, where
        /// a field always lives in a section.
        /// </summary>
        public const string CreateForm = "Pit.Studio.Mobile.CreateForm";
        public const string CreateSection = "Pit.Studio.Mobile.CreateSection";
        public const string CreateField = "Pit.Studio.Mobile.CreateField";
            
        public const string CreateTabBar = "Pit.Studio.Mobile.CreateTabBar";
        public const string CreateTab = "Pit.Studio.Mobile.CreateTab";
            
        public const string CreateWizard = "Pit.Studio.Mobile.CreateWizard";
        public const string CreatePage = "Pit.Studio.Mobile.CreatePage";
            
        /// <summary>
        /// Only the grid and its cells have command ids here; rows, columns and the small layout of
        /// IGridManager have none among these constants.
        /// </summary>
        public const string CreateGrid = "Pit.Studio.Mobile.CreateGrid";
        public const string CreateCell = "Pit.Studio.Mobile.CreateCell";
            
        public const string CreateMenu = "Pit.Studio.Mobile.CreateMenu";
            
        public const string CreateBarChart = "Pit.Studio.Mobile.CreateBarChart";
        public const string CreateDonutChart = "Pit.Studio.Mobile.CreateDonutChart";
            
        public const string CreateImage = "Pit.Studio.Mobile.CreateImage";
            
        public const string CreateTreeView = "Pit.Studio.Mobile.CreateTreeView";
            
        public const string CreateTextView = "Pit.Studio.Mobile.CreateTextView";
        
        public const string CreateSchedulerView = "Pit.Studio.Mobile.CreateSchedulerView";

        /// <summary>
        /// These line up with IDomainManager, where attribute extensions are created for a class
        /// extension rather than directly for a project.
        /// </summary>
        public const string CreateClassExtension = "Pit.Studio.Mobile.CreateClassExtension";
        public const string CreateAttributeExtension = "Pit.Studio.Mobile.CreateAttributeExtension";

        public const string CreateNote = "Pit.Studio.Mobile.CreateNote";

    }
}
