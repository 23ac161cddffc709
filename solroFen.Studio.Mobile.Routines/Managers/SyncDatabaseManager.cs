/*
 * Creates sync-database workflow items at a given position under the base name "SyncDatabase"
 * through the shared root item creator, and deletes them through the mobile item remover. The
 * manager keeps no state beyond these two services.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Routines.Managers;

internal class SyncDatabaseManager : ISyncDatabaseManager
{
    private readonly IWorkflowItemCreator _creator;
    private readonly IMobileWorkflowItemRemover _remover;

    public SyncDatabaseManager(IWorkflowItemCreator creator, IMobileWorkflowItemRemover remover)
    {
        _creator = creator;
        _remover = remover;
    }

    public SyncDatabase CreateSyncDatabase(Core.Entities.Workflow.Workflow workflow, Point position)
    {
        return _creator.CreateRootItem<SyncDatabase>(workflow, position, "SyncDatabase");
    }

    public void DeleteSyncDatabase(SyncDatabase syncDatabase)
    {
        _remover.Remove(syncDatabase);
    }
}
