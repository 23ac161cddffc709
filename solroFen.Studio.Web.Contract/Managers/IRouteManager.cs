/*
 * Configures routes in a workflow: each route has an endpoint, a route mode, a handle attribute
 * and a display mode. It also holds an ordered list of setters, each with an attribute, a
 * reference attribute and a value.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Contract.Managers;

public interface IRouteManager
{
    Route CreateRoute(Workflow workflow, Point position);

    void SetEndpoint(Route route, Endpoint endpoint);

    void SetRouteMode(Route route, RouteMode routeMode);

    void SetHandleAttribute(Route route, DomainAttribute attribute);

    void DeleteRoute(Route route);

    /// <summary>
    /// Returns nothing, so this call gives the caller no handle to the new setter.
    /// </summary>
    void CreateSetter(Route route);
    
    void SetSetterAttribute(Setter setter, DomainAttribute attribute);

    void SetSetterReferenceAttribute(Setter setter, DomainAttribute attribute);

    void SetSetterValue(Setter setter, string value);

    void MoveSetter(Route route, int oldIndex, int newIndex);

    /// <summary>
    /// Takes both the route and the setter, while the setter edits above take only the setter.
    /// </summary>
    void DeleteSetter(Route route,Setter setter);

    void SetDisplayMode(Route route, DisplayMode displayMode);
}
