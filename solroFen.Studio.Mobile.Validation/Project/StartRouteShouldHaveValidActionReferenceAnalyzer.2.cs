/*
 * Checks that a project's start route names an activator item in the referenced workflow and warns
 * under MP0004 when it does not. The workflow is looked for first among entities already in the
 * EntityCache; if it is not there, it is loaded from a matching .mwf file through the repository
 * and added to the cache, so later lookups reuse it. Action opens the project settings window
 * through the registry's presenter.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Project;

internal class StartRouteShouldHaveValidActionReferenceAnalyzer : Analyzer<MobileProject>
{
    private readonly IMobileWorkflowRepository _repository;
    private readonly IProjectRegistryInternal _registry;

    public StartRouteShouldHaveValidActionReferenceAnalyzer(IMobileWorkflowRepository repository, IProjectRegistryInternal registry)
    {
        _repository = repository;
        _registry = registry;
    }

    public override string Id => "MP0004";

    public override Severity Severity => Severity.Warning;

    public override string PropertyName => "StartRoute";

    public override Action<MobileProject> Action => (target) =>
    {
        var presenter = _registry.GetProjectPresenterForProject(target.Id);
        // If the registry returns no presenter for the project, the null-conditional call does
        // nothing.
        presenter?.ShowProjectSettingsWindow(target);
    };

    protected override async Task<ValidationResult> EvaluateAsync(MobileProject target, EntityCache context)
    {
        // An incomplete start route, lacking the route, the workflow name or the item name,
        // passes; only a fully named reference is checked.
        if (target.StartRoute is null)
        {
            return ValidationResult.ValidResult;
        }
        if (target.StartRoute.WorkflowName is null)
        {
            return ValidationResult.ValidResult;
        }
        if (target.StartRoute.ItemName is null)
        {
            return ValidationResult.ValidResult;
        }

        // Only workflows of this mobile project are considered, and the first one with
        // the name wins.
        var workflow = context.Entities.OfType<Core.Entities.Workflow.Workflow>().FirstOrDefault(w => w.Project is MobileProject p && p.Id == target.Id && w.Name == target.StartRoute.WorkflowName);

        if (workflow is null)
        {
            // Names are filtered to .mwf case-insensitively and then matched without extension, so
            // Main.MWF matches workflow name Main; when no file matches, the reference is not
            // judged.
            var workflowFile = target.AllItems.OfType<FileAsset>().Where(f => f.Name.EndsWith(".mwf", StringComparison.OrdinalIgnoreCase)).FirstOrDefault(f => f.NameWithoutExtension == target.StartRoute.WorkflowName);

            if (workflowFile is null)
            {
                return ValidationResult.ValidResult;
            }

            // A null load leaves workflow null, so itemFound below is false and the item is
            // reported as not found.
            workflow = await _repository.LoadWorkflowAsync(workflowFile);

            if (workflow is not null)
            {
                context.Entities.Add(workflow);
            }
        }

        // Only IActivator items count, so an item with the right name that is not an activator is
        // still reported as not found.
        var itemFound = workflow?.Items.OfType<IActivator>().FirstOrDefault(a => a.Name == target.StartRoute.ItemName) != null;

        if (!itemFound)
        {
            return new ValidationResult("") { Message = string.Format(Translations.StartRouteElementNameNotFoundMessage, target.StartRoute?.ItemName) };
        }

        return ValidationResult.ValidResult;
    }
}
