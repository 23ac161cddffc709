/*
 * Maps a Kanban view between the workflow model and its data class. It copies the id, name,
 * position and size, and hands custom properties to CustomPropertiesParser once the other members
 * are set.
 */
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.Parsing;

internal class KanbanViewParser
{
    private readonly CustomPropertiesParser _customPropertiesParser = new();
    
    /// <summary>
    /// The view is tied to the given workflow through its constructor, and custom properties are
    /// loaded only after the four plain members are assigned.
    /// </summary>
    internal KanbanView LoadKanbanView(KanbanViewData kanbanViewData, solroFen.Studio.Core.Entities.Workflow.Workflow workflow)
    {
        var kanbanView = new KanbanView(workflow)
        {
            Id = kanbanViewData.Id,
            Name = kanbanViewData.Name,
            Position = kanbanViewData.Position,
            Size = kanbanViewData.Size,
        };
        _customPropertiesParser.LoadCustomProperties(kanbanView, kanbanViewData);
        return kanbanView;
    }
    
    /// <summary>
    /// Writes the same four members LoadKanbanView reads, then the custom properties, so load and
    /// save mirror each other.
    /// </summary>
    internal KanbanViewData SaveKanbanView(KanbanView kanbanView)
    {
        var kanbanViewData = new KanbanViewData
        {
            Id = kanbanView.Id,
            Name = kanbanView.Name,
            Position = kanbanView.Position,
            Size = kanbanView.Size,
        };
        _customPropertiesParser.SaveCustomProperties(kanbanView, kanbanViewData);
        return kanbanViewData;
    }
}
