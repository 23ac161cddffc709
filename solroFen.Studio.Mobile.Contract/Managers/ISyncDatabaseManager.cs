/*
 * Declares only creating a sync database item at a workflow canvas point and deleting it.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

public interface ISyncDatabaseManager
{
    SyncDatabase CreateSyncDatabase(Workflow workflow, Point position);

    void DeleteSyncDatabase(SyncDatabase syncDatabase);
}
