namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// How the view reached through a control edge or route is shown. Stored as an int, so the order
/// is fixed: the export writes "master", "detail", "full" and "modal".
/// </summary>
public enum DisplayMode
{
    Master,
    Detail,
    FullView,
    Modal,
}
