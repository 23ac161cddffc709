/*
 * Defines creating a ContainsItem item in a workflow at a given position and deleting it.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

public interface IContainsItemManager
{
    ContainsItem? CreateContainsItem(Workflow? workflow, Point position);
    void DeleteContainsItem(ContainsItem? contains);
}
