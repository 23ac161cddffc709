/*
 * Converts workflow edges to and from their stored record. On load, start and end item ids are
 * resolved against the workflow's items; on save, the ids are written back, and custom properties
 * are copied by a shared parser once the core fields are set.
 */
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;
using EdgeData = solroFen.Studio.Web.FileStorage.DataClasses.WebEdgeData;

namespace solroFen.Studio.Web.FileStorage.Parsing;

/// <summary>
/// Maps edges between the runtime WebEdge and the stored EdgeData form, carrying custom properties
/// both ways.
/// </summary>
internal class EdgeParser
{
    private readonly CustomPropertiesParser _customPropertiesParser = new();
    
    internal WebEdge LoadEdge(EdgeData edgeData, Workflow workflow)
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
             DisplayMode = (DisplayMode)edgeData.DisplayMode,
        };
        _customPropertiesParser.LoadCustomProperties(edge, edgeData);
        return edge;
    }

    internal EdgeData SaveEdge(WebEdge edge)
    {
        var edgeData = new EdgeData
        {
            Id = edge.Id,
            Name = edge.Name,
            Position = edge.Position,
            Size = edge.Size,
            StartItem = edge.StartItem?.Id,
            Start = edge.Start,
            EndItem = edge.EndItem?.Id,
            End = edge.End,
            DisplayMode = (int)edge.DisplayMode,
        };
        _customPropertiesParser.SaveCustomProperties(edge, edgeData);
        return edgeData;
    }
}
