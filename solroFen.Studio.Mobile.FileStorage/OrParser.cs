/*
 * Maps OrData to an Or action and back. Besides the common fields it keeps NumberOfInputs, and on
 * load it resizes the action's input ports to match that number. Only the count is stored; the
 * ports themselves are recreated. No custom properties are handled.
 */
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Entities.Properties;
using System.Linq;
using solroFen.Studio.Mobile.FileStorage.Data;

namespace solroFen.Studio.Mobile.FileStorage.Parsing
{
    internal class OrParser
    {
        internal Or LoadAction(OrData actionData, Core.Entities.Workflow.Workflow workflow)
        {
            var action = new Or(workflow)
            {
                Id = actionData.Id,
                Name = actionData.Name,
                Position = actionData.Position,
                Size = actionData.Size,
                NumberOfInputs = actionData.NumberOfInputs
            };

            // Worked example: if the stored count is 4 and the new action holds 2 inputs, the
            // first loop adds "in3" and "in4". If the count is 1 and 2 inputs exist, the last
            // input is removed. A negative count empties the list, and Last() then throws
            // InvalidOperationException.
            if (action.NumberOfInputs != action.Inputs.Count)
            {
                while (action.NumberOfInputs > action.Inputs.Count)
                {
                    // Each new port is named after its 1-based position, taken from the count
                    // before the add.
                    action.Inputs.Add(new Input(action, $"in{action.Inputs.Count + 1}",
                        Translations.OrInputDescription, PortType.Boolean));
                }

                while (action.NumberOfInputs < action.Inputs.Count)
                {
                    action.Inputs.Remove(action.Inputs.Last());
                }
            }

            return action;
        }

        internal OrData SaveAction(Or action)
        {
            return new OrData() { Id = action.Id, Name = action.Name, Position = action.Position, Size = action.Size, NumberOfInputs = action.NumberOfInputs };
        }
    }
}
