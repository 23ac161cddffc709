/*
 * Copies a timeline view's Id, Name, Position and Size between TimelineViewData and the workflow
 * entity, then lets CustomPropertiesParser copy the custom properties. No references are resolved.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.Parsing;

internal class TimelineViewParser
{
    private readonly CustomPropertiesParser _customPropertiesParser = new();

    /// <summary>
    /// Load and save are exact mirrors, so a field added to one must also be added to the other for
    /// a round trip to keep it.
    /// </summary>
    internal TimelineView LoadTimelineView(TimelineViewData timelineViewData, Workflow workflow)
    {
        var timelineView = new TimelineView(workflow)
        {
            Id = timelineViewData.Id,
            Name = timelineViewData.Name,
            Position = timelineViewData.Position,
            Size = timelineViewData.Size
        };

        _customPropertiesParser.LoadCustomProperties(timelineView, timelineViewData);

        return timelineView;
    }

    internal TimelineViewData SaveTimelineView(TimelineView timelineView)
    {
        var timelineViewData = new TimelineViewData
        {
            Id = timelineView.Id,
            Name = timelineView.Name,
            Position = timelineView.Position,
            Size = timelineView.Size
        };

        _customPropertiesParser.SaveCustomProperties(timelineView, timelineViewData);

        return timelineViewData;
    }
}
