/*
 * Copies a TextView to TextViewData and back using only the shared mobile-view fields and custom
 * properties. The view has no binding and no children. Load and save both run the shared fields
 * first and custom properties second.
 */
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;

namespace solroFen.Studio.Mobile.FileStorage.Parsing
{
    internal class TextViewParser
    {
        private readonly MobileViewParser _mobileViewParser = new();

        private readonly CustomPropertiesParser _customPropertiesParser = new();

        /// <summary>
        /// Returns a new TextView attached to workflow.
        /// </summary>
        internal TextView LoadTextView(TextViewData viewData, Workflow workflow)
        {
            var view = new TextView(workflow);

            _mobileViewParser.LoadMobileView(view, viewData);

            _customPropertiesParser.LoadCustomProperties(view, viewData);

            return view;
        }

        /// <summary>
        /// Returns a new TextViewData filled from view, in the same order LoadTextView reads it.
        /// </summary>
        internal TextViewData SaveTextView(TextView view)
        {
            var viewData = new TextViewData();

            _mobileViewParser.SaveMobileView(view, viewData);

            _customPropertiesParser.SaveCustomProperties(view, viewData);

            return viewData;
        }
    }
}
