namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// Stored as an int. List selects an entity from the entities of an attribute; Reference shows the
/// entities of a reference attribute. Selection and Relationship (ListParser) and ReferenceList
/// (the older ListViewParser) are other names of the same two modes.
/// </summary>
public enum ListMode
{
    List,
    Reference,
    Selection = List,
    Relationship = Reference,
    ReferenceList = Reference,
}
