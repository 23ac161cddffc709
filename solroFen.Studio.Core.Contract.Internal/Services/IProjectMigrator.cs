/*
 * Declares migrating a project given as a FaultyProject.
 */
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Internal.Services
{
    public interface IProjectMigrator
    {
        void MigrateProject(FaultyProject project);
    }
}
