/*
 * Stored class chart segment naming a binding, an endpoint and a filter file, all null unless set.
 */
namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class ClassChartSegmentData : CockpitItemData
{
    public string Binding { get; set; }

    public EndpointData Endpoint { get; set; }
    
    public string FilterFile { get; set; }
}
