/*
 * Flags every wizard that still has a string custom property named targetSubmitView, and offers a
 * fix that turns the property into workflow links. The fix splits the value on colons. A single
 * part names an item in the wizard's own workflow, while longer values give the workflow name, the
 * item name and an optional tab view name. If the named workflow is the wizard's own,
 * ConvertPropertyAsEdge draws an edge from the wizard to the item. Otherwise, when the project has
 * a matching .swf file, ConvertPropertyAsRouteAsync loads that workflow and adds a route with an
 * endpoint. Each conversion puts its edits and the property removal in one undo group, and reports
 * failed lookups in a content dialog.
 */
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace solroFen.Studio.Web.Validation.Workflow
{
    internal class CustomPropertyWizardTargetSubmitViewObsoleteAnalyzer : Analyzer<Wizard>
    {
        private readonly IWebEdgeManager _edgeManager;
        private readonly IRouteManager _routeManager;
        private readonly IDialogPresenter _dialogPresenter;
        private readonly IWebWorkflowRepository _repository;
        private readonly ICustomPropertyManager _customPropertyManager;

        public CustomPropertyWizardTargetSubmitViewObsoleteAnalyzer(IWebEdgeManager edgeManager, IRouteManager routeManager, IDialogPresenter dialogPresenter, IWebWorkflowRepository repository, ICustomPropertyManager customPropertyManager)
        {
            _edgeManager = edgeManager;
            _routeManager = routeManager;
            _dialogPresenter = dialogPresenter;
            _repository = repository;
            _customPropertyManager = customPropertyManager;
        }

        public override string Id => "SWF0038";

        public override Severity Severity => Severity.Error;

        public override string PropertyName => "targetSubmitView";

        protected override async Task<ValidationResult> EvaluateAsync(Wizard target, EntityCache context)
        {
            await Task.Yield();
            var customProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
            if (customProperty is null)
            {
                return ValidationResult.ValidResult;
            }

            // No content check is made here: any string value, even an empty one, is reported.
            if (customProperty.Value is not string)
            {
                return ValidationResult.ValidResult;
            }

            return new ValidationResult
            {
                Message = string.Format(Translations.CustomPropertyTargetSubmitViewIsObsoleteMessage, target.Name),
                PropertyMessage = Translations.CustomPropertyTargetSubmitViewIsObsoletePropertyMessage
            };
        }

        public override Action<Wizard> Fix => target =>
        {
            var customProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
            if (customProperty is null)
            {
                return;
            }

            if (customProperty.Value is not string value)
            {
                return;
            }

            // Example: "Orders" gives one part and becomes an edge inside this workflow.
            // "Main:Orders" gives workflow Main and item Orders. "Main:Tabs:Details" adds Details
            // as the tab view name. Parts after the third are ignored.
            var parts = value.Split(":");
            if (parts.Length == 1)
            {
                var itemName = parts[0];

                ConvertPropertyAsEdge(target, customProperty, itemName);
                return;
            }

            var viewName = parts.Length > 2
                ? parts[2]
                : null;

            if (parts.Length < 2)
            {
                return;
            }
            
            var workflowName = parts[0];
            var itemNameInWorkflow = parts[1];

            // The comparison is exact and case-sensitive. A match means the item lives in the
            // wizard's own workflow, so an edge is enough and no route is needed.
            if (workflowName == target.Workflow.Name)
            {
                ConvertPropertyAsEdge(target, customProperty, itemNameInWorkflow, viewName);
                return;
            }

            // Route conversion starts only when the project holds a file ending in .swf, in any
            // case, whose name without extension equals the workflow name. If no file matches, the
            // fix does nothing and the property stays.
            if (target.Project.AllItems.OfType<FileAsset>().Where(f => f.Name.EndsWith(".swf", StringComparison.OrdinalIgnoreCase)).FirstOrDefault(f => f.NameWithoutExtension == workflowName) != null)
            {
                // The conversion is not awaited, because the Fix delegate returns void while the
                // workflow loads asynchronously. The fix therefore returns before the route
                // exists.
                ConvertPropertyAsRouteAsync(target, customProperty, workflowName, itemNameInWorkflow, viewName).FireAndForget();
            }
        };

        private void ConvertPropertyAsEdge(Wizard target, CustomProperty property, string itemName, string? tabViewName = null)
        {
            var workflow = target.Workflow;
            var item = workflow.Items.FirstOrDefault(i => i.Name == itemName);
            if (item is null)
            {
                var message = string.Format(Translations.CouldNotFindItem, itemName, workflow.Name);
                _dialogPresenter.ShowContentDialog(message, Translations.PropertyConversionFailed, primaryText: null, secondaryText: null, closeText: null);
                return;
            }

            if (item is TabBar tabBar)
            {
                // For a tab bar, the tab whose outgoing item carries the tab view name becomes the
                // edge target. If no tab matches, the edge goes to the tab bar itself.
                var tab = tabBar.Tabs.FirstOrDefault(t => t.OutgoingItem?.Name == tabViewName);
                if (tab != null)
                {
                    item = tab;
                }
            }

            // The group starts before the edge is created and finishes after the property is
            // removed, so one undo step brings back the property and takes away the edge.
            target.Workflow.UndoManager.StartGroup();
            _edgeManager.CreateEdge(target, item);

            _customPropertyManager.RemoveCustomProperty(target, property);
            target.Workflow.UndoManager.FinishGroup(string.Format(Translations.ConvertProperty, PropertyName));
        }

        private async Task ConvertPropertyAsRouteAsync(Wizard target, CustomProperty property, string workflowName, string itemName, string? tabViewName = null)
        {
            // This repeats the fix's lookup: the first .swf file, matched in any case, whose name
            // without extension equals the workflow name.
            var workflowFile = target.Project.AllItems.OfType<FileAsset>().Where(f => f.Name.EndsWith(".swf", StringComparison.OrdinalIgnoreCase)).FirstOrDefault(f => f.NameWithoutExtension == workflowName);
            if (workflowFile == null)
            {
                var message = string.Format(Translations.CouldNotFindWorkflow, workflowName);
                _dialogPresenter.ShowContentDialog(message, Translations.PropertyConversionFailed, primaryText: null, secondaryText: null, closeText: null);
                return;
            }

            var workflow = await _repository.LoadWorkflowAsync(workflowFile);
            if (workflow == null)
            {
                var message = string.Format(Translations.CouldNotLoadWorkflow, workflowName);
                _dialogPresenter.ShowContentDialog(message, Translations.PropertyConversionFailed, primaryText: null, secondaryText: null, closeText: null);
                return;
            }

            string? tabName = null;
            if (tabViewName != null)
            {
                // Only a tab bar with the given item name in the loaded workflow is searched. The
                // endpoint stores the tab's own name, not the tab view name, and has no tab name
                // when nothing matches.
                var item = workflow.Items.OfType<TabBar>().FirstOrDefault(t => t.Name == itemName);
                if (item != null)
                {
                    var tab = item.Tabs.FirstOrDefault(t => t.OutgoingItem?.Name == tabViewName);
                    if (tab is not null)
                    {
                        tabName = tab.Name;
                    }
                }
            }

            target.Workflow.UndoManager.StartGroup();
            var route = _routeManager.CreateRoute(target.Workflow, target.Position);
            // The route is placed 100 units to the right of the wizard and centred on it
            // vertically. Example: a wizard at (40, 60) sized 200 by 80, with a route 40 high,
            // puts the route at (340, 80).
            route.Position = new Core.Contract.Point(target.Position.X + target.Size.Width + 100, (target.Position.Y + ((target.Size.Height - route.Size.Height) / 2)));

            var endpoint = new Endpoint
            {
                WorkflowName = workflowName,
                ViewName = itemName,
                TabName = tabName
            };

            // The endpoint is set first, and then the edge is drawn and the property removed, all
            // in the same undo group as the new route.
            _routeManager.SetEndpoint(route, endpoint);
            _edgeManager.CreateEdge(target, route);

            _customPropertyManager.RemoveCustomProperty(target, property);
            target.Workflow.UndoManager.FinishGroup(string.Format(Translations.ConvertProperty, PropertyName));
        }
    }
}
