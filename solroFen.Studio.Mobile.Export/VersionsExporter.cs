/*
 * Updates the project's version counters, writes them to versions.json and saves the solution so
 * the new numbers persist.
 */
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Json;

namespace solroFen.Studio.Mobile.Export;

internal class VersionsExporter
{
    private readonly IExportFileWriter _fileWriter;
    private readonly ISolutionSaver _solutionSaver;

    public VersionsExporter(IExportFileWriter fileWriter, ISolutionSaver solutionSaver)
    {
        _fileWriter = fileWriter;
        _solutionSaver = solutionSaver;
    }

    public void Export(string rootDirectory, MobileProject project)
    {
        if (project.IncrementContractVersionOnExport)
        {
            // The increment flags are one-shot. With ContractVersion 3 and the flag set, this
            // export writes 4 and clears the flag, so the next export keeps 4.
            project.IncrementContractVersionOnExport = false;
            project.ContractVersion++;
        }

        if (project.IncrementResourcesVersionOnExport)
        {
            project.IncrementResourcesVersionOnExport = false;
            project.ResourcesVersion++;
        }

        // The workflow version rises by one on every export.
        project.WorkflowVersion++;

        Json.Versions versions = new()
        {
            Contract = project.ContractVersion,
            Workflow = project.WorkflowVersion,
            Resources = project.ResourcesVersion
        };

        _fileWriter.WriteJson(rootDirectory, "versions.json", versions);
        // Saving persists both the incremented counters and the cleared flags.
        _solutionSaver.SaveSolution(project.Solution);
    }
}
