using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

/// <summary>
/// Creates and deletes CreateEntity steps.
/// </summary>
public interface ICreateEntityManager
{
    CreateEntity? CreateCreateEntity(Workflow? workflow, Point position);
    void DeleteCreateEntity(CreateEntity? createEntity);
}
