namespace solroFen.Studio.Web.Entities;

/// <summary>
/// What an action of a menu item, tile or chart button does. Stored by name in menu and cockpit
/// files, so the first name of each value is the one written; the other names read the same value.
/// </summary>
public enum ActionType
{
    /// <summary>
    /// Navigates to an endpoint (workflow view, tab, cockpit or landing page).
    /// </summary>
    Route = 0,

    /// <summary>
    /// Runs a command of the web client (url, function, ...), chosen by the action mode.
    /// </summary>
    Internal = 1,

    Web = Route,
    Navigation = Route,
    Endpoint = Route,
    RouteToWorkflow = Route,
    EnterWorkflow = Route,
    URL = Route,
    CreateEntity = Route,

    Action = Internal,
    Ruleset = Internal,
    Client = Internal,
    Command = Internal,
    InternalFunction = Internal,
    Triggered = Internal,
    Execute = Internal,
    OpenSolutionEntity = Internal,
    Process = Internal,
    Quit = Internal
}
