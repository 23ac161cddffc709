/*
 * Applies mode strings from imported JSON to cockpit actions, menu actions, routes and action
 * views by converting them through IModeConverter. Every method returns an issue array for the
 * caller to collect. Only the route-mode overloads report anything: one warning when the string
 * does not convert. For cockpit and menu actions, an action mode that does not convert is dropped
 * without an issue, while an action view keeps the raw string as a custom "mode" property.
 */
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Import.Resources;

namespace solroFen.Studio.Web.Import
{
    internal class ModeImporter
    {
        private readonly IModeConverter _modeConverter;

        public ModeImporter(IModeConverter modeConverter)
        {
            _modeConverter = modeConverter;
        }

        /// <summary>
        /// A null mode leaves ActionMode unchanged and yields no issues.
        /// </summary>
        internal ImportIssue[] ImportActionMode(CockpitAction cockpitAction, string? mode)
        {
            if (mode == null)
            {
                return Array.Empty<ImportIssue>();
            }

            // An unrecognised value also leaves ActionMode as it was, with no warning.
            ActionMode? actionMode = _modeConverter.ConvertBackActionMode(mode);
            if (actionMode.HasValue)
            {
                cockpitAction.ActionMode = actionMode.Value;
            }

            return Array.Empty<ImportIssue>();
        }

        /// <summary>
        /// Takes a non-nullable mode; a string that does not convert leaves RouteMode unchanged and
        /// yields one warning formatted from the InvalidRouteMode text.
        /// </summary>
        internal ImportIssue[] ImportRouteMode(CockpitAction cockpitAction, string mode)
        {
            RouteMode? routeMode = _modeConverter.ConvertBackRouteMode(mode);
            if (routeMode.HasValue)
            {
                cockpitAction.RouteMode = routeMode.Value;
                return Array.Empty<ImportIssue>();
            }

            return new ImportIssue[] { new ImportWarning(String.Format(Translations.InvalidRouteMode, mode)) };
        }

        internal ImportIssue[] ImportActionMode(MenuAction menuAction, string? mode)
        {
            if (mode == null)
            {
                return Array.Empty<ImportIssue>();
            }

            ActionMode? actionMode = _modeConverter.ConvertBackActionMode(mode);
            if (actionMode.HasValue)
            {
                menuAction.ActionMode = actionMode.Value;
            }

            return Array.Empty<ImportIssue>();
        }

        internal ImportIssue[] ImportRouteMode(MenuAction menuAction, string mode)
        {
            RouteMode? routeMode = _modeConverter.ConvertBackRouteMode(mode);
            if (routeMode.HasValue)
            {
                menuAction.RouteMode = routeMode.Value;
                return Array.Empty<ImportIssue>();
            }

            return new ImportIssue[] { new ImportWarning(String.Format(Translations.InvalidRouteMode, mode)) };
        }

        /// <summary>
        /// Uses the same conversion and warning as the action overloads, applied to a Route.
        /// </summary>
        internal ImportIssue[] ImportRouteMode(Route route, string mode)
        {
            RouteMode? routeMode = _modeConverter.ConvertBackRouteMode(mode);
            if (routeMode.HasValue)
            {
                route.RouteMode = routeMode.Value;
                return Array.Empty<ImportIssue>();
            }

            return new ImportIssue[] { new ImportWarning(String.Format(Translations.InvalidRouteMode, mode)) };
        }

        internal ImportIssue[] ImportActionMode(ActionView actionView, string? mode)
        {
            if (mode == null)
            {
                return Array.Empty<ImportIssue>();
            }

            ActionMode? actionMode = _modeConverter.ConvertBackActionMode(mode);
            if (actionMode.HasValue)
            {
                actionView.ActionMode = actionMode.Value;
            }
            else
            {
                // Stores the unconverted value as a string custom property named "mode".
                actionView.CustomProperties.Add(new CustomProperty("mode", typeof(string), mode));
            }

            return Array.Empty<ImportIssue>();
        }
    }
}
