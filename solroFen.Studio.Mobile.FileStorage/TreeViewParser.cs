/*
 * Copies a TreeView to TreeViewData and back using only the shared mobile-view fields and custom
 * properties. There is no binding and no child list. Both directions run the shared fields first
 * and custom properties second.
 */
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;

namespace solroFen.Studio.Mobile.FileStorage.Parsing
{
    internal class TreeViewParser
    {
        private readonly MobileViewParser _mobileViewParser = new();
        private readonly CustomPropertiesParser _customPropertiesParser = new();

        /// <summary>
        /// Returns a new TreeView attached to workflow.
        /// </summary>
        internal TreeView LoadTreeView(TreeViewData viewData, Workflow workflow)
        {
            var view = new TreeView(workflow);

            _mobileViewParser.LoadMobileView(view, viewData);

            _customPropertiesParser.LoadCustomProperties(view, viewData);

            return view;
        }

        /// <summary>
        /// Returns a new TreeViewData filled in the same order LoadTreeView reads it.
        /// </summary>
        internal TreeViewData SaveTreeView(TreeView view)
        {
            var viewData = new TreeViewData();

            _mobileViewParser.SaveMobileView(view, viewData);

            _customPropertiesParser.SaveCustomProperties(view, viewData);

            return viewData;
        }
    }
}
