/*
 * Builds a timeline view with the given name in the importer's workflow and copies its custom
 * properties from the JSON view.
 */
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Import.WorkflowItems;

internal class TimelineViewImporter
{
    private readonly CustomPropertyImporter _customPropertyImporter;
    private readonly Workflow _workflow;

    public TimelineViewImporter(Workflow workflow)
    {
        _workflow = workflow;
        _customPropertyImporter = new CustomPropertyImporter();
    }

    internal TimelineView ImportTimelineView(string viewName, Json.TimelineView jsonView)
    {
        var result = new TimelineView(_workflow) { Name = viewName };
        _customPropertyImporter.ImportCustomProperties(result, jsonView.CustomProperties);
        return result;
    }
}
