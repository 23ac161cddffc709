/*
 * Maps route data to an Endpoint and back. ViewName corresponds to ItemName and IsView to
 * PointsToView, while WorkflowName is copied unchanged. A null input gives null in both directions
 * instead of an empty object.
 */
using System;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;

namespace solroFen.Studio.Mobile.FileStorage.Parsing
{
    [Obsolete("This class is deprecated since version 2.5. It will be removed in Version 2.11. Use the new class EndpointParser instead.")]
    internal class LegacyRouteParser
    {
        internal Endpoint LoadRoute(LegacyRouteData routeData)
        {
            //check params
            if (routeData == null)
            {
                // A missing route stays missing instead of becoming an Endpoint with empty fields.
                return null;
            }

            //create and return object
            return new Endpoint
            {
                WorkflowName = routeData.WorkflowName,
                ItemName = routeData.ViewName,
                PointsToView = routeData.IsView
            };
        }

        internal LegacyRouteData SaveRoute(Endpoint route)
        {
            //check params
            if (route == null)
            {
                // Likewise, a null endpoint gives no legacy data object.
                return null;
            }

            //create and return object
            return new LegacyRouteData
            {
                WorkflowName = route.WorkflowName,
                ViewName = route.ItemName,
                IsView = route.PointsToView
            };
        }
    }
}
