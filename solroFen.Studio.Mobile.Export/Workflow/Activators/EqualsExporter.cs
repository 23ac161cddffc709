/*
 * Exports an Equals workflow item as a JSON action with the fixed activity "bool:equals".
 * EdgeExporter supplies the follow-up link and PortExporter supplies the input and output slots.
 */
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Export.Workflow.Activators
{
    internal class EqualsExporter
    {
        private readonly EdgeExporter _edgeExporter;
        private readonly PortExporter _portExporter;

        public EqualsExporter(
            EdgeExporter edgeExporter,
            PortExporter portExporter)
        {
            _edgeExporter = edgeExporter;
            _portExporter = portExporter;
        }

        public solroFen.Studio.Mobile.Json.Action Export(Equals action)
        {
            // The action is returned without custom properties, since this exporter has no
            // CustomPropertyExporter.
            return new Json.Action()
            {
                Activity = "bool:equals",
                Name = $"{action.Workflow}:{action.Name}",
                FollowActivator = _edgeExporter.ExportEdge(action),
                OutSlots = _portExporter.ExportOutputs(action),
                InSlots = _portExporter.ExportInputs(action)
            };
        }
    }
}
