/*
 * Checks whether a project needs upgrading; migration takes a FaultyProject rather than a plain
 * Project.
 */
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Web.Contract;

public interface IProjectMigrator
{
    bool NeedsUpgrade(Project project);
    void MigrateProject(FaultyProject project);
}
