/*
 * Registers the class-routine services with the host's registry, mapping IDomainManager to
 * DomainManager and IWebserviceChanger to ChangeWebserviceRoutine.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Internal.Services;

namespace solroFen.Studio.Core.ClassRoutines;

[Component]
public class ClassRoutinesComponent : IComponent, IServiceContributor
{
    #region Properties

    /// <summary>
    /// Type.Namespace is nullable for types outside any namespace, hence the empty-string fallback.
    /// </summary>
    public string Name => typeof(ClassRoutinesComponent).Namespace ?? string.Empty;

    #endregion

    #region Methods

    public void RegisterServices(IServiceRegistry registry)
    {
        registry.RegisterService<IDomainManager, DomainManager>();
        registry.RegisterService<IWebserviceChanger, ChangeWebserviceRoutine>();
    }

    #endregion
}
