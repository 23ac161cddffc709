/*
 * Maps a Gantt view between the workflow model and its data class. It copies the id, name,
 * position and size, and hands custom properties to CustomPropertiesParser after the other members
 * are set.
 */
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.Parsing;

internal class GanttViewParser
{
    private readonly CustomPropertiesParser _customPropertiesParser = new();
    
    /// <summary>
    /// The view is tied to the given workflow through its constructor, before its members are
    /// assigned.
    /// </summary>
    internal GanttView LoadGanttView(GanttViewData ganttViewData, solroFen.Studio.Core.Entities.Workflow.Workflow workflow)
    {
        var ganttView = new GanttView(workflow)
        {
            Id = ganttViewData.Id,
            Name = ganttViewData.Name,
            Position = ganttViewData.Position,
            Size = ganttViewData.Size,
        };
        _customPropertiesParser.LoadCustomProperties(ganttView, ganttViewData);
        return ganttView;
    }
    
    /// <summary>
    /// Writes exactly the four members LoadGanttView reads, plus the custom properties, so the two
    /// methods mirror each other.
    /// </summary>
    internal GanttViewData SaveGanttView(GanttView ganttView)
    {
        var ganttViewData = new GanttViewData
        {
            Id = ganttView.Id,
            Name = ganttView.Name,
            Position = ganttView.Position,
            Size = ganttView.Size,
        };
        _customPropertiesParser.SaveCustomProperties(ganttView, ganttViewData);
        return ganttViewData;
    }
}
