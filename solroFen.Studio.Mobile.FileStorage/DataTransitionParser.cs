/*
 * Loads DataEdge entities from DataTransitionData and saves them back to that form. It matches
 * DataEdgeParser except that no port names are rewritten during loading. Start and end items are
 * found by id among the workflow's existing items, then ports by name among the found item's
 * outputs and inputs. Saving reduces items to ids and ports to names, and custom properties are
 * copied last.
 */
namespace solroFen.Studio.Mobile.FileStorage.Parsing;

using System;
using System.Linq;

using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;

[Obsolete("This class is deprecated since version 2.5. It will be removed in Version 2.11. Use the new class DataEdgeParser instead.")]
internal class DataTransitionParser
{
    private readonly CustomPropertiesParser _customPropertiesParser = new();

    internal DataEdge LoadEdge( DataTransitionData transitionData, Workflow workflow )
    {
        // An id with no matching item gives a null item, and a null item skips the port lookup
        // below.
        var transition = new DataEdge( workflow )
        {
            Id = transitionData.Id,
            Name = transitionData.Name,
            Position = transitionData.Position,
            Size = transitionData.Size,
            StartItem = workflow.AllItems.OfType<MobileWorkflowItem>().FirstOrDefault(i => i.Id == transitionData.StartItem ),
            Start = transitionData.Start,
            EndItem = workflow.AllItems.OfType<MobileWorkflowItem>().FirstOrDefault(i => i.Id == transitionData.EndItem ),
            End = transitionData.End,
        };

        // Start ports are searched among Outputs and end ports among Inputs; a stored name that
        // matches no port yields null.
        if ( transition.StartItem != null &&
             transitionData.StartPort != null )
        {
            transition.StartPort = transition.StartItem.Outputs.FirstOrDefault(o => o.Name == transitionData.StartPort );
        }

        if ( transition.EndItem != null &&
             transitionData.EndPort != null )
        {
            transition.EndPort = transition.EndItem.Inputs.FirstOrDefault(i => i.Name == transitionData.EndPort );
        }

        _customPropertiesParser.LoadCustomProperties( transition, transitionData );

        return transition;
    }

    internal DataTransitionData SaveEdge( DataEdge edge )
    {
        var transitionData = new DataTransitionData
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

        _customPropertiesParser.SaveCustomProperties( edge, transitionData );

        return transitionData;
    }
}
