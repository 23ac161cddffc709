/*
 * Checks that a menu item's route endpoint names a workflow file present in the item's project,
 * and reports error SMN0004 otherwise. Endpoints without a workflow name pass. The check only
 * looks for the file and does not load it.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Menu;

internal class MenuItemRouteShouldHaveValidWorkflowReferenceRule : ValidationRule<MenuItem>
{
    public override string Id => "SMN0004";

    public override Severity Severity => Severity.Error;

    public override string PropertyName => "Endpoint";

    protected override async Task<ValidationResult> EvaluateAsync(MenuItem target, ValidationContext context)
    {
        await Task.Yield();
        if (target.Action.Endpoint == null)
        {
            return ValidationResult.ValidResult;
        }
        if (target.Action.Endpoint.WorkflowName == null)
        {
            return ValidationResult.ValidResult;
        }
        // A file matches when its name ends in .swf in any letter case and its name without
        // extension equals WorkflowName exactly. So Orders.SWF satisfies Orders but not orders.
        FileAsset? workflowAsset = target.Project.AllItems.OfType<FileAsset>().Where(f => f.Name.EndsWith(".swf", StringComparison.OrdinalIgnoreCase)).FirstOrDefault(f => f.NameWithoutExtension == target.Action.Endpoint.WorkflowName);
        if (workflowAsset == null)
        {
            return new ValidationResult(Id)
            {
                Message = string.Format(Translations.WorkflowNameNotFoundMessage, target.Action.Endpoint?.WorkflowName, target.Name),
                PropertyMessage = string.Format(Translations.WorkflowNameNotFoundPropertyMessage, target.Action.Endpoint?.WorkflowName)
            };
        }
        return ValidationResult.ValidResult;
    }
}
