namespace solroFen.Studio.Mobile.Validation.Project;

using System;
using System.Linq;
using System.Threading.Tasks;
using Contract;
using Core.Contract.Internal.Services;
using Core.Entities.Issues;
using Core.Entities.SolutionItems;
using Core.Entities.Workflow;
using Mobile.Entities;
using Properties;

/// <summary>
/// Defines a validation rule that ensures the referenced workflow item name in the start route
/// of a mobile project exists within its corresponding workflow file.
/// </summary>
internal class StartRouteShouldHaveValidActionReferenceRule : ValidationRule<MobileProject>
{
    private readonly IMobileWorkflowRepository _repository;
    private readonly IProjectRegistryInternal _registry;


    /// <summary>
    /// Initialisiert eine neue Instanz der Klasse <see cref="StartRouteShouldHaveValidActionReferenceRule"/>.
    /// </summary>
    /// <param name="repository">Repository zum Laden der Workflows.</param>
    /// <param name="registry">Projektregistrierungsobjekt.</param>
    public StartRouteShouldHaveValidActionReferenceRule(IMobileWorkflowRepository repository, IProjectRegistryInternal registry)
    {
        _repository = repository;
        _registry = registry;
    }

    /// <summary>
    /// Gets the unique identifier for the validation rule.
    /// The identifier is used to distinguish this rule from others in the system.
    /// </summary>
    public override string Id => "MP0004";

    /// <summary>
    /// Gets the severity level of the validation rule.
    /// It determines the importance or criticality of the rule and how it is treated during validation processes.
    /// </summary>
    public override Severity Severity => Severity.HighestPriority;

    /// <summary>
    /// Gets the name of the property that this validation rule applies to.
    /// The property name identifies the specific property of the target entity being validated.
    /// </summary>
    public override string PropertyName => "StartRoute";

    /// <summary>
    /// Gets the delegate action to be executed when validation issues are detected by the rule.
    /// The action typically includes operations such as showing or updating project settings.
    /// </summary>
    public override Action<MobileProject>? Action => target
        => _registry.GetProjectPresenterForProject(target.Id)?
            .ShowProjectSettingsWindow(target);

    /// <summary>
    /// Evaluates the provided mobile project based on a validation rule.
    /// </summary>
    /// <param name="target">The mobile project being validated.</param>
    /// <param name="context">The validation context which may provide additional evaluation support.</param>
    /// <returns>A validation result indicating whether the mobile project is valid or not.</returns>
    protected override async Task<ValidationResult?> EvaluateAsync(MobileProject target, ValidationContext context)
    {
        // A missing or partly filled start route passes here, because those cases belong to other
        // rules; this avoids reporting the same problem twice.
        if (target.StartRoute is null)
            return ValidationResult.ValidResult;

        if (target.StartRoute.WorkflowName is null)
            return ValidationResult.ValidResult;

        if (target.StartRoute.ItemName is null)
            return ValidationResult.ValidResult;

        // A workflow already held in the context is reused first, which avoids loading the same
        // file again during one validation run.
        var activeWorkflow = context.Entities.OfType<Workflow>()
            .FirstOrDefault(w => w.Project is MobileProject p && p.Id == target.Id && w.Name == target.StartRoute.WorkflowName);

        if (activeWorkflow is null)
        {
            // The file is matched by name without extension, so the route's workflow name must not
            // include .mwf. A missing file passes here because the workflow reference rule already
            // reports it.
            var file = target.AllItems.OfType<FileAsset>()
                .Where(f => f.Name.EndsWith(".mwf", System.StringComparison.OrdinalIgnoreCase))
                .FirstOrDefault(f => f.NameWithoutExtension == target.StartRoute.WorkflowName);
            if (file is null)
                return ValidationResult.ValidResult;
            activeWorkflow = await _repository.LoadWorkflowAsync(file);

            // A loaded workflow is added to the context so later rules in the same run can find it
            // without loading it again.
            if(activeWorkflow is not null)
                context.Entities.Add(activeWorkflow);
        }

        // A failed load leaves activeWorkflow null, and the null-conditional access then reports
        // the item as not found. The item name must match an activator exactly.
        if (activeWorkflow?.Items.OfType<IActivator>()
                .FirstOrDefault(a => a.Name == target.StartRoute.ItemName) is null)
        {
            return new ValidationResult
            {
                Message = string.Format(Translations.StartRouteElementNameNotFoundMessage, target.StartRoute?.ItemName),
            };
        }

        return ValidationResult.ValidResult;
    }
}
