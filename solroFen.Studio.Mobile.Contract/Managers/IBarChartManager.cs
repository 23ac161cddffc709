using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

/// <summary>
/// Creates and deletes bar chart steps.
/// </summary>
public interface IBarChartManager
{
    BarChart? CreateBarChart(Workflow? workflow, Point position);
    /// <summary>
    /// Note that this delete method takes a DonutChart as its parameter.
    /// </summary>
    void DeleteBarChart(DonutChart? donutChart);
}
