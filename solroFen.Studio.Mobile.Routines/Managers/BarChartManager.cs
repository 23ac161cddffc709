/*
 * Creates bar charts as root workflow items at a given position through the generic item creator,
 * and deletes them through the mobile item remover. No state is kept beyond those two services.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Routines.Managers;

internal class BarChartManager(IWorkflowItemCreator creator, IMobileWorkflowItemRemover remover) : IBarChartManager
{
    private readonly IWorkflowItemCreator _creator = creator;
    private readonly IMobileWorkflowItemRemover _remover = remover;

    public BarChart CreateBarChart(Workflow workflow, Point position)
    {
        // The type's name, "BarChart", is passed to the creator as the item's name.
        return _creator.CreateRootItem<BarChart>(workflow, position, nameof(BarChart));
    }

    public void DeleteBarChart(BarChart barChart)
    {
        _remover.Remove(barChart);
    }
}
