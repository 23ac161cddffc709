/*
 * Exports a Greater workflow item as a JSON action with the fixed activity "bool:greater".
 * EdgeExporter supplies the follow-up link and PortExporter supplies the input and output slots.
 */
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Export.Workflow.Activators
{
    internal class GreaterExporter
    {
        private readonly EdgeExporter _edgeExporter;
        private readonly PortExporter _portExporter;

        public GreaterExporter(
            EdgeExporter edgeExporter,
            PortExporter portExporter)
        {
            _edgeExporter = edgeExporter;
            _portExporter = portExporter;
        }

        public solroFen.Studio.Mobile.Json.Action Export(Greater action)
        {
            // The action is returned without custom properties, because no CustomPropertyExporter
            // is given to this exporter.
            return new Json.Action()
            {
                Activity = "bool:greater",
                Name = $"{action.Workflow}:{action.Name}",
                FollowActivator = _edgeExporter.ExportEdge(action),
                OutSlots = _portExporter.ExportOutputs(action),
                InSlots = _portExporter.ExportInputs(action)
            };
        }
    }
}
