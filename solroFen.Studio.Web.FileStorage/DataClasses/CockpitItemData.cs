/*
 * Abstract base for stored cockpit parts, adding a title that defaults to empty.
 */
using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.DataClasses;

public abstract class CockpitItemData : EntityData
{
    public string Title { get; set; } = string.Empty;
}
