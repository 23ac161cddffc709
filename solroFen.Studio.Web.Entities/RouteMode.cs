namespace solroFen.Studio.Web.Entities;

/// <summary>
/// How a route opens its endpoint. Stored as a number, so new values go at the end.
/// </summary>
public enum RouteMode
{
    /// <summary>
    /// Opens the endpoint.
    /// </summary>
    Route = 0,
    /// <summary>
    /// Creates a new entity in the endpoint; takes default values.
    /// </summary>
    CreateEntity = 1,
    CreateEntityAndCommit = 2,
    CreateEntityAndNavigate = 3,
    CreateEntityCommitAndNavigate = 4,
    /// <summary>
    /// Creates a new entity and assigns it to the selected one; takes default values and needs a
    /// list.
    /// </summary>
    CreateAndAssignEntity = 5,
    RouteToUserEntity = 6,
    /// <summary>
    /// Opens the entity that the handle attribute of the selected entity refers to; needs a list.
    /// </summary>
    RouteToHandle = 7,

    // Other names of the same modes.
    None = Route,
    Undefined = Route,
    Edge = Route,
    Incoming = Route,

    Handle = RouteToHandle,
    CreateInstance = RouteToHandle,
    NoRoute = RouteToHandle,
    Delete = RouteToHandle,
    New = RouteToHandle,
    Dialog = RouteToHandle,
    Redirect = RouteToHandle,
    namedProject = RouteToHandle,
    Custom = RouteToHandle,
    LoadWorkflow = RouteToHandle,

    ModalDialog2 = CreateEntity,
    ChangeRouteCurrent = CreateEntity,
    NewWindow = CreateEntity,
    Reset = CreateEntity,
    ExecuteWithPrompt = CreateEntity,
    ExecuteProcedure = CreateEntity,
    NewForm = CreateEntity,
    AutoComplete = CreateEntity,
    Reference = CreateEntity,
    Create = CreateEntity,
    EntityCreation = CreateEntity,
    CreateNewObject = CreateEntity,
    Wizard = CreateEntity,

    Display = CreateEntityAndCommit,
    EntityCreationUpload = CreateEntityAndCommit,
    SearchObject = CreateEntityAndCommit,
    Process = CreateEntityAndCommit,
    CopyEntity = CreateEntityAndCommit,
    LinkTo = CreateEntityAndCommit,

    View = CreateEntityAndNavigate,
    EntityCreationWithActivation = CreateEntityAndNavigate,
    GoToTreeNode = CreateEntityAndNavigate,
    Query = CreateEntityAndNavigate,
    UpdateEntity = CreateEntityAndNavigate,
    RouteWithPrefix = CreateEntityAndNavigate,

    Copy = CreateEntityCommitAndNavigate,
    EntityCreationAssociationWithHold = CreateEntityCommitAndNavigate,
    CreateNewRowAndGoToSortedPosition = CreateEntityCommitAndNavigate,
    Processes = CreateEntityCommitAndNavigate,
    UpdateEntityFixedParams = CreateEntityCommitAndNavigate,
    LinkToWithPrefix = CreateEntityCommitAndNavigate,

    ModalDialog = CreateAndAssignEntity,
    ChangeRouteNew = CreateAndAssignEntity,
    SameWindow = CreateAndAssignEntity,
    ResetNewWorkflow = CreateAndAssignEntity,
    ShowPrompt = CreateAndAssignEntity,
    ShowDialog = CreateAndAssignEntity,
    Modification = CreateAndAssignEntity,
    Form = CreateAndAssignEntity,
    DialogForm = CreateAndAssignEntity,
    inheritParentProject = CreateAndAssignEntity,
    DynamicSearch = CreateAndAssignEntity,
    Catalog = CreateAndAssignEntity,
    IframeRender = CreateAndAssignEntity,
    EntityCreationAssociation = CreateAndAssignEntity,
    Edit = CreateAndAssignEntity,
    ChooseRelatedObject = CreateAndAssignEntity,
    Queries = CreateAndAssignEntity,
    CopyEntityAndCustomizeName = CreateAndAssignEntity,
    RoutePageToWithPrefix = CreateAndAssignEntity
}
