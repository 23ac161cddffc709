namespace solroFen.Studio.Web.Entities;

/// <summary>
/// How the web client shows messages to the user. Stored as a number.
/// </summary>
public enum NotificationType
{
    Toast = 0,
    Dialog = 1,

    Modal = Dialog
}
