/*
 * Copies the same seven endpoint fields one-for-one between Endpoint and EndpointData, so a loaded
 * endpoint saves back unchanged. Null maps to null in both directions, which lets an absent route
 * or endpoint stay absent rather than become an empty object.
 */
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.Parsing
{
    internal class EndpointParser
    {
        internal Endpoint LoadEndpoint(EndpointData endpoint)
        {
            if (endpoint == null) return null;

            return new Endpoint
            {
                WorkflowName = endpoint.WorkflowName,
                ViewName = endpoint.ViewName,
                TabName = endpoint.TabName,
                CockpitName = endpoint.CockpitName,
                LandingPageName = endpoint.LandingPageName,
                PointsToView = endpoint.PointsToView,
                PointsToForm = endpoint.PointsToForm
            };
        }

        internal EndpointData SaveEndpoint(Endpoint endpoint)
        {
            if (endpoint == null) return null;

            return new EndpointData
            {
                WorkflowName = endpoint.WorkflowName,
                ViewName = endpoint.ViewName,
                TabName = endpoint.TabName,
                CockpitName = endpoint.CockpitName,
                LandingPageName = endpoint.LandingPageName,
                PointsToView = endpoint.PointsToView,
                PointsToForm = endpoint.PointsToForm
            };
        }
    }
}
