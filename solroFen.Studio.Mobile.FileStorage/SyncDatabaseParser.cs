/*
 * Maps a SyncDatabase entity to and from SyncDatabaseData for file storage. Only Id, Name,
 * Position and Size are copied directly. CustomPropertiesParser is called after them on both load
 * and save, so custom properties are handled in the same order each way.
 */
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.FileStorage.Parsing
{
    
    internal class SyncDatabaseParser
    {
        private readonly CustomPropertiesParser _customPropertiesParser = new CustomPropertiesParser();

        internal SyncDatabase LoadAction(SyncDatabaseData actionData, Workflow workflow)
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

        internal SyncDatabaseData SaveAction(SyncDatabase action)
        {
            // The record is built fresh for every save, so each call returns a new
            // SyncDatabaseData that is independent of earlier saves.
            var actionData = new SyncDatabaseData()
            {
                Id = action.Id,
                Name = action.Name,
                Position = action.Position,
                Size = action.Size
            };

            _customPropertiesParser.SaveCustomProperties(action, actionData);

            return actionData;
        }
    }
}
