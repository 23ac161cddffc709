/*
 * Converts action and route modes to strings and back; the reverse methods return a nullable mode,
 * so callers must handle a missing value.
 */
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Contract;

public interface IModeConverter
{
    string ConvertActionMode(ActionMode actionMode);
    ActionMode? ConvertBackActionMode(string mode);
    string ConvertRouteMode(RouteMode routeMode);
    RouteMode? ConvertBackRouteMode(string mode);
}
