/*
 * Defines creating a FindEntity item in a workflow at a position, binding it to a domain class,
 * and deleting it.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

public interface IFindEntityManager
{
    FindEntity? CreateFindEntity(Workflow? workflow, Point position);
    void SetClass(FindEntity? findEntity, DomainClass? @class);
    void DeleteFindEntity(FindEntity? findEntity);
}
