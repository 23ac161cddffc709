/*
 * Defines creating an EditEntity item in a workflow at a given point and deleting it.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

public interface IEditEntityManager
{
    EditEntity? CreateEditEntity(Workflow? workflow, Point point);
    void DeleteEditEntity(EditEntity? editEntity);
}
