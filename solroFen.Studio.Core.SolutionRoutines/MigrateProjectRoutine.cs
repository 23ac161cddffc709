/*
 * Upgrades a faulty project through the first project manager that reports it needs an upgrade,
 * and logs success.
 */
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.SolutionItems;
using System.Linq;

namespace solroFen.Studio.Core.SolutionRoutines;

internal class MigrateProjectRoutine : IProjectMigrator
{
    private readonly IProjectRegistryInternal _projectRegistry;
    private readonly ILogger _logger;

    public MigrateProjectRoutine(IProjectRegistryInternal projectRegistry, ILogger logger)
    {
        _projectRegistry = projectRegistry;
        _logger = logger;
    }

    public void MigrateProject(FaultyProject project)
    {
        // The managers are gathered from the registered projects' Manager properties. The first
        // one whose NeedsUpgrade returns true is used, in registry order.
        var projectManager = _projectRegistry
            .GetAllProjects()
            .Select(p => p.Manager)
            .FirstOrDefault(m => m.NeedsUpgrade(project));

        if (projectManager is null)
        {
            // No manager claims the project, so nothing is migrated and nothing is logged.
            return;
        }

        projectManager.MigrateProject(project);

        _logger.Log($"Successfully upgraded project '{project.Name}'.");
    }
}
