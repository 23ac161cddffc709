namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// How the user can work with a field. Stored as an int. Default is an ordinary editable field;
/// ReadOnly came after the older files that kept read-only as a separate flag, so it follows the
/// other values. Readonly is the name the older parser uses.
/// </summary>
public enum UserInteraction
{
    Default,
    Required,
    Label,
    Calculated,
    ReadOnly,
    Readonly = ReadOnly,
}
