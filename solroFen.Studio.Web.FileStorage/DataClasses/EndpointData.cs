/*
 * Stored target naming a workflow, view, tab, cockpit and landing page, with flags telling whether
 * it points to a view or a form.
 */
namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class EndpointData
{
    public string WorkflowName { get; set; }
    
    public string ViewName { get; set; }
    
    public string TabName { get; set; }
    
    public string CockpitName { get; set; }

    public string LandingPageName { get; set; }

    public bool PointsToView { get; set; }

    public bool PointsToForm { get; set; }
}
