/*
 * Builds a scheduler view with the given name in the importer's workflow and copies its custom
 * properties from the JSON view.
 */
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Import.WorkflowItems;

internal class SchedulerViewImporter
{
    private readonly CustomPropertyImporter _customPropertyImporter;
    private readonly Workflow _workflow;

    public SchedulerViewImporter(Workflow workflow)
    {
        _workflow = workflow;
        _customPropertyImporter = new CustomPropertyImporter();
    }

    internal SchedulerView ImportSchedulerView(string viewName, Json.SchedulerView jsonView)
    {
        var result = new SchedulerView(_workflow) { Name = viewName };
        _customPropertyImporter.ImportCustomProperties(result, jsonView.CustomProperties);
        return result;
    }
}
