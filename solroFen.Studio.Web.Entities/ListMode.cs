namespace solroFen.Studio.Web.Entities;

/// <summary>
/// What a list is used for. Stored as a number.
/// </summary>
public enum ListMode
{
    /// <summary>
    /// A list that shows the entities and can lead on to other views.
    /// </summary>
    ShowList = 0,

    /// <summary>
    /// A list to pick an entity from, e.g. the reference picker of a field or column.
    /// </summary>
    SelectEntity = 1,

    // Other names of the same modes.
    ChildSelectionList = ShowList,
    SQL = ShowList,

    Select = SelectEntity,
    SelectList = SelectEntity,
    Picker = SelectEntity,
    ReferencePicker = SelectEntity,
    Columnchooser = SelectEntity,
    Catalog = SelectEntity,
    Advanced = SelectEntity
}
