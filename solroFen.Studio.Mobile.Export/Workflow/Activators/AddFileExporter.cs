/*
 * Exports an AddFile workflow item as a JSON action with a constant activity. The name, the
 * follow-up link and the slots come from the item through EdgeExporter and PortExporter, and
 * CustomPropertyExporter adds extra properties at the end.
 */
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Export.Workflow.Activators
{
    internal class AddFileExporter
    {
        private readonly EdgeExporter _edgeExporter;
        private readonly PortExporter _portExporter;
        private readonly CustomPropertyExporter _customPropertyExporter;

        public AddFileExporter(
            EdgeExporter edgeExporter,
            PortExporter portExporter,
            CustomPropertyExporter customPropertyExporter)
        {
            _edgeExporter = edgeExporter;
            _portExporter = portExporter;
            _customPropertyExporter = customPropertyExporter;
        }

        public solroFen.Studio.Mobile.Json.Action Export(AddFile action)
        {
            // The activity is a fixed literal, so every AddFile item gets the same activity and
            // the items differ only by name, link and slots.
            var outAction = new solroFen.Studio.Mobile.Json.Action()
            {
                Name = $"{action.Workflow}:{action.Name}",
                Activity = "code:onFoto",
                FollowActivator = _edgeExporter.ExportEdge(action),
                InSlots = _portExporter.ExportInputs(action),
                OutSlots = _portExporter.ExportOutputs(action)
            };
            // Runs after the action is fully built, so custom properties are added to a complete
            // object.
            _customPropertyExporter.ExportCustomProperties(action, outAction);
            return outAction;
        }
    }
}
