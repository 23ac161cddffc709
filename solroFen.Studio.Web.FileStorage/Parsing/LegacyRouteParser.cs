/*
 * Translates between the Endpoint model and LegacyRouteData. It copies the workflow, view, tab,
 * cockpit and landing page names one to one in each direction.
 */
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.Parsing;

[System.Obsolete("This class is deprecated since version 2.5. It will be removed in Version 2.11. Use the new class EndpointParser instead.")]
internal class LegacyRouteParser
{
    /// <summary>
    /// A null route yields null, not an empty Endpoint. Every other input produces an Endpoint with
    /// all five names copied as they are, including null names.
    /// </summary>
    internal Endpoint LoadEndpoint(LegacyRouteData route)
    {
        if (route == null)
            return null;
        
        var result = new Endpoint
        {
            WorkflowName = route.WorkflowName,
            ViewName = route.ViewName,
            TabName = route.TabName,
            CockpitName = route.CockpitName,
            LandingPageName = route.LandingPageName
        };
        return result;
    }
    
    /// <summary>
    /// Null maps to null here as well, matching LoadEndpoint, so a missing endpoint stays missing
    /// when written back.
    /// </summary>
    internal LegacyRouteData SaveEndpoint(Endpoint endpoint)
    {
        if (endpoint == null)
            return null;
        
        return new LegacyRouteData
        {
            WorkflowName = endpoint.WorkflowName,
            ViewName = endpoint.ViewName,
            TabName = endpoint.TabName,
            CockpitName = endpoint.CockpitName,
            LandingPageName = endpoint.LandingPageName
        };
    }
}
