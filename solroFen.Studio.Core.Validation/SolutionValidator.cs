using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Issues;
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace solroFen.Studio.Core.Validation;

/// <summary>
/// Runs every registered analyzer over the entities of a solution or a project and reports the
/// issues found through a <see cref="SolutionValidatedMessage"/>. As <see cref="IValidator"/> it
/// checks single entities (the property explorer) without reporting them.
/// </summary>
public class SolutionValidator : ISolutionValidator, IValidator
{
    private readonly AnalyzerRegistry _analyzerRegistry;
    private readonly IProjectRegistryInternal _projectRegistry;
    private readonly IMessageBroker _messageBroker;

    public SolutionValidator(AnalyzerRegistry analyzerRegistry, IProjectRegistryInternal projectRegistry, IMessageBroker messageBroker)
    {
        _analyzerRegistry = analyzerRegistry;
        _projectRegistry = projectRegistry;
        _messageBroker = messageBroker;
    }

    /// <summary>
    /// The solution's own entities (itself, its projects, classes and attributes) come first, then
    /// those each project's manager returns.
    /// </summary>
    public async Task<IEnumerable<ValidationIssue>> ValidateSolutionAsync(Solution solution)
    {
        var entities = new List<Entity> { solution };
        entities.AddRange(solution.Projects);
        entities.AddRange(solution.Classes);
        entities.AddRange(solution.Classes.SelectMany(c => c.Attributes));

        foreach (var project in solution.Projects)
        {
            entities.AddRange(await GetProjectEntitiesAsync(project));
        }

        return await ValidateAndReportAsync(entities);
    }

    public async Task<IEnumerable<ValidationIssue>> ValidateProjectAsync(Project project)
    {
        var entities = new List<Entity> { project };
        entities.AddRange(await GetProjectEntitiesAsync(project));

        return await ValidateAndReportAsync(entities);
    }

    public Task<ValidationIssue[]> ValidateAsync(Entity entity)
    {
        return ValidateAsync([entity]);
    }

    public async Task<ValidationIssue[]> ValidateAsync(IEnumerable<Entity> entities)
    {
        return (await ValidateCoreAsync(entities)).ToArray();
    }

    /// <summary>
    /// A faulty project or one without a registered manager has no entities to offer.
    /// </summary>
    private async Task<IEnumerable<Entity>> GetProjectEntitiesAsync(Project project)
    {
        if (project is FaultyProject)
        {
            return [];
        }

        var manager = _projectRegistry.GetProjectManagerForProject(project.Id);
        if (manager == null)
        {
            return [];
        }

        return await manager.GetAllProjectEntitiesAsync(project);
    }

    private async Task<IEnumerable<ValidationIssue>> ValidateAndReportAsync(IEnumerable<Entity> entities)
    {
        var issues = await ValidateCoreAsync(entities);
        _messageBroker.Raise(new SolutionValidatedMessage(issues));
        return issues;
    }

    private async Task<List<ValidationIssue>> ValidateCoreAsync(IEnumerable<Entity> entities)
    {
        var targets = entities.Distinct<Entity>(ReferenceEqualityComparer.Instance).ToList();
        // Analyzers may add entities they load (e.g. referenced workflows) to the shared cache, so
        // they run one after another over the snapshot taken above.
        var context = new EntityCache(targets);
        var issues = new List<ValidationIssue>();

        foreach (var entity in targets)
        {
            foreach (var analyzer in _analyzerRegistry.Analyzers)
            {
                var result = await analyzer.EvaluateAsync(entity, context);
                issues.AddRange(ToIssues(analyzer, entity, result));
            }
        }

        return issues;
    }

    /// <summary>
    /// A composite result yields one issue per failed part, so each keeps its own property name.
    /// </summary>
    private static IEnumerable<ValidationIssue> ToIssues(IAnalyzer analyzer, IEntity entity, ValidationResult result)
    {
        if (result.IsValid)
        {
            return [];
        }

        if (result is CompositeValidationResult composite)
        {
            return composite.Results.SelectMany(r => ToIssues(analyzer, entity, r));
        }

        return [new ValidationIssue(analyzer, entity, result)];
    }
}
