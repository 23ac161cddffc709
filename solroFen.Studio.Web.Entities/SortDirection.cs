namespace solroFen.Studio.Web.Entities;

/// <summary>
/// Stored by name, so the first name of each value is the one written.
/// </summary>
public enum SortDirection
{
    Ascending = 0,
    Descending = 1,

    Asc = Ascending,
    Desc = Descending
}
