/*
 * Exports a web project asynchronously and returns a sequence of export issues as its result.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Contract;

public interface IProjectExporter
{
    Task<IEnumerable<ExportIssue>> ExportProjectAsync(WebProject project);
}
