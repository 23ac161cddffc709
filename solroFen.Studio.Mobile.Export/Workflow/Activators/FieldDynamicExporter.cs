/*
 * Exports a FieldDynamic item as a JSON action with the activity "dynamic:field" and its input
 * slots. It sets no follow-up link and no output slots.
 */
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Export.Workflow.Activators
{
    internal class FieldDynamicExporter
    {
        private readonly PortExporter _portExporter;

        public FieldDynamicExporter(PortExporter portExporter)
        {
            _portExporter = portExporter;
        }

        public solroFen.Studio.Mobile.Json.Action Export(FieldDynamic action)
        {
            // FollowActivator and OutSlots are left unassigned, so they keep whatever defaults
            // Json.Action gives them.
            return new solroFen.Studio.Mobile.Json.Action()
            {
                Activity = "dynamic:field",
                Name = $"{action.Workflow}:{action.Name}",
                InSlots = _portExporter.ExportInputs(action)
            };
        }
    }
}
