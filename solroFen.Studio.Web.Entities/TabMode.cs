namespace solroFen.Studio.Web.Entities;

/// <summary>
/// What a tab or wizard page shows. Stored as a number.
/// </summary>
public enum TabMode
{
    /// <summary>
    /// A form of the entity of the tab bar or wizard.
    /// </summary>
    ShowForm = 0,

    /// <summary>
    /// A list of the entities in the child list attribute.
    /// </summary>
    ShowList = 1,

    // Other names of the same modes.
    Form = ShowForm,
    None = ShowForm,
    Custom = ShowForm,

    List = ShowList,
    TableView = ShowList,
    DetailView = ShowList,
    AttributeGroup = ShowList,
    Object = ShowList,
    Children = ShowList
}
