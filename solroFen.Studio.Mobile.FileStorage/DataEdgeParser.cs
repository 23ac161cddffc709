/*
 * Converts DataEdge entities to and from DataEdgeData; each edge links an output port of one
 * workflow item to an input port of another. On load, items are found by id among the workflow's
 * existing items, and ports by name on those items. On save, items become ids and ports become
 * names. Before the start port is looked up, a stored "code" port name on a ScanCode start item is
 * rewritten to "scannedData".
 */
namespace solroFen.Studio.Mobile.FileStorage.Parsing;

using System;
using System.Linq;

using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;

internal class DataEdgeParser
{
    private readonly CustomPropertiesParser _customPropertiesParser = new();

    internal DataEdge LoadEdge( DataEdgeData edgeData, Workflow workflow )
    {
        var edge = new DataEdge( workflow )
        {
            Id = edgeData.Id,
            Name = edgeData.Name,
            Position = edgeData.Position,
            Size = edgeData.Size,
            StartItem = workflow.AllItems.OfType<MobileWorkflowItem>().FirstOrDefault( i => i.Id == edgeData.StartItem ),
            Start = edgeData.Start,
            EndItem = workflow.AllItems.OfType<MobileWorkflowItem>().FirstOrDefault( i => i.Id == edgeData.EndItem ),
            End = edgeData.End,
        };

        // A port is resolved only when its item was found and a port name was stored; otherwise it
        // stays null. A name that matches no port also gives null.
        if ( edge.StartItem != null &&
             edgeData.StartPort != null )
        {
            // The rename has to run before the lookup because it changes edgeData.StartPort in
            // place, which also alters the data object that was passed in.
            RenameScanCodeOutputToScannedData( edge.StartItem, edgeData );
            edge.StartPort = edge.StartItem.Outputs.FirstOrDefault( o => o.Name == edgeData.StartPort );
        }

        if ( edge.EndItem != null &&
             edgeData.EndPort != null )
        {
            edge.EndPort = edge.EndItem.Inputs.FirstOrDefault( i => i.Name == edgeData.EndPort );
        }

        _customPropertiesParser.LoadCustomProperties( edge, edgeData );

        return edge;
    }

    [Obsolete( "This method is obsolete and should be deleted starting in version 2.12" )]
    private static void RenameScanCodeOutputToScannedData( MobileWorkflowItem startItem, DataEdgeData edgeData )
    {
        // Only this exact pair is rewritten. For example, a port named "code" on any item that is
        // not a ScanCode stays unchanged.
        if ( startItem is ScanCode && edgeData.StartPort == "code" )
        {
            edgeData.StartPort = "scannedData";
        }
    }

    internal DataEdgeData SaveEdge( DataEdge edge )
    {
        var edgeData = new DataEdgeData
        {
            Id = edge.Id,
            Name = edge.Name,
            Position = edge.Position,
            Size = edge.Size,

            Start = edge.Start,
            StartItem = edge.StartItem?.Id,
            StartPort = edge.StartPort?.Name,

            End = edge.End,
            EndItem = edge.EndItem?.Id,
            EndPort = edge.EndPort?.Name,
        };

        _customPropertiesParser.SaveCustomProperties( edge, edgeData );

        return edgeData;
    }
}
