/*
 * Obsolete stored route naming a workflow, view, tab, cockpit and landing page, all null unless
 * set. EndpointData holds the same names plus view and form flags.
 */
namespace solroFen.Studio.Web.FileStorage.DataClasses;

[Obsolete("This class is deprecated since version 2.5. It will be removed in Version 2.11. Use the new class EndpointData instead.")]
public class LegacyRouteData
{
    public string WorkflowName { get; set; }
    
    public string ViewName { get; set; }
    
    public string TabName { get; set; }
    
    public string CockpitName { get; set; }

    public string LandingPageName { get; set; }
}
