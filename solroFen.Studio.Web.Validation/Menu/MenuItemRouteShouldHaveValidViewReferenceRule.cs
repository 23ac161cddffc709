/*
 * Checks that a menu item's route endpoint names a view that exists in the named workflow, and
 * reports error SMN0006 otherwise. The workflow is first sought among the context's entities,
 * limited to those in a web project. Failing that, the matching .swf file in the item's project is
 * loaded through the repository and added to the context's entities. Endpoints lacking a workflow
 * or view name pass.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Menu;

internal class MenuItemRouteShouldHaveValidViewReferenceRule(IWebWorkflowRepository repository) : ValidationRule<MenuItem>
{
    private readonly IWebWorkflowRepository repository = repository;

    public override string Id => "SMN0006";

    public override Severity Severity => Severity.Error;

    public override string PropertyName => "Endpoint";

    protected override async Task<ValidationResult> EvaluateAsync(MenuItem target, ValidationContext context)
    {
        if (target.Action.Endpoint == null)
        {
            return ValidationResult.ValidResult;
        }
        if (target.Action.Endpoint?.WorkflowName == null)
        {
            return ValidationResult.ValidResult;
        }
        if (target.Action.Endpoint?.ViewName == null)
        {
            return ValidationResult.ValidResult;
        }
        // Names are compared exactly and case-sensitively, and the first matching workflow is
        // used.
        Core.Entities.Workflow.Workflow? workflow = context.Entities.OfType<Core.Entities.Workflow.Workflow>().FirstOrDefault(w => w.Project is WebProject &&  w.Name == target.Action.Endpoint.WorkflowName);
        if (workflow == null)
        {
            FileAsset? workflowAsset = target.Project.AllItems.OfType<FileAsset>().Where(f => f.Name.EndsWith(".swf", StringComparison.OrdinalIgnoreCase)).FirstOrDefault(f => f.NameWithoutExtension == target.Action.Endpoint.WorkflowName);
            if (workflowAsset == null)
            {
                // Without a workflow file this rule passes, because the missing workflow is
                // reported as SMN0004 by MenuItemRouteShouldHaveValidWorkflowReferenceRule.
                return ValidationResult.ValidResult;
            }
            Core.Entities.Workflow.Workflow? loadedWorkflow = await repository.LoadWorkflowAsync(workflowAsset);
            if (loadedWorkflow != null)
            {
                // Adding the loaded workflow to the shared entity collection lets the first lookup
                // above find it next time without another load.
                context.Entities.Add(loadedWorkflow);
                workflow = loadedWorkflow;
            }
        }
        // If loading returned null, the workflow stays null and no view is found, so the error
        // follows. For example, an endpoint naming workflow Orders and view Edit fails when
        // Orders.swf holds no WebView named Edit.
        WebView? referencedView = workflow?.AllItems.OfType<WebView>().FirstOrDefault(v => v.Name == target.Action.Endpoint.ViewName);
        if (referencedView == null)
        {
            return new ValidationResult(Id)
            {
                Message = string.Format(Translations.ViewNameNotFoundMessage, target.Action.Endpoint?.ViewName, target.Name),
                PropertyMessage = string.Format(Translations.ViewNameNotFoundPropertyMessage, target.Action.Endpoint?.ViewName)
            };
        }
        return ValidationResult.ValidResult;
    }
}
