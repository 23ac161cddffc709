/*
 * Loads and saves And gate actions. Only the input count is stored, and the input list is rebuilt
 * from that count on load.
 */
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities.Properties;
using System.Linq;

namespace solroFen.Studio.Mobile.FileStorage.Parsing;

internal class AndParser
{
    internal And LoadAction(AndData actionData, solroFen.Studio.Core.Entities.Workflow.Workflow workflow)
    {
        var and = new And(workflow)
        {
            Id = actionData.Id,
            Name = actionData.Name,
            Position = actionData.Position,
            Size = actionData.Size,
            NumberOfInputs = actionData.NumberOfInputs
        };
        // Brings the entity's input list in line with the stored count. Missing inputs are
        // appended with sequential names, and surplus ones are dropped from the end. Example: a
        // count of 3 with two existing inputs adds one named in3, while a count of 1 with two
        // inputs removes the second.
        if (and.NumberOfInputs != and.Inputs.Count)
        {
            while (and.NumberOfInputs > and.Inputs.Count)
            {
                and.Inputs.Add(new Input(and, $"in{and.Inputs.Count + 1}", Translations.AndInputDescription));
            }
            while (and.NumberOfInputs < and.Inputs.Count)
            {
                and.Inputs.Remove(and.Inputs.Last());
            }
        }

        return and;
    }

    internal AndData SaveAction(And action)
    {
        return new AndData
        {
            Id = action.Id,
            Name = action.Name,
            Position = action.Position,
            Size = action.Size,
            NumberOfInputs = action.NumberOfInputs
        };
    }
}
