/*
 * Defines asynchronous export of a mobile project, returning any problems found as export issues.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract;

public interface IProjectExporter
{
    Task<IEnumerable<ExportIssue>> ExportProjectAsync(MobileProject project);
}
