/*
 * Registers Excel handling with the host as a component named after its namespace, which maps
 * IExcelFileConverter to ExcelFileConverter in the service registry.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Services;

namespace solroFen.Studio.Core.ExcelHandling;

public class ExcelHandlingComponent : IComponent, IServiceContributor
{
    #region Implementation of IComponent

    /// <summary>
    /// Type.Namespace is nullable, so an empty name is returned when it has none.
    /// </summary>
    public string Name => typeof(ExcelHandlingComponent).Namespace ?? string.Empty;

    #endregion

    #region Implementation of IServiceContributor

    public void RegisterServices(IServiceRegistry registry)
    {
        registry.RegisterService<IExcelFileConverter, ExcelFileConverter>();
    }

    #endregion
}
