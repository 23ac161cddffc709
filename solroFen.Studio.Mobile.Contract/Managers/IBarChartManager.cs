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
    /// Deletes a bar chart made by <see cref="CreateBarChart"/>.
    /// </summary>
    void DeleteBarChart(BarChart? barChart);
}
