/*
 * Creates and deletes CreateEntity workflow items. A new CreateEntity comes from the generic
 * creator under the base name "CreateEntity" and is given one Setter before it is returned, so a
 * caller never gets one with an empty Setters list; deletion is passed to the mobile remover.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Routines.Managers;

internal class CreateEntityManager : ICreateEntityManager
{
    #region Fields

    private readonly IWorkflowItemCreator _creator;
    private readonly IMobileWorkflowItemRemover _remover;
    private readonly INamingScopeManager _namingScopeManager;

    #endregion

    #region Constructors

    public CreateEntityManager(IWorkflowItemCreator creator, IMobileWorkflowItemRemover remover, INamingScopeManager namingScopeManager)
    {
        _creator = creator;
        _remover = remover;
        _namingScopeManager = namingScopeManager;
    }

    #endregion

    #region ICreateEntityManager members

    public CreateEntity CreateCreateEntity(Workflow workflow, Point position)
    {
        var createEntity = _creator.CreateRootItem<CreateEntity>(workflow, position, "CreateEntity");

        var setter = new Setter(createEntity);

        // The setter is added to Setters before its name is scoped, the same add-then-name order
        // the edge managers use.
        createEntity.Setters.Add(setter);
        setter.Name = _namingScopeManager.ApplyNamingScope(setter, "Setter");

        return createEntity;
    }

    public void DeleteCreateEntity(CreateEntity createEntity)
    {
        _remover.Remove(createEntity);
    }

    #endregion
}
