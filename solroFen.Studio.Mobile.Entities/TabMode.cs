namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// What a tab or page shows. Stored as an int. Attribute shows the entities of the child list
/// and gives the tab or page an output; FormReference shows the entity of the tab bar or wizard
/// itself. Separated (tabs) and Overview (pages) are the names the managers give FormReference.
/// </summary>
public enum TabMode
{
    Attribute,
    FormReference,
    Separated = FormReference,
    Overview = FormReference,
}
