/*
 * Maps a SchedulerView entity to and from SchedulerViewData. Unlike the action parsers, it copies
 * no fields itself. The shared MobileViewParser fills in the common view fields and
 * CustomPropertiesParser the custom properties, in that order on both load and save.
 */
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.FileStorage.Parsing
{
    internal class SchedulerViewParser
    {
        private readonly MobileViewParser _mobileViewParser = new MobileViewParser();
        private readonly CustomPropertiesParser _customPropertiesParser = new CustomPropertiesParser();

        internal SchedulerView LoadSchedulerView(SchedulerViewData viewData, Workflow workflow)
        {
            // The view is created bound to the workflow first, and both helper parsers then
            // populate this same instance.
            var actionItem = new SchedulerView(workflow);

            _mobileViewParser.LoadMobileView(actionItem, viewData);
            _customPropertiesParser.LoadCustomProperties(actionItem, viewData);


            return actionItem;
        }


        internal SchedulerViewData SaveSchedulerView(SchedulerView view)
        {
            var viewData = new SchedulerViewData();

            _mobileViewParser.SaveMobileView(view, viewData);
            _customPropertiesParser.SaveCustomProperties(view, viewData);

            return viewData;
        }

    }
}
