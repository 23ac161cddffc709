/*
 * Warns when a create-entity action leads to a mobile view that is neither a Wizard nor a Grid.
 * EvaluateAsync asks the locator for the action's successors, filtered to MobileView items and
 * sharing the EntityCache. It accepts the action when every view found is a Wizard or a Grid.
 * Otherwise it returns a Workflow warning carrying the action's name.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;
using System.Linq;

namespace solroFen.Studio.Mobile.Validation.Workflow;

internal class CreateEntityActionShouldEndInWizardAnalyzer : Analyzer<CreateEntity>
{
    private readonly IWorkflowItemLocator _locator;

    public CreateEntityActionShouldEndInWizardAnalyzer(IWorkflowItemLocator locator)
    {
        _locator = locator;
    }

    public override string Id => "MWF0018";

    public override Severity Severity => Severity.Warning;

    public override string PropertyName => string.Empty;

    protected override async Task<ValidationResult> EvaluateAsync(CreateEntity target, EntityCache context)
    {
        // The filter limits the search to MobileView items, so the check below only sees views.
        var items = await _locator.FindSuccessorsAsync(target,
            new LocateOptions
            {
                Cache = context,
                Filter = i => i is MobileView
            });

        // All is true on an empty sequence, so an action that reaches no view passes.
        if (items.All(s => s is Wizard || s is Grid))
        {
            return ValidationResult.ValidResult;
        }

        // Only Message is set on this result, formatted with the action's Name.
        return new ValidationResult(nameof(Translations.Workflow))
        {
            Message = string.Format(
                Translations.CreateEntityActionShouldEndInWizardMessage,
                    target.Name)
        };
    }
}
