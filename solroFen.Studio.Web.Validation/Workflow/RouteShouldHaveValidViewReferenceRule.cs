using solroFen.Studio.Core.Contract.Internal;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Import;
using solroFen.Studio.Web.Validation.Properties;


namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
/// Defines a rule that requires a route to reference a valid view within its associated workflow instance.
/// A route is considered valid if it has an endpoint and references an existing view.
/// </summary>
/// <remarks>
/// This rule is used to ensure the navigational correctness of workflow routes. Routes with invalid view 
/// references are flagged as errors. Routes without endpoints are ignored as a valid state suppresses 
/// the need for endpoint validation. The rule is applied at the route level using the specified 
/// <see cref="IWebWorkflowRepository"/> to load target workflows.
/// </remarks>
internal class RouteShouldHaveValidViewReferenceRule(IWebWorkflowRepository repository) : ValidationRule<Route>
{
    private readonly IWebWorkflowRepository _repository = repository;

    /// <inheritdoc />
    public override string Id => "SWF0010";

    /// <inheritdoc />
    public override Severity Severity => Severity.Error;

    /// <inheritdoc />
    public override string PropertyName => nameof(Route.Endpoint);

    /// <inheritdoc />
    protected override async Task<ValidationResult> EvaluateAsync(Route target, ValidationContext context)
    {
        // No endpoint means the route targets nothing by name, so there is no view reference to
        // check here.
        if (target.Endpoint == null)
            return ValidationResult.ValidResult;
        if (target.Endpoint.WorkflowName == null)
            return ValidationResult.ValidResult; // Always valid, must be handled by NoRouteRule
        if (target.Endpoint.ViewName == null)
            return ValidationResult.ValidResult; // Always valid, must be handled by NoViewReferenceRule

        //Cache all models, so the workflow must be loaded only
        //once if multiple routes point to different views within the same workflow.
        var workflow = context.Entities.OfType<Core.Entities.Workflow.Workflow>()
           .FirstOrDefault(w => w.Project is WebProject && w.Name == target.Endpoint.WorkflowName);
        // Only workflows in web projects are reused from the shared entity list. A workflow that
        // is not cached yet is loaded from its ".swf" file and added, so later routes into the
        // same workflow skip the load.
        if (workflow == null)
        {
            // The file is matched by name without extension and is case-sensitive, while the
            // ".swf" suffix match ignores case.
            var file = target.Project.AllItems.OfType<FileAsset>().
                Where(f => f.Name.EndsWith(".swf", StringComparison.OrdinalIgnoreCase)).
                FirstOrDefault(f => f.NameWithoutExtension == target.Endpoint.WorkflowName);
            if (file == null)
                return ValidationResult.ValidResult; // Always valid, must be handled by NoWorkflowReferenceRule
            workflow = await _repository.LoadWorkflowAsync(file);
            // If loading yields null, nothing is cached, and the lookup below then reports the
            // view as not found.
            if (workflow != null)
            {
                context.Entities.Add(workflow);
            }
        }
        // The view name match is exact and takes the first match. Duplicate view names are left to
        // the unique-name rule.
        var webViewItem = workflow?.AllItems.OfType<WebView>().FirstOrDefault(v => v.Name == target.Endpoint.ViewName);
        if (webViewItem == null)
            return new ValidationResult(Translations.ViewNameNotFoundMessage)
            {
                Message = string.Format(Translations.ViewNameNotFoundMessage,
                    target.Endpoint?.ViewName, target.Name),
                PropertyMessage = string.Format(Translations.ViewNameNotFoundPropertyMessage,
                    target.Endpoint?.ViewName)
            };
        return ValidationResult.ValidResult;
    }
}
