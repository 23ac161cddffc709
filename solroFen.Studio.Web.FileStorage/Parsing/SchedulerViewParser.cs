/*
 * Converts a workflow's SchedulerView to and from SchedulerViewData. Id, Name, Position and Size
 * are copied, and all other properties are left to CustomPropertiesParser. Loading needs the
 * owning workflow, while saving reads only the view, and both methods map the same four fields.
 */
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.Parsing
{
    internal class SchedulerViewParser
    {
        private readonly CustomPropertiesParser _customPropertiesParser = new CustomPropertiesParser();

        internal SchedulerView LoadSchedulerView(SchedulerViewData schedulerViewData, Core.Entities.Workflow.Workflow workflow)
        {
            SchedulerView schedulerView = new SchedulerView(workflow)
            {
                Id = schedulerViewData.Id,
                Name = schedulerViewData.Name,
                Position = schedulerViewData.Position,
                Size = schedulerViewData.Size
            };

            // Custom properties are applied after the core fields, on the already constructed
            // view.
            _customPropertiesParser.LoadCustomProperties(schedulerView, schedulerViewData);

            return schedulerView;
        }

        internal SchedulerViewData SaveSchedulerView(SchedulerView schedulerView)
        {
            SchedulerViewData schedulerViewData = new SchedulerViewData
            {
                Id = schedulerView.Id,
                Name = schedulerView.Name,
                Position = schedulerView.Position,
                Size = schedulerView.Size,
            };

            _customPropertiesParser.SaveCustomProperties(schedulerView, schedulerViewData);

            return schedulerViewData;
        }


    }
}
