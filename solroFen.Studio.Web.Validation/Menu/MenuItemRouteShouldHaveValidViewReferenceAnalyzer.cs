/*
 * Checks that a menu item's endpoint names a WebView that exists in its target workflow. The
 * workflow is looked up first among cached web-project workflows. If it is not cached, it is
 * loaded from a matching .swf asset in the item's project and added to the shared cache, so later
 * evaluations find it there.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Validation.Menu;

/// <summary>
/// Validates that a menu item that references a workflow in the menu item route gets its
/// reference validated to constain an actual view element
/// </summary>
internal class MenuItemRouteShouldHaveValidViewReferenceAnalyzer : Analyzer<MenuItem>
{
    private IWebWorkflowRepository workflowContextRepository;

    /// <summary>
    /// Initializes a new instance of the <see cref="MenuItemRouteShouldHaveValidViewReferenceAnalyzer"/> class.
    /// </summary>
    public MenuItemRouteShouldHaveValidViewReferenceAnalyzer(IWebWorkflowRepository repository)
    {
        this.workflowContextRepository = repository;
    }

    /// <inheritdoc/>
    public override string Id => "SMN0006";

    /// <inheritdoc/>
    public override Severity Severity => Severity.Error;

    /// <inheritdoc/>
    public override string PropertyName => nameof(MenuItem.Endpoint);

    /// <inheritdoc/>
    protected override async Task<ValidationResult> EvaluateAsync(MenuItem target, EntityCache context)
    {
        // An endpoint missing either its workflow name or its view name passes, so only complete
        // references are checked.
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

        // The cache search only considers workflows from web projects and matches the workflow
        // name exactly.
        var workflow = context.Entities.OfType<Core.Entities.Workflow.Workflow>().FirstOrDefault(w => w.Project is WebProject && w.Name == target.Action.Endpoint.WorkflowName);

        if (workflow == null)
        {
            // The extension test ignores case, but the name must match exactly. An asset named
            // "Orders.SWF" therefore serves workflow "Orders", while "orders.swf" does not. With
            // no matching asset, the item passes here.
            var asset = target.Project.AllItems.OfType<FileAsset>().Where(f => f.Name.EndsWith(".swf", StringComparison.OrdinalIgnoreCase)).FirstOrDefault(f => f.NameWithoutExtension == target.Action.Endpoint.WorkflowName);
            if (asset == null)
                return ValidationResult.ValidResult;

            workflow = await this.workflowContextRepository.LoadWorkflowAsync(asset);
            // The loaded workflow is added to the shared cache, so the cache lookup above finds it
            // next time without loading it again.
            if(workflow != null)
                context.Entities.Add(workflow);
        }

        // A null load result also reaches this branch, so the view is reported as missing whenever
        // the asset could not be loaded.
        if(workflow?.AllItems.OfType<WebView>().FirstOrDefault(v => v.Name == target.Action.Endpoint.ViewName) == null)
        {            
            return new ValidationResult("")
            { 
                Message = string.Format(Properties.Translations.ViewNameNotFoundMessage,
                    target.Action.Endpoint?.ViewName, target.Name),
                PropertyMessage = string.Format(Properties.Translations.ViewNameNotFoundPropertyMessage,
                    target.Action.Endpoint?.ViewName) 
            };
        }

        return ValidationResult.ValidResult;
    }
}
