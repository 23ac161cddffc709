/*
 * Reads a SyncActionData record into a SyncDatabase entity of the given workflow. Only the common
 * fields (Id, Name, Position and Size) are copied before custom properties are applied. There is
 * no save method. The Obsolete attribute names SyncDatabaseParser, which handles SyncDatabaseData
 * in both directions and builds the same SyncDatabase type.
 */
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.FileStorage.Parsing
{
    [System.Obsolete("This class is deprecated since version 2.6. It will be removed in Version 2.12. Use the new class "+nameof(SyncDatabaseParser)+" instead.")]
    internal class SyncActionParser
    {
        private readonly CustomPropertiesParser _customPropertiesParser = new CustomPropertiesParser();

        internal SyncDatabase LoadAction(SyncActionData actionData, Workflow workflow)
        {
            var syncAction = new SyncDatabase(workflow)
            {
                Id = actionData.Id,
                Name = actionData.Name,
                Position = actionData.Position,
                Size = actionData.Size
            };

            _customPropertiesParser.LoadCustomProperties(syncAction, actionData);

            return syncAction;
        }
    }
}
