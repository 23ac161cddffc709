/*
 * Implementers expose read-only name, endpoint, route mode and a default-value collection.
 */
using System.Collections.ObjectModel;

namespace solroFen.Studio.Web.Entities;

public interface IRouteOwner
{
    string Name { get; }
    Endpoint Endpoint { get; }
    RouteMode RouteMode { get; }

    /// <summary>
    /// Only the property is read-only; callers can still change the collection's items.
    /// </summary>
    ObservableCollection<DefaultValue> DefaultValues { get; }
}
