/*
 * Converts between the workflow's ControlEdge entities and their stored ControlEdgeData form, in
 * both directions. Loading looks up the stored start and end item ids among the items already in
 * the workflow, so edges can only be linked once those items exist. Saving writes the linked items
 * back as ids. In each direction, custom properties are copied last by the shared
 * CustomPropertiesParser.
 */
namespace solroFen.Studio.Mobile.FileStorage.Parsing;

using System.Linq;

using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;

internal class ControlEdgeParser
{
    private readonly CustomPropertiesParser _customPropertiesParser = new();

    internal ControlEdge LoadEdge( ControlEdgeData edgeData, Workflow workflow )
    {
        // A null id, or an id with no matching MobileWorkflowItem, leaves StartItem or EndItem
        // null instead of failing. If ids repeat, the first match wins. Mode is cast directly from
        // its stored int.
        var edge = new ControlEdge( workflow )
        {
            Id = edgeData.Id,
            Name = edgeData.Name,
            Position = edgeData.Position,
            Size = edgeData.Size,
            StartItem = workflow.AllItems.OfType<MobileWorkflowItem>().FirstOrDefault( i => i.Id == edgeData.StartItem ),
            Start = edgeData.Start,
            EndItem = workflow.AllItems.OfType<MobileWorkflowItem>().FirstOrDefault( i => i.Id == edgeData.EndItem ),
            End = edgeData.End,
            Mode = (DisplayMode) edgeData.Mode,
        };

        _customPropertiesParser.LoadCustomProperties( edge, edgeData );

        return edge;
    }

    internal ControlEdgeData SaveEdge( ControlEdge edge )
    {
        var edgeData = new ControlEdgeData
        {
            Id = edge.Id,
            Name = edge.Name,
            Position = edge.Position,
            Size = edge.Size,

            StartItem = edge.StartItem?.Id,
            Start = edge.Start,

            EndItem = edge.EndItem?.Id,
            End = edge.End,

            Mode = (int) edge.Mode,
        };

        _customPropertiesParser.SaveCustomProperties( edge, edgeData );

        return edgeData;
    }
}
