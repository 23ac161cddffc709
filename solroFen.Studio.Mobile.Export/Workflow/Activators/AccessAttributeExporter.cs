/*
 * Converts an AccessAttribute workflow item into a JSON action. The activity names the attribute
 * the item reads, EdgeExporter supplies the follow-up link, and PortExporter supplies the input
 * and output slots. CustomPropertyExporter then adds its properties onto the finished action.
 */
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Export.Workflow.Activators
{
    internal class AccessAttributeExporter
    {
        private readonly EdgeExporter _edgeExporter;
        private readonly PortExporter _portExporter;
        private readonly CustomPropertyExporter _customPropertyExporter;

        public AccessAttributeExporter(
            EdgeExporter edgeExporter,
            PortExporter portExporter,
            CustomPropertyExporter customPropertyExporter)
        {
            _edgeExporter = edgeExporter;
            _portExporter = portExporter;
            _customPropertyExporter = customPropertyExporter;
        }

        public solroFen.Studio.Mobile.Json.Action Export(AccessAttribute action)
        {
            // The name joins the workflow and the item name with a colon, so workflow "Orders" and
            // item "Read" give "Orders:Read". The activity places the attribute's string form
            // after "attribute:".
            var outAction = new solroFen.Studio.Mobile.Json.Action()
            {
                Name = $"{action.Workflow}:{action.Name}",
                Activity = $"attribute:{action.Attribute}",
                FollowActivator = _edgeExporter.ExportEdge(action),
                InSlots = _portExporter.ExportInputs(action),
                OutSlots = _portExporter.ExportOutputs(action)
            };
            _customPropertyExporter.ExportCustomProperties(action, outAction);
            return outAction;
        }
    }
}
