namespace solroFen.Studio.Web.Entities;

/// <summary>
/// The Bootstrap style of a button. Stored by name, so the first name of each value is the one
/// written; the other names read the same value.
/// </summary>
public enum ButtonClass
{
    None = 0,
    Primary,
    Secondary,
    Success,
    Danger,
    Warning,
    Info,
    Light,
    Dark,
    PrimaryOutline,
    SecondaryOutline,
    SuccessOutline,
    DangerOutline,
    WarningOutline,
    InfoOutline,
    LightOutline,
    DarkOutline,

    OutlinePrimary = PrimaryOutline,
    OutlineSecondary = SecondaryOutline,
    OutlineSuccess = SuccessOutline,
    OutlineDanger = DangerOutline,
    OutlineWarning = WarningOutline,
    OutlineInfo = InfoOutline,
    OutlineLight = LightOutline,
    OutlineDark = DarkOutline
}
