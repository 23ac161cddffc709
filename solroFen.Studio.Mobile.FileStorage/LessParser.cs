/*
 * Copies Id, Name, Position and Size between a Less entity and its LessData, in both directions.
 * Loading also binds the new entity to the given workflow. No custom properties or other fields
 * are carried over.
 */
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;

namespace solroFen.Studio.Mobile.FileStorage.Parsing
{
    internal class LessParser
    {
        /// <summary>
        /// The workflow is passed to the constructor, so each loaded entity belongs to the workflow
        /// being read.
        /// </summary>
        internal Less LoadAction(LessData actionData, Workflow workflow)
        {
            //create object, for this Workflow only
            var action = new Less(workflow)
            {
                Id = actionData.Id,
                Name = actionData.Name,
                Position = actionData.Position,
                Size = actionData.Size
            };

            //return loaded action
            return action;
        }

        /// <summary>
        /// Stores exactly the four fields that LoadAction reads back; the workflow link itself is
        /// not stored.
        /// </summary>
        internal LessData SaveAction(Less action)
        {
            //create object
            var actionData = new LessData
            {
                Id = action.Id,
                Name = action.Name,
                Position = action.Position,
                Size = action.Size
            };

            //return created action data
            return actionData;
        }
    }
}
