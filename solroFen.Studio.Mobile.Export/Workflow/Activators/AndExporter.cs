/*
 * Exports an And workflow item as a JSON action with the fixed activity "condition:AND", a
 * follow-up link from EdgeExporter, and input and output slots from PortExporter.
 */
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Export.Workflow.Activators
{
    internal class AndExporter
    {
        private readonly EdgeExporter _edgeExporter;
        private readonly PortExporter _portExporter;

        public AndExporter(
            EdgeExporter edgeExporter,
            PortExporter portExporter)
        {
            _edgeExporter = edgeExporter;
            _portExporter = portExporter;
        }

        public solroFen.Studio.Mobile.Json.Action Export(And action)
        {
            // No CustomPropertyExporter is involved here, so the action is returned exactly as
            // built, with nothing added.
            return new Json.Action()
            {
                Activity = "condition:AND",
                Name = $"{action.Workflow}:{action.Name}",
                FollowActivator = _edgeExporter.ExportEdge(action),
                OutSlots = _portExporter.ExportOutputs(action),
                InSlots = _portExporter.ExportInputs(action)
            };
        }
    }
}
