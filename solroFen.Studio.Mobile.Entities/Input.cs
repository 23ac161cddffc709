/*
 * Represents an input port of a mobile workflow item. It finds its connections by scanning all of
 * the workflow's items for DataEdge objects whose EndPort is this port.
 */
using solroFen.Studio.Core.Entities;
using System.Collections.Generic;
using System.Linq;

namespace solroFen.Studio.Mobile.Entities
{
    public class Input : Port
    {
        public Input( MobileWorkflowItem workflowItem, string name, string description, PortType type = PortType.Any ) : base( workflowItem, name, description, type )
        {
        }


        public bool IsOccupied => false;


        /// <summary>
        /// This is lazy LINQ, so the scan runs again each time the result is enumerated.
        /// </summary>
        public IEnumerable<DataEdge> IncomingDataEdges => WorkflowItem.Workflow.Items.OfType<DataEdge>().Where( t => t.EndPort == this );


        /// <summary>
        /// Start items that are not MobileWorkflowItem are dropped.
        /// </summary>
        public IEnumerable<MobileWorkflowItem> IncomingDataItems => IncomingDataEdges.Select( t => t.StartItem ).OfType<MobileWorkflowItem>();
    }
}
