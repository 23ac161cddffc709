/*
 * Writes contract.json for a mobile project, with one contract class per solution class not
 * excluded by its mobile extension, plus the base classes derived from the solution classes. Both
 * maps are keyed by name, so a later entry with an equal name replaces an earlier one.
 */
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Json;

namespace solroFen.Studio.Mobile.Export.Contract;

internal class ContractExporter
{
    private readonly ContractClassExporter _contractClassExporter;
    private readonly BaseClassExporter _baseClassExporter;
    private readonly IExportFileWriter _fileWriter;

    public ContractExporter(IExportFileWriter fileWriter, ContractClassExporter contractClassExporter,
        BaseClassExporter baseClassExporter)
    {
        _fileWriter = fileWriter;
        _contractClassExporter = contractClassExporter;
        _baseClassExporter = baseClassExporter;
    }

    public void Export(string rootDirectory, MobileProject project)
    {
        var contract = new Json.Contract();

        foreach (var domainClass in project.Solution.Classes)
        {
            var mobileClass = project.ClassExtensions.FirstOrDefault(e =>
                e.DomainClass == domainClass);
            // A class with no extension is exported; only an extension with ExcludeFromProject set
            // skips it.
            if (mobileClass is not { ExcludeFromProject: true })
            {
                var contractClass = _contractClassExporter.ExportContractClass(domainClass, project);
                contract.ContractClasses[contractClass.Name] = contractClass;
            }
        }

        // Receives every solution class, excluded ones included, so their external classes still
        // yield base classes.
        foreach (var baseClass in _baseClassExporter.ExportBaseClasses(project.Solution.Classes))
        {
            contract.BaseClasses[baseClass.Name] = baseClass;
        }

        _fileWriter.WriteJson(rootDirectory, "contract.json", contract);
    }
}
