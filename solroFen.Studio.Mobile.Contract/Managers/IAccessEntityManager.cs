/*
 * Defines creating an access entity item in a workflow at a given position and deleting it again.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

public interface IAccessEntityManager
{
    AccessEntity? CreateAccessEntity(Workflow? workflow, Point position);
    void DeleteAccessEntity(AccessEntity? accessEntity);
}
