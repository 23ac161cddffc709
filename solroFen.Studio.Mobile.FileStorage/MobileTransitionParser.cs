/*
 * Converts a stored MobileTransitionData record into a ControlEdge that joins two workflow items,
 * and back. On load the two ends are stored item ids, which are looked up among the workflow's
 * MobileWorkflowItem entries. Those items must therefore already be in workflow.AllItems when
 * LoadEdge runs. On save each end item is reduced to its id. Custom properties are handled by
 * CustomPropertiesParser in both directions.
 */
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Mobile.Entities;
using System;
using System.Linq;
using solroFen.Studio.Mobile.FileStorage.Data;

namespace solroFen.Studio.Mobile.FileStorage.Parsing
{
    [Obsolete("This class is deprecated since version 2.5. It will be removed in Version 2.11. Use the new class ControlEdgeParser instead.")]
    internal class MobileTransitionParser
    {
        private readonly CustomPropertiesParser _customPropertiesParser = new CustomPropertiesParser();

        internal ControlEdge LoadEdge(MobileTransitionData edgeData, Core.Entities.Workflow.Workflow workflow)
        {
            // If an id matches no item, StartItem or EndItem is left null rather than throwing. If
            // several items share an id, the first one in AllItems wins.
            var edge = new ControlEdge(workflow)
            {
                Id = edgeData.Id,
                Name = edgeData.Name,
                Position = edgeData.Position,
                Size = edgeData.Size,
                StartItem = workflow.AllItems.OfType<MobileWorkflowItem>().FirstOrDefault(i => i.Id == edgeData.StartItem),
                Start = edgeData.Start,
                EndItem = workflow.AllItems.OfType<MobileWorkflowItem>().FirstOrDefault(i => i.Id == edgeData.EndItem),
                End = edgeData.End,
                Mode = (DisplayMode)edgeData.Mode
            };

            _customPropertiesParser.LoadCustomProperties(edge, edgeData);

            return edge;
        }

        internal MobileTransitionData SaveEdge(ControlEdge edge)
        {
            // An edge whose StartItem or EndItem is null saves a null id through ?. instead of
            // throwing.
            var edgeData = new MobileTransitionData
            {
                Id = edge.Id,
                Name = edge.Name,
                Position = edge.Position,
                Size = edge.Size,
                StartItem = edge.StartItem?.Id,
                Start = edge.Start,
                EndItem = edge.EndItem?.Id,
                End = edge.End,
                Mode = (int)edge.Mode
            };

            _customPropertiesParser.SaveCustomProperties(edge, edgeData);

            return edgeData;
        }
    }
}
