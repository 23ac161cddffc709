namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// Layout of the items of a list. Stored as an int. None exports no template.
/// </summary>
public enum ListTemplateType
{
    None,
    Basic,
    Normal,
    EmphasizedTitle,
    Vertical,
    InfoTextLabels,
    InfoTextFull2Lines,
    Rounded,
}
