/*
 * Holds public string constants naming icons, so callers can write a compile-time name such as
 * Icons.Save instead of a literal such as "SaveIcon". Each value is the field's own name with
 * "Icon" appended, except CssClass, whose value begins "CSS" in capitals. The class has no
 * instance state and no methods, and it does not turn a key into an image. Callers only read the
 * constants.
 */
namespace solroFen.Studio.Core.Contract;

/// <summary>
/// The class is neither static nor sealed, so it can be instantiated or derived from, but an
/// instance adds nothing: every member is a const, which C# treats as static and reads through the
/// type name. Because const values are copied into each assembly that uses them at compile time,
/// changing a value here only reaches another assembly when that assembly is rebuilt.
/// </summary>
public class Icons
{
    /// <summary>
    /// The field name and its value share the same lowercase "x64" spelling, so this key starts
    /// with a lowercase letter while every other key here starts with a capital.
    /// </summary>
    public const string x64 = "x64Icon";

    public const string Action = "ActionIcon";

    public const string Add = "AddIcon";

    public const string AddItem = "AddItemIcon";

    public const string AddFile = "AddFileIcon";

    public const string Alert = "AlertIcon";

    public const string And = "AndIcon";

    public const string Attribute = "AttributeIcon";

    public const string AttributeExtension = "AttributeExtensionIcon";

    public const string Authentication = "AuthenticationIcon";

    public const string Back = "BackIcon";

    public const string BarChart = "BarChartIcon";

    public const string BarChartSegment = "BarChartSegmentIcon";

    public const string Binding = "BindingIcon";

    public const string Bold = "BoldIcon";

    public const string BoolAttribute = "BoolAttributeIcon";

    public const string Button = "ButtonIcon";

    public const string Calendar = "CalendarIcon";

    public const string Call = "CallIcon";

    public const string Case = "CaseIcon";

    public const string Cell = "CellIcon";

    public const string CheckBox = "CheckBoxIcon";

    public const string Class = "ClassIcon";

    public const string ClassExtension = "ClassExtensionIcon";

    public const string ClearWindowContent = "ClearWindowContentIcon";

    public const string CloseProject = "CloseProjectIcon";

    public const string Cockpit = "CockpitIcon";

    public const string CockpitFile = "CockpitFileIcon";

    public const string Code = "CodeIcon";

    public const string CollapseAll = "CollapseAllIcon";

    public const string Color = "ColorIcon";

    public const string ColorAttribute = "ColorAttributeIcon";

    public const string Column = "ColumnIcon";

    public const string Connect = "ConnectIcon";

    public const string ContextMenu = "ContextMenuIcon";

    public const string Copy = "CopyIcon";

    public const string CustomAction = "CustomActionIcon";

    public const string Cut = "CutIcon";
    
    /// <summary>
    /// This is the one entry whose value does not copy its field name: the field is CssClass but
    /// the value starts "CSSClass". Code that builds a key by appending "Icon" to the name
    /// "CssClass" gets "CssClassIcon", and an ordinal string comparison will not match it to this
    /// value. Use the constant instead of rebuilding the string.
    /// </summary>
    public const string CssClass = "CSSClassIcon";

    public const string DataEdge = "DataEdgeIcon";

    public const string DateAttribute = "DateAttributeIcon";

    public const string DateTimeAttribute = "DateTimeAttributeIcon";

    public const string DefaultValue = "DefaultValueIcon";

    public const string Delete = "DeleteIcon";

    public const string Detail = "DetailIcon";

    public const string Domain = "DomainIcon";

    public const string DonutChart = "DonutChartIcon";

    public const string DonutSegment = "DonutSegmentIcon";

    public const string DropdownAttribute = "DropdownAttributeIcon";

    public const string Dynamic = "DynamicIcon";

    public const string Edge = "EdgeIcon";

    public const string Edit = "EditIcon";

    public const string EditAttribute = "EditAttributeIcon";

    public const string EditEntity = "EditEntityIcon";

    public const string EditString = "EditStringIcon";

    public const string Ellipsis = "EllipsisIcon";

    public const string Email = "EmailIcon";

    public const string Empty = "EmptyIcon";

    public const string EntityAttribute = "EntityAttributeIcon";

    public const string Equality = "EqualityIcon";

    public const string Error = "ErrorIcon";

    /// <summary>
    /// ErrorOverlay is one of four "…Overlay" keys. The others are InformationOverlay, ValidOverlay
    /// and WarningOverlay, and each of the four has a plain key beside it (Error, Information,
    /// Valid, Warning). A new status key may need both forms if callers expect the pair.
    /// </summary>
    public const string ErrorOverlay = "ErrorOverlayIcon";

    public const string Exclude = "ExcludeIcon";

    public const string ExistsInCollection = "ExistsInCollectionIcon";

    public const string Export = "ExportIcon";

    public const string Extension = "ExtensionIcon";

    public const string FaultyProject = "FaultyProjectIcon";

    public const string Field = "FieldIcon";

    public const string File = "FileIcon";

    public const string FileAttribute = "FileAttributeIcon";

    public const string Filter = "FilterIcon";

    public const string FindEntity = "FindEntityIcon";

    public const string Folder = "FolderIcon";

    public const string Form = "FormIcon";

    /// <summary>
    /// Full, Empty and Multiple are short, general names whose values are just the name plus
    /// "Icon". When renaming a field, change its value too, or the field name and the string it
    /// stands for will no longer match.
    /// </summary>
    public const string Full = "FullIcon";

    public const string Function = "FunctionIcon";

    public const string Gantt = "GanttIcon";

    public const string GetAttribute = "GetAttributeIcon";

    public const string GetEntity = "GetEntityIcon";

    public const string Greater = "GreaterIcon";

    public const string Grid = "GridIcon";

    public const string Height = "HeightIcon";

    public const string Help = "HelpIcon";

    public const string HelpOutline = "HelpOutlineIcon";

    public const string Hide = "HideIcon";

    public const string Highlight = "HighlightIcon";

    public const string Header = "HeaderIcon";

    public const string HtmlAttribute = "HtmlAttributeIcon";

    public const string HtmlFile = "HtmlFileIcon";

    public const string Image = "ImageIcon";

    public const string ImageCircular = "ImageCircularIcon";

    public const string Import = "ImportIcon";

    public const string Information = "InformationIcon";
    public const string InformationOverlay = "InformationOverlayIcon";

    public const string Invalid = "InvalidIcon";

    public const string Kanban = "KanbanIcon";

    public const string Key = "KeyIcon";

    public const string Label = "LabelIcon";

    public const string Less = "LessIcon";

    public const string List = "ListIcon";

    public const string ListAttribute = "ListAttributeIcon";

    public const string Lock = "LockIcon";

    public const string LogFile = "LogFileIcon";

    public const string Matrix = "MatrixIcon";

    /// <summary>
    /// The entries are mostly but not strictly alphabetical. Master follows Matrix here, and other
    /// pairs are out of order elsewhere: Cut and CssClass, Highlight and Header, Pin and Phone,
    /// SelectAll and Section, SyncWithDocument and SvgFile. Order has no effect on behaviour, so a
    /// new entry can go anywhere in the class.
    /// </summary>
    public const string Master = "MasterIcon";

    public const string Menu = "MenuIcon";

    public const string MenuFile = "MenuFileIcon";

    public const string MenuItem = "MenuItemIcon";

    public const string Mermaid = "MermaidIcon";

    public const string Message = "MessageIcon";

    public const string Microphone = "MicrophoneIcon";

    public const string MobileProject = "MobileProjectIcon";

    public const string Modal = "ModalIcon";

    public const string Multiple = "MultipleIcon";

    public const string Negate = "NegateIcon";

    public const string Network = "NetworkIcon";

    public const string NewEntity = "NewEntityIcon";

    public const string NewFolder = "NewFolderIcon";

    public const string NewProject = "NewProjectIcon";

    public const string NumberAttribute = "NumberAttributeIcon";

    public const string Open = "OpenIcon";

    public const string OpenedFolder = "OpenedFolderIcon";

    public const string OpenProject = "OpenProjectIcon";

    public const string Or = "OrIcon";

    public const string Page = "PageIcon";

    public const string Paste = "PasteIcon";

    public const string Pin = "PinIcon";

    public const string Phone = "PhoneIcon";

    public const string Placement = "PlacementIcon";

    public const string Port = "PortIcon";

    public const string Print = "PrintIcon";

    public const string Project = "ProjectIcon";

    public const string Properties = "PropertiesIcon";

    public const string Rating = "RatingIcon";

    public const string Recurrence = "RecurrenceIcon";

    public const string Redo = "RedoIcon";

    public const string Remove = "RemoveIcon";

    public const string Required = "RequiredIcon";

    public const string Route = "RouteIcon";

    public const string Row = "RowIcon";

    /// <summary>
    /// Save and SaveAll are separate keys with separate values. C# also lets two consts hold the
    /// same string, so a duplicated value would compile without error and give two names to one
    /// icon key. Check that a new value is unique before adding it.
    /// </summary>
    public const string Save = "SaveIcon";

    public const string SaveAll = "SaveAllIcon";

    public const string ScanCode = "ScanCodeIcon";

    public const string Scheduler = "SchedulerIcon";

    public const string Script = "ScriptIcon";

    public const string Search = "SearchIcon";

    public const string Select = "SelectIcon";

    public const string SelectAll = "SelectAllIcon";

    public const string Section = "SectionIcon";

    public const string Settings = "SettingsIcon";

    public const string Signature = "SignatureIcon";

    public const string Solution = "SolutionIcon";

    public const string Sort = "SortIcon";

    public const string SortField = "SortFieldIcon";

    public const string StaticText = "StaticTextIcon";

    public const string Stretch = "StretchIcon";

    public const string StringAttribute = "StringAttributeIcon";

    public const string Success = "SuccessIcon";

    public const string Sync = "SyncIcon";

    public const string SyncDatabase = "SyncDatabaseIcon";

    public const string SyncWithDocument = "SyncWithDocumentIcon";

    public const string SvgFile = "SvgFileIcon";

    public const string Switch = "SwitchIcon";

    public const string Tab = "TabIcon";

    public const string TabBar = "TabBarIcon";

    public const string TableView = "TableViewIcon";

    public const string Template = "TemplateIcon";

    public const string TextArea = "TextAreaIcon";

    public const string TileGroup = "TileGroupIcon";

    public const string Time = "TimeIcon";

    public const string TimeAttribute = "TimeAttributeIcon";

    public const string Timeline = "TimelineIcon";

    public const string Toolbox = "ToolboxIcon";

    public const string Translation = "TranslationIcon";

    public const string TreeView = "TreeViewIcon";

    public const string Type = "TypeIcon";

    public const string UnderConstruction = "UnderConstructionIcon";

    public const string Undo = "UndoIcon";

    public const string Unpin = "UnpinIcon";

    public const string Url = "UrlIcon";

    public const string User = "UserIcon";

    public const string Valid = "ValidIcon";

    public const string ValidOverlay = "ValidOverlayIcon";

    public const string Warning = "WarningIcon";

    public const string WarningOverlay = "WarningOverlayIcon";

    public const string Web = "WebIcon";

    public const string WebProject = "WebProjectIcon";

    public const string Width = "WidthIcon";

    public const string Wizard = "WizardIcon";

    public const string WordWrap = "WordWrapIcon";

    public const string Workflow = "WorkflowIcon";

    /// <summary>
    /// This is the last constant. A new entry needs only a public const string with a unique value.
    /// Since consts are compiled into their callers, an added key is visible to other assemblies as
    /// soon as they are rebuilt against this one.
    /// </summary>
    public const string WorkflowFile = "WorkflowFileIcon";
}
