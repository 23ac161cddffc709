/*
 * Stored donut chart segment, adding a value string that is null unless set.
 */
namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class DonutSegmentData : CockpitItemData
{
    public string Value { get; set; }
}
