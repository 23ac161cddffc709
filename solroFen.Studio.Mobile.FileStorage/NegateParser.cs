/*
 * Maps NegateData to a Negate action and back by copying id, name, position and size. Unlike most
 * parsers here it does not call CustomPropertiesParser.
 */
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Entities.Properties;
using solroFen.Studio.Mobile.FileStorage.Data;

namespace solroFen.Studio.Mobile.FileStorage.Parsing
{
    internal class NegateParser
    {
        internal Negate LoadAction(NegateData actionData, Core.Entities.Workflow.Workflow workflow)
        {
            var action = new Negate(workflow)
            {
                Id = actionData.Id,
                Name = actionData.Name,
                Position = actionData.Position,
                Size = actionData.Size
            };
            
            return action;
        }

        internal NegateData SaveAction(Negate action)
        {
            // The four fields written here are the same ones LoadAction reads.
            return new NegateData() { Id = action.Id, Name = action.Name, Position = action.Position, Size = action.Size };
        }
    }
}
