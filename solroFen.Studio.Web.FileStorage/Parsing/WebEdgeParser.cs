/*
 * Loads and saves workflow edges, storing their endpoints as the Ids of the connected workflow
 * items. Loading looks these ids up among the WorkflowItems in workflow.AllItems, so those items
 * must be loaded before the edges. An id with no match leaves StartItem or EndItem null.
 */
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.Parsing;

internal class WebEdgeParser
{
    private readonly CustomPropertiesParser _customPropertiesParser = new();

    internal WebEdge LoadEdge(WebEdgeData edgeData, Workflow workflow)
    {
        var edge = new WebEdge(workflow)
        {
            Id = edgeData.Id,
            Name = edgeData.Name,
            Position = edgeData.Position,
            Size = edgeData.Size,
            StartItem = workflow.AllItems.OfType<WorkflowItem>().FirstOrDefault(i => i.Id == edgeData.StartItem),
            Start = edgeData.Start,
            EndItem = workflow.AllItems.OfType<WorkflowItem>().FirstOrDefault(i => i.Id == edgeData.EndItem),
            End = edgeData.End,
            DisplayMode = (DisplayMode)edgeData.DisplayMode
        };

        _customPropertiesParser.LoadCustomProperties(edge, edgeData);

        return edge;
    }

    internal WebEdgeData SaveEdge(WebEdge edge)
    {
        // A missing StartItem or EndItem is written as a null id. DisplayMode is stored as its
        // integer and cast back unchecked on load.
        var edgeData = new WebEdgeData
        {
            Id = edge.Id,
            Name = edge.Name,
            Position = edge.Position,
            Size = edge.Size,
            StartItem = edge.StartItem?.Id,
            Start = edge.Start,
            EndItem = edge.EndItem?.Id,
            End = edge.End,
            DisplayMode = (int)edge.DisplayMode
        };

        _customPropertiesParser.SaveCustomProperties(edge, edgeData);

        return edgeData;
    }
}
