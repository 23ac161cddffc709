using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
/// Validates that a route has a valid workflow reference.
/// When a route has an endpoint, a referenced workflow name that is not null
/// must exist as a file asset in the current project.
/// </summary>
/// <remarks>This validation rule is used to ensure that navigational and routing data in workflows consistently
/// references existing workflow files within the project. It is typically applied during project validation to prevent
/// broken links between views and their source workflows. The validation checks if the route endpoint exists, if the
/// workflow name is null (valid state), or matches an existing file asset name in the project.
/// </remarks>
internal class RouteShouldHaveValidWorkflowReferenceRule : ValidationRule<Route>
{
    public override string Id => "SWF0008";
    public override Severity Severity => Severity.Error;
    public override string PropertyName => nameof(Route.Endpoint);
    protected override async Task<ValidationResult> EvaluateAsync(Route target, ValidationContext context)
    {
        // Only routes that name a workflow are checked. A route without an endpoint, or with a
        // null workflow name, passes.
        await Task.Yield(); //Avoid sync overload ambiguity
        if (target.Endpoint == null)
            return ValidationResult.ValidResult;
        if (target.Endpoint.WorkflowName == null)
            return ValidationResult.ValidResult; // Always valid, must be handled by NoRouteRule

        // A workflow name exists only as a project file ending in ".swf" whose name without the
        // extension matches exactly. For example, "Orders" matches "Orders.SWF" but not
        // "orders.swf".
        var file = target.Project.AllItems.OfType<FileAsset>().
                Where(f => f.Name.EndsWith(".swf", StringComparison.OrdinalIgnoreCase)).
                FirstOrDefault(f => f.NameWithoutExtension == target.Endpoint.WorkflowName);
        // Only the file's presence is checked here. Whether the named view exists inside it is
        // checked by SWF0010.
        if (file == null)
            return new ValidationResult(Translations.WorkflowNameNotFoundMessage)
            {
                Message = string.Format(Translations.WorkflowNameNotFoundMessage,
                    target.Endpoint?.WorkflowName, target.Name),
                PropertyMessage = string.Format(Translations.WorkflowNameNotFoundPropertyMessage, target.Endpoint?.WorkflowName)
            };
        return ValidationResult.ValidResult;
    }
}
