/*
 * Builds the activity of a FormatText item as a template string. The item's string segments are
 * concatenated in order; each segment contributes either its inline text or a placeholder for its
 * first input port. Every placeholder also adds that segment's ports as input slots.
 */
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Export.Workflow.Activators
{
    internal class FormatTextExporter
    {
        private readonly EdgeExporter _edgeExporter;
        private readonly PortExporter _portExporter;
        private readonly CustomPropertyExporter _customPropertyExporter;

        public FormatTextExporter(
            EdgeExporter edgeExporter,
            PortExporter portExporter,
            CustomPropertyExporter customPropertyExporter)
        {
            _edgeExporter = edgeExporter;
            _portExporter = portExporter;
            _customPropertyExporter = customPropertyExporter;
        }

        public solroFen.Studio.Mobile.Json.Action Export(FormatText action)
        {
            // The activity is left out here because it is only known after the segments are walked
            // below.
            var outAction = new solroFen.Studio.Mobile.Json.Action()
            {
                Name = $"{action.Workflow}:{action.Name}",
                FollowActivator = _edgeExporter.ExportEdge(action),
                OutSlots = _portExporter.ExportOutputs(action),
            };

            // create format text
            var formatText = "string:";
            var inSlots = new List<solroFen.Studio.Mobile.Json.Slot>();
            foreach (var formatString in action.Strings)
            {
                // Only a segment's first input port is used, and a segment with no input is
                // dropped completely, even if it has inline text.
                var inPort = formatString.Inputs.FirstOrDefault();
                if (inPort == null)
                {
                    continue;
                }

                // For example, an inline "Hello " followed by an empty segment with port "name"
                // gives "string:Hello ##in:name##" and one slot set for "name".
                if (string.IsNullOrEmpty(formatString.InlineValue))
                {
                    formatText += "##in:" + inPort.Name + "##";
                    inSlots.AddRange(_portExporter.ExportInputs(formatString));
                }
                else
                {
                    formatText += formatString.InlineValue;
                }
            }

            outAction.InSlots = inSlots.ToList();
            // With no segments, or only port-less ones, the activity is just "string:" and there
            // are no input slots.
            outAction.Activity = formatText;
            _customPropertyExporter.ExportCustomProperties(action, outAction);
            return outAction;
        }
    }
}
