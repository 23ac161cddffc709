/*
 * Builds a JSON create action for a CreateEntity item. Each usable setter is turned into an entry
 * in a value map, which holds either the setter's inline text or an input placeholder; a
 * placeholder also adds the setter's ports as input slots. The action's own input ports are not
 * exported.
 */
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Export.Workflow.Activators
{
    internal class CreateEntityExporter
    {
        private readonly EdgeExporter _edgeExporter;
        private readonly PortExporter _portExporter;
        private readonly CustomPropertyExporter _customPropertyExporter;

        public CreateEntityExporter(
            EdgeExporter edgeExporter,
            PortExporter portExporter,
            CustomPropertyExporter customPropertyExporter)
        {
            _edgeExporter = edgeExporter;
            _portExporter = portExporter;
            _customPropertyExporter = customPropertyExporter;
        }

        public solroFen.Studio.Mobile.Json.Action Export(CreateEntity action)
        {
            // If Class is null, concatenating the null name yields just "create:".
            var outAction = new solroFen.Studio.Mobile.Json.Action()
            {
                Name = $"{action.Workflow}:{action.Name}",
                Activity = "create:" + action.Class?.Name,
                FollowActivator = _edgeExporter.ExportEdge(action),
                OutSlots = _portExporter.ExportOutputs(action),
            };

            // Maps attribute names to their values; a later setter for the same attribute
            // overwrites the earlier entry.
            var values = new Dictionary<string, string>();
            var inSlots = new List<solroFen.Studio.Mobile.Json.Slot>();
            foreach (var setter in action.Setters)
            {
                // Setters without an attribute are skipped and contribute neither a value nor a
                // slot.
                if (setter.Attribute == null)
                {
                    continue;
                }

                // A setter counts only if it has an input port named exactly like its attribute;
                // otherwise it is ignored.
                var input = setter.Inputs.FirstOrDefault(i => i.Name == setter.Attribute.Name);
                if (input == null)
                {
                    continue;
                }

                // With no inline value, the value becomes a placeholder, so attribute "Title"
                // gives "##in:Title##", and the setter's inputs are exported as slots to feed it.
                if (string.IsNullOrEmpty(setter.InlineValue))
                {
                    values[setter.Attribute.Name] = "##in:" + setter.Attribute.Name + "##";
                    inSlots.AddRange(_portExporter.ExportInputs(setter));
                }
                else
                {
                    // A non-empty inline value is stored literally and adds no input slot.
                    values[setter.Attribute.Name] = setter.InlineValue;
                }
            }
            outAction.Values = values;
            outAction.InSlots = inSlots.ToList();

            _customPropertyExporter.ExportCustomProperties(action, outAction);
            return outAction;
        }
    }
}
