namespace solroFen.Studio.Web.Entities;

/// <summary>
/// Stored by name and exported in lower case ("static", "attribute"), so the first name of each
/// value is the one written.
/// </summary>
public enum TitleElementType
{
    /// <summary>
    /// A fixed text.
    /// </summary>
    Static = 0,

    /// <summary>
    /// The value of an attribute of the bound entity.
    /// </summary>
    Attribute = 1,

    // Other names of the same types.
    StaticText = Static,
    Text = Static,
    String = Static,
    Icon = Static,

    BindingAttribute = Attribute
}
