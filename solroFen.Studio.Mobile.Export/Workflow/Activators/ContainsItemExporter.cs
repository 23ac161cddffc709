/*
 * Exports a ContainsItem workflow item as a JSON action with the fixed activity
 * "listoperator:contains". The follow-up link comes from EdgeExporter and the input and output
 * slots from PortExporter.
 */
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Export.Workflow.Activators
{
    internal class ContainsItemExporter
    {
        private readonly EdgeExporter _edgeExporter;
        private readonly PortExporter _portExporter;

        public ContainsItemExporter(
            EdgeExporter edgeExporter,
            PortExporter portExporter)
        {
            _edgeExporter = edgeExporter;
            _portExporter = portExporter;
        }

        public solroFen.Studio.Mobile.Json.Action Export(ContainsItem action)
        {
            // No custom properties are added, because this exporter is not given a
            // CustomPropertyExporter.
            return new Json.Action()
            {
                Activity = "listoperator:contains",
                Name = $"{action.Workflow}:{action.Name}",
                FollowActivator = _edgeExporter.ExportEdge(action),
                OutSlots = _portExporter.ExportOutputs(action),
                InSlots = _portExporter.ExportInputs(action)
            };
        }
    }
}
