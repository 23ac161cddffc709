/*
 * Creates and deletes donut chart workflow items through the shared workflow item creator and the
 * mobile remover. The class holds no state of its own beyond these two services.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Routines.Managers
{
    internal class DonutChartManager(IWorkflowItemCreator creator, IMobileWorkflowItemRemover remover) : IDonutChartManager
    {
        private readonly IWorkflowItemCreator _creator = creator;
        private readonly IMobileWorkflowItemRemover _remover = remover;

        public DonutChart CreateDonutChart(Workflow workflow, Point position)
        {
            // The chart is made as a root item of the workflow at the given position, with
            // "DonutChart" passed as its base name.
            var donutChart = _creator.CreateRootItem<DonutChart>(workflow, position, "DonutChart");
            return donutChart;
        }

        public void DeleteDonutChart(DonutChart donutChart)
        {
            _remover.Remove(donutChart);
        }
    }
}
