/*
 * Stored cockpit: a teaser, a version string and its widgets. Teaser and version start null, and
 * widgets start as an empty list.
 */
using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class CockpitData : EntityData
{
    public TeaserData Teaser { get; set; }
    
    public string Version { get; set; }
    
    public List<WidgetData> Widgets { get; set; } = new();
}
