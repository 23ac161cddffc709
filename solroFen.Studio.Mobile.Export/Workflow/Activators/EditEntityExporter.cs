/*
 * Builds a JSON change action for an EditEntity item. The activity is named after the item's first
 * input port. The slots are the item's own inputs, followed by the slots of each setter that takes
 * its value from a port. Setters fill a value map with either inline text or an input placeholder,
 * the same way the create exporter does.
 */
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Export.Workflow.Activators
{
    internal class EditEntityExporter
    {
        private readonly EdgeExporter _edgeExporter;
        private readonly PortExporter _portExporter;
        private readonly CustomPropertyExporter _customPropertyExporter;

        public EditEntityExporter(
            EdgeExporter edgeExporter,
            PortExporter portExporter,
            CustomPropertyExporter customPropertyExporter)
        {
            _edgeExporter = edgeExporter;
            _portExporter = portExporter;
            _customPropertyExporter = customPropertyExporter;
        }

        public solroFen.Studio.Mobile.Json.Action Export(EditEntity action)
        {
            // The first input names the activity, so the order of Inputs matters. If there are no
            // inputs, initialPort is null and the activity becomes "change:".
            var initialPort = action.Inputs.FirstOrDefault();

            var outAction = new solroFen.Studio.Mobile.Json.Action()
            {
                Name = $"{action.Workflow}:{action.Name}",
                Activity = "change:" + initialPort?.Name,
                FollowActivator = _edgeExporter.ExportEdge(action),
                OutSlots = _portExporter.ExportOutputs(action),
            };

            var values = new Dictionary<string, string>();
            var inSlots = new List<solroFen.Studio.Mobile.Json.Slot>();

            // Only inputs whose WorkflowItem is this action become slots, and each slot carries
            // just the port name. These slots come before any setter slots.
            foreach (var input in action.Inputs.Where(i => i.WorkflowItem == action))
            {
                inSlots.Add(new Json.Slot() { Name = input.Name });
            }

            // Setters without an attribute, or without an input named like that attribute, are
            // skipped. For a repeated attribute name, the last setter's value wins.
            foreach (var setter in action.Setters)
            {
                if (setter.Attribute == null)
                {
                    continue;
                }

                var input = setter.Inputs.FirstOrDefault(i => i.Name == setter.Attribute.Name);
                if (input == null)
                {
                    continue;
                }

                // An empty inline value turns into a placeholder such as "##in:Price##" for
                // attribute "Price" and appends the setter's exported inputs. An inline value is
                // stored as-is and adds no slot.
                if (string.IsNullOrEmpty(setter.InlineValue))
                {
                    values[setter.Attribute.Name] = "##in:" + setter.Attribute.Name + "##";
                    inSlots.AddRange(_portExporter.ExportInputs(setter));
                }
                else
                {
                    values[setter.Attribute.Name] = setter.InlineValue;
                }
            }
            outAction.Values = values;
            // The slot order is the action's own inputs first, then the setter inputs in setter
            // order.
            outAction.InSlots = inSlots.ToList();

            _customPropertyExporter.ExportCustomProperties(action, outAction);
            return outAction;
        }
    }
}
