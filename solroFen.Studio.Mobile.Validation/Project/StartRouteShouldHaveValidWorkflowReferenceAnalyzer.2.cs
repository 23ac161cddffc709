/*
 * Flags a mobile project whose start route names a workflow with no matching ".mwf" file among the
 * project's items, reporting a warning. Projects without a start route or workflow name pass. The
 * attached action opens the project settings window through the registry's presenter.
 */
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Validation.Project;

/// <summary>
/// Validates that the project's start route references a valid workflow.
/// </summary>
internal class StartRouteShouldHaveValidWorkflowReferenceAnalyzer : Analyzer<MobileProject>
{
    private readonly IProjectRegistryInternal _registry;

    public StartRouteShouldHaveValidWorkflowReferenceAnalyzer(IProjectRegistryInternal registry)
    {
        _registry = registry;
    }

    /// <inheritdoc/>
    public override string Id => "MP0003";

    /// <inheritdoc/>
    public override Severity Severity => Severity.Warning;

    public override string PropertyName => nameof(MobileProject.StartRoute);

    public override Action<MobileProject> Action => target =>
    {
        // If the registry has no presenter for this project id, the action does nothing.
        _registry.GetProjectPresenterForProject(target.Id)?.ShowProjectSettingsWindow(target);
    };

    /// <inheritdoc/>
    protected override async Task<ValidationResult> EvaluateAsync(MobileProject target, EntityCache context)
    {
        await Task.Yield();
        if (target.StartRoute == null)
            return ValidationResult.ValidResult;

        if (target.StartRoute.WorkflowName == null)
            return ValidationResult.ValidResult;

        // The extension check ignores case, but the name match does not: "Main.MWF" satisfies
        // workflow name "Main", yet not "main".
        var referencedWorkflow = target.AllItems
            .OfType<FileAsset>()
            .Where(f => f.Name.EndsWith(".mwf", StringComparison.OrdinalIgnoreCase))
            .FirstOrDefault(f => f.NameWithoutExtension == target.StartRoute.WorkflowName);

        if (referencedWorkflow == null)
        {
            // The result carries this analyzer's Id, with the missing workflow name filled into
            // the translated message.
            return new ValidationResult(Id)
            {
                Message = string.Format(Properties.Translations.StartRouteWorkflowNameNotFoundMessage, target.StartRoute?.WorkflowName)
            };
        }

        return ValidationResult.ValidResult;
    }
}
