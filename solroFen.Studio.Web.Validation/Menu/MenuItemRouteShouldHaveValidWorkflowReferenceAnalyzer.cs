using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Validation.Menu;

/// <summary>
/// Validates that a menu item that references a workflow in the menu item route gets its
/// reference validated to constain an actual workflow element. It determins that by looking for the corresponding swf asset. 
/// By convention views should be called like this.
/// </summary>
internal class MenuItemRouteShouldHaveValidWorkflowReferenceAnalyzer : Analyzer<MenuItem>
{
    /// <inheritdoc/>
    public override string Id => "SMN0004";

    /// <inheritdoc/>
    public override Severity Severity => Severity.Error;

    /// <inheritdoc/>
    public override string PropertyName => nameof(MenuItem.Endpoint);

    /// <inheritdoc/>
    protected override async Task<ValidationResult> EvaluateAsync(MenuItem target, EntityCache context)
    {
        // Nothing here is awaited, so the yield keeps the method asynchronous and hands control
        // back before the synchronous checks run.
        await Task.Yield();
        if (target.Action.Endpoint == null)
        {
            return ValidationResult.ValidResult;
        }

        // Only the workflow name is checked here; the view name is left to the view reference
        // check.
        if (target.Action.Endpoint.WorkflowName == null)
        {
            return ValidationResult.ValidResult;
        }

        // A workflow is taken to exist when the project holds an ".swf" asset whose name without
        // extension equals the workflow name. The suffix test ignores case, but the name
        // comparison does not.
        var document = target.Project.AllItems.OfType<FileAsset>().Where(f => f.Name.EndsWith(".swf", StringComparison.OrdinalIgnoreCase)).FirstOrDefault(f => f.NameWithoutExtension == target.Action.Endpoint.WorkflowName);
        if (document == null)
        {
            return new ValidationResult("")
            {
                Message = string.Format(Properties.Translations.WorkflowNameNotFoundMessage,
                    target.Action.Endpoint?.WorkflowName, target.Name),
                PropertyMessage = string.Format(Properties.Translations.WorkflowNameNotFoundPropertyMessage, target.Action.Endpoint?.WorkflowName)
            };
        }

        return ValidationResult.ValidResult;
    }
}
