/*
 * Turns an AccessEntity workflow item into a JSON action whose activity is a fixed call string,
 * the same for every item. Only the name, the follow-up link and the slots vary, and
 * CustomPropertyExporter adds its properties last.
 */
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Export.Workflow.Activators
{
    internal class AccessEntityExporter
    {
        private readonly EdgeExporter _edgeExporter;
        private readonly PortExporter _portExporter;
        private readonly CustomPropertyExporter _customPropertyExporter;

        public AccessEntityExporter(
            EdgeExporter edgeExporter,
            PortExporter portExporter,
            CustomPropertyExporter customPropertyExporter)
        {
            _edgeExporter = edgeExporter;
            _portExporter = portExporter;
            _customPropertyExporter = customPropertyExporter;
        }

        public solroFen.Studio.Mobile.Json.Action Export(AccessEntity action)
        {
            // The activity literal takes nothing from the item, so changing it changes the output
            // of every AccessEntity.
            var outAction = new solroFen.Studio.Mobile.Json.Action()
            {
                Name = $"{action.Workflow}:{action.Name}",
                Activity = $"call:return attribute.GetModel();",
                FollowActivator = _edgeExporter.ExportEdge(action),
                InSlots = _portExporter.ExportInputs(action),
                OutSlots = _portExporter.ExportOutputs(action)
            };
            // Custom properties are applied after the name, activity, link and slots are already
            // set on the action.
            _customPropertyExporter.ExportCustomProperties(action, outAction);
            return outAction;
        }
    }
}
