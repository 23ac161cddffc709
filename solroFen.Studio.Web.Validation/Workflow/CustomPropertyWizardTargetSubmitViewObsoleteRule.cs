/*
 * Flags wizards that still carry a string "targetSubmitView" custom property and rewrites that
 * property as workflow connections. Evaluation only reports an Info issue. The Fix delegate parses
 * the value as colon-separated parts and takes one of two paths. A target inside the wizard's own
 * workflow becomes a direct edge through ConvertPropertyAsEdge. A target in another .swf workflow
 * becomes a route node plus an edge through ConvertPropertyAsRouteAsync. Both paths remove the
 * property only after the connection exists, and show a content dialog instead when a lookup
 * fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
/// Custom property migration rule that identifies custom properties that point to
/// obsolete views.
/// </summary>
/// <param name="edgeManager">The edge manager</param>
/// <param name="routeManager">The route manager</param>
/// <param name="dialogPresenter">The dialog presenter</param>
/// <param name="repository">The repository</param>
/// <extends>solroFen.Studio.Core.Entities.Issues.ValidationRule`1 {solroFen.Studio.Web.Entities.Wizard}</extends>
internal class CustomPropertyWizardTargetSubmitViewObsoleteRule(IWebEdgeManager edgeManager, IRouteManager routeManager, IDialogPresenter dialogPresenter, IWebWorkflowRepository repository) : ValidationRule<Wizard>
{
    /// <summary>
    /// Both conversion paths use the edge manager and the dialog presenter; only the cross-workflow
    /// path uses the route manager and the repository.
    /// </summary>
    private readonly IWebEdgeManager _edgeManager = edgeManager;
    private readonly IRouteManager _routeManager = routeManager;
    private readonly IDialogPresenter _dialogPresenter = dialogPresenter;
    private readonly IWebWorkflowRepository _repository = repository;

    public override string Id => "SWF0044";

    public override Severity Severity => Severity.Info;

    /// <summary>
    /// Evaluation and conversion both look the custom property up by this name, using exact,
    /// case-sensitive matching.
    /// </summary>
    public override string PropertyName => "targetSubmitView";

    protected override async Task<ValidationResult> EvaluateAsync(Wizard target, ValidationContext context)
    {
        // Yielding returns control to the caller before the synchronous lookup runs; nothing else
        // in the body is awaited.
        await Task.Yield();

        // Only the first property with this name is considered, and a wizard without it has
        // nothing to migrate.
        var obsoletePropertyFound = target.CustomProperties.FirstOrDefault(cp => cp.Name == this.PropertyName);
        if (obsoletePropertyFound == null)
        {
            return ValidationResult.ValidResult;
        }

        // A non-string value, null included, passes, which keeps this check in line with the
        // conversion, since it only acts on strings.
        if (obsoletePropertyFound.Value is not string)
        {
            return ValidationResult.ValidResult;
        }

        return new ValidationResult("")
        {
            Message = string.Format(Translations.CustomPropertyTargetSubmitViewIsObsoleteMessage, target.Name),
            PropertyMessage = Translations.CustomPropertyTargetSubmitViewIsObsoletePropertyMessage
        };
    }

    /// <summary>
    /// Rewrites the wizard in place. Example: "Confirm" has one part and becomes an edge to item
    /// Confirm in the wizard's workflow. "Main:Tabs:Details" names workflow Main, item Tabs, and
    /// the tab whose outgoing item is Details.
    /// </summary>
    public override Action<Wizard> Fix => (target) =>
    {
        var obsoletePropertyFound = target.CustomProperties.FirstOrDefault(cp => cp.Name == this.PropertyName);
        if (obsoletePropertyFound == null)
        {
            return;
        }

        var value = obsoletePropertyFound.Value as string;
        if (value == null)
        {
            return;
        }
        // Splitting on ':' yields either a bare item name or workflow:item[:tab]; any parts beyond
        // the third are ignored.
        var parts = value.Split(":");

        if (parts.Length == 1)
        {
            this.ConvertPropertyAsEdge(target, obsoletePropertyFound, parts[0]);
        }
        else
        {
            // The third part, when present, picks a tab inside a tab bar; otherwise it stays null.
            var deletePointTab = parts.Length > 2 ? parts[2] : null;
            if (parts.Length >= 2)
            {
                // A first part equal to the wizard's own workflow name keeps the target local, so
                // an edge is enough.
                if (parts[0] == target.Workflow.Name)
                {
                    this.ConvertPropertyAsEdge(target, obsoletePropertyFound, parts[1], deletePointTab);
                }
                else
                {
                    // Otherwise the first part must match a project file ending in .swf (extension
                    // compared case-insensitively) by its name without extension. When no file
                    // matches, nothing changes and the property stays.
                    var wf = target.Project
                             .AllItems.OfType<FileAsset>()
                             .Where(f => f.Name.EndsWith(".swf", StringComparison.OrdinalIgnoreCase))
                             .FirstOrDefault(f => f.NameWithoutExtension == parts[0]);
                    if (wf == null)
                    {
                        return;
                    }

                    // The route conversion loads the other workflow asynchronously and is not
                    // awaited, so this delegate may return before the route exists and the
                    // property is removed.
                    this.ConvertPropertyAsRouteAsync(target, obsoletePropertyFound, parts[0], parts[1], deletePointTab)
                        .FireAndForget();
                }
            }
        }
    };

    /// <summary>
    /// Connects the wizard to a named item of its own workflow with a new edge created at the
    /// wizard's position, then drops the property. If the item is missing, a dialog is shown and
    /// the property is kept.
    /// </summary>
    private void ConvertPropertyAsEdge(Wizard target, CustomProperty property, string itemName, string tabViewName = null)
    {
        var workflow = target.Workflow;
        var item = workflow.Items.FirstOrDefault(i => i.Name == itemName);
        if (item == null)
        {
            var msg = string.Format(Translations.CouldNotFindItem, itemName, workflow.Name);
            _dialogPresenter.ShowContentDialog(msg, Translations.PropertyConversionFailed);
            return;
        }
        // For a tab bar, the edge targets the tab whose outgoing item's name equals the tab view
        // name, and falls back to the tab bar itself when no tab matches.
        if (item is TabBar tabBar)
        {
            var tabFound = tabBar.Tabs.FirstOrDefault(t => t.OutgoingItem?.Name == tabViewName);
            if (tabFound != null)
            {
                item = tabFound;
            }
        }
        var edge = _edgeManager.CreateEdge(workflow, target.Position);
        edge.StartItem = target;
        edge.EndItem = item;
        target.CustomProperties.Remove(property);
    }

    /// <summary>
    /// Finds and loads the named workflow so the tab can be resolved, places a route node beside
    /// the wizard, and links the wizard to it. Each missing workflow or failed load shows a dialog
    /// and keeps the property.
    /// </summary>
    private async Task ConvertPropertyAsRouteAsync(Wizard target, CustomProperty property, string workflowName, string itemName, string tabViewName = null)
    {
        var wf = target.Project.AllItems.OfType<FileAsset>()
                       .Where(f => f.Name.EndsWith(".swf", StringComparison.OrdinalIgnoreCase))
                       .FirstOrDefault(f => f.NameWithoutExtension == workflowName);
        if (wf == null)
        {
            var msg = string.Format(Translations.CouldNotFindWorkflow, workflowName);
            _dialogPresenter.ShowContentDialog(msg, Translations.PropertyConversionFailed);
            return;
        }
        var newWorkflow = await _repository.LoadWorkflowAsync(wf);
        if (newWorkflow == null)
        {
            var msg = string.Format(Translations.CouldNotLoadWorkflow, workflowName);
            _dialogPresenter.ShowContentDialog(msg, Translations.PropertyConversionFailed);
            return;
        }

        // The tab name stays null unless a tab bar named like the item exists and has a tab whose
        // outgoing item is named like the tab view. The endpoint then stores the tab's own name,
        // not the view name.
        string tabName = null;
        if (tabViewName != null)
        {
            var tabBar = newWorkflow.Items.OfType<TabBar>().FirstOrDefault(t => t.Name == itemName);
            if (tabBar != null)
            {
                var tabFound = tabBar.Tabs.FirstOrDefault(t => t.OutgoingItem?.Name == tabViewName);
                if (tabFound != null)
                {
                    tabName = tabFound.Name;
                }
            }
        }

        var edge = _routeManager.CreateRoute(target.Workflow, target.Position);
        // Places the route 100 units right of the wizard's right edge and centres it vertically.
        // Example: a wizard at (40,60) sized 200x80 with a route 40 high gives (340,80).
        var x = target.Position.X + target.Size.Width + 100;
        var y = target.Position.Y + ((target.Size.Height - edge.Size.Height) / 2);
        var targetPoint = new Point(x, y);
        edge.Position = targetPoint;
        // The endpoint refers to the other workflow, view and tab by name only.
        edge.Endpoint = new Endpoint()
        {
            WorkflowName = workflowName,
            ViewName = itemName,
            TabName = tabName
        };
        // Creating the route does not connect it, so a second edge from the wizard to the route
        // node is added before the property is removed.
        var webEdge = _edgeManager.CreateEdge(target.Workflow, target.Position);
        webEdge.StartItem = target;
        webEdge.EndItem = edge;
        target.CustomProperties.Remove(property);
    }
}
