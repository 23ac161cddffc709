namespace solroFen.Studio.Web.Entities;

/// <summary>
/// The command of an internal action. Stored as a number, so new values go at the end. The
/// converter to the web client's strings lists the values that have a client mode.
/// </summary>
public enum ActionMode
{
    None = 0,
    SaveEntity = 1,
    Upload = 2,
    GetDataEntity = 3,
    AssignEntity = 4,
    /// <summary>
    /// Calls the function given by the class formula.
    /// </summary>
    CallFunction = 5,
    /// <summary>
    /// Calls the function given by the class formula and handles its result.
    /// </summary>
    CallFunctionWithHandler = 6,
    ShowFile = 7,
    ExportEntityList = 8,
    LogOut = 9,
    /// <summary>
    /// Opens the address.
    /// </summary>
    Url = 10,
    CloseModalDialog = 11,

    // Other names of the same commands.
    Refresh = None,
    ConnectDatabase = None,
    ApiCallDelete = None,
    Log = None,
    Workflow = None,
    Trigger = None,
    CallMethod = None,

    Save = SaveEntity,
    Submit = SaveEntity,
    Create = Upload,
    Delete = GetDataEntity,
    Display = GetDataEntity,
    Browse = AssignEntity,
    SelectOne = AssignEntity,
    Edit = ExportEntityList,
    SelectMultiple = ExportEntityList,
    CustomCommand = ShowFile,
    Add = ShowFile,
    Remove = CloseModalDialog,

    InternalFormula = CallFunction,
    Formula = CallFunction,
    OnlinePropertyEditor = CallFunction,
    IsExecutedInternally = CallFunction,
    Back = CallFunction,
    CopyToClipboard = CallFunction,
    ClassFormula = CallFunction,
    CallClassMethod = CallFunction,
    ExecutionWithValidation = CallFunction,
    NativeFunctionFromFormula = CallFunction,
    Request = CallFunction,

    JsonScreenFormula = CallFunctionWithHandler,
    Class = CallFunctionWithHandler,
    ExternalClass = CallFunctionWithHandler,
    IsExecutedExternally = CallFunctionWithHandler,
    ExecuteClass = CallFunctionWithHandler,
    OpenFileExplorer = CallFunctionWithHandler,
    ClassFormulaInNewWindow = CallFunctionWithHandler,
    CallMethodHandlingResult = CallFunctionWithHandler,
    ExecutionWithValidationWithRelations = CallFunctionWithHandler,
    NativeFunctionFromFormulaWithResultHandler = CallFunctionWithHandler,

    Internal = Url,
    URL = Url,
    CheckUrl = Url,
    OpenUrl = Url,
    CallJavaScript = Url,
    Page = Url,
    View = Url,
    WebControl = Url,
    DynamicFileCreation = Url,
    LaunchRuntime = Url,
    InterpretAddress = Url,
    CallUrl = Url,
    SystemFunction = Url,
    RedirectUrl = Url,
    ExecutionOnly = Url,
    OpenCustomPropertiesWindow = Url,
    Cockpit = Url
}
