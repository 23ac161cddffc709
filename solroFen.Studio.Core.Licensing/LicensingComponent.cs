/*
 * Plugs licensing into the host by registering LicenseChecker as the ILicenseManager service,
 * under a name taken from this class's namespace.
 */
namespace solroFen.Studio.Core.Licensing;

using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Services;

public class LicensingComponent : IComponent, IServiceContributor
{
    public string Name => typeof(LicensingComponent).Namespace ?? string.Empty;

    public void RegisterServices(IServiceRegistry registry)
    {
        registry.RegisterService<ILicenseManager, LicenseChecker>();
    }
}
