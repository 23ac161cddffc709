/*
 * Groups optional JSON dashboard, landing page, workflow, view and tab objects in one settable
 * container for route import.
 */
using solroFen.Studio.Web.Json;

namespace solroFen.Studio.Web.Import
{
    internal class RouteImportData
    {
        public Dashboard? Dashboard { get; set; }

        public LandingPage? LandingPage { get; set; }

        public Workflow? Workflow { get; set; }

        public Json.View? View { get; set; }

        public Json.Tab? Tab { get; set; }
    }
}
