/*
 * Declares the route item's life cycle and its settings: the endpoint can be cleared with a
 * synchronous call or set through an awaitable one, and a display mode can be chosen.
 */
using System.Threading.Tasks;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

public interface IRouteManager
{
    // Creation and deletion
    Route CreateRoute(Workflow workflow, Point position);
    void DeleteRoute(Route route);

    // Route
    void ResetEndpoint(Route route);
    Task SetEndpointAsync(Route route, Endpoint endpoint);
    void SetMode(Route route, DisplayMode displayMode);
}
