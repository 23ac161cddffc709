/*
 * Exports a FindEntity workflow item as a JSON action whose activity is "model:" followed by the
 * item's Class. The follow-up link comes from EdgeExporter, the slots from PortExporter, and the
 * custom properties are added last.
 */
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Export.Workflow.Activators
{
    internal class FindEntityExporter
    {
        private readonly EdgeExporter _edgeExporter;
        private readonly PortExporter _portExporter;
        private readonly CustomPropertyExporter _customPropertyExporter;

        public FindEntityExporter(
            EdgeExporter edgeExporter,
            PortExporter portExporter,
            CustomPropertyExporter customPropertyExporter)
        {
            _edgeExporter = edgeExporter;
            _portExporter = portExporter;
            _customPropertyExporter = customPropertyExporter;
        }

        public solroFen.Studio.Mobile.Json.Action Export(FindEntity action)
        {
            // The activity uses the string form of Class itself, not a Name property. A null Class
            // interpolates as empty and gives "model:".
            var outAction = new solroFen.Studio.Mobile.Json.Action()
            {
                Name = $"{action.Workflow}:{action.Name}",
                Activity = $"model:{action.Class}",
                FollowActivator = _edgeExporter.ExportEdge(action),
                InSlots = _portExporter.ExportInputs(action),
                OutSlots = _portExporter.ExportOutputs(action)
            };
            _customPropertyExporter.ExportCustomProperties(action, outAction);
            return outAction;
        }
    }
}
