namespace solroFen.Studio.Web.Entities;

/// <summary>
/// Where the target of a route or edge is shown. Stored as a number; the quick menu (popover)
/// is only possible for a target that is a form.
/// </summary>
public enum DisplayMode
{
    /// <summary>
    /// The target replaces the current view.
    /// </summary>
    Default = 0,

    /// <summary>
    /// The target form opens as a quick menu (popover) over the current view.
    /// </summary>
    QuickMenu = 1,

    // Other names of the same modes.
    MasterView = Default,
    Reference = Default,
    Modal = Default,
    Content = Default,
    Form = Default,
    Undefined = Default,

    Popover = QuickMenu,
    PopUp = QuickMenu,
    Plugin = QuickMenu,
    Window = QuickMenu,
    View = QuickMenu,
    Item = QuickMenu,
    PlainHtml = QuickMenu,
    DisplayPerCellWithDialogs = QuickMenu,
    Contextual = QuickMenu
}
