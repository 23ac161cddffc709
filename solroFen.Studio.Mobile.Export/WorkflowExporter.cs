/*
 * Converts all loaded workflows of a project into one JSON workflow document with a "hybrid"
 * layout. It builds helper exporters that share one attribute exporter, custom-property exporter,
 * export locator and edge exporter. It then fills in activators, views, defaults, in-slot
 * activators, the start action, data edges and workflow-level custom properties, in that order.
 * Several helpers receive the document itself and write into it directly.
 */
using System.Linq;
using System.Threading.Tasks;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Json;
using Action = solroFen.Studio.Mobile.Json.Action;

namespace solroFen.Studio.Mobile.Export;
using solroFen.Studio.Mobile.Export.Workflow;

internal class WorkflowExporter
{
    private readonly INameGenerator _nameGenerator;
    private readonly IWorkflowItemLocator _workflowItemLocator;
    private readonly ILogger _logger;

    public WorkflowExporter(INameGenerator nameGenerator, IWorkflowItemLocator workflowItemLocator, ILogger logger)
    {
        _nameGenerator = nameGenerator;
        _workflowItemLocator = workflowItemLocator;
        _logger = logger;
    }

    public async Task<Json.Workflow> ExportAsync(MobileProject project, Core.Entities.Workflow.Workflow[] workflows)
    {
        Json.Workflow jsonWorkflow = new()
        {
            Layout = "hybrid"
        };

        AttributeExporter attributeExporter = new();
        PortExporter portExporter = new(attributeExporter);
        IconExporter iconExporter = new();
        CustomPropertyExporter customPropertyExporter = new(_logger);
        ExportLocator exportLocator = new(workflows);
        DefaultsExporter defaultsExporter = new(attributeExporter, customPropertyExporter);

        // Finds the first activator item whose workflow name and item name match the project's
        // start route. A view gets a new activator with display mode "full", under a name made
        // unique against the existing activator keys, so this must run after actions are added. An
        // action is referenced directly as workflow:item. Any other match, or no match, leaves
        // StartAction unset.
        void ExportStartActivator()
        {
            var startView = workflows
                .SelectMany(w => w.AllItems)
                .Where(i => i is IActivator)
                .FirstOrDefault(i => i.Workflow.Name == project.StartRoute?.WorkflowName && i.Name == project.StartRoute?.ItemName);

            if (startView is MobileView startMobileView)
            {
                var startActivatorName = _nameGenerator.GenerateUniqueName($"{startMobileView.Workflow}:{startMobileView.Name}", jsonWorkflow.Activators.Keys);
                jsonWorkflow.Activators[startActivatorName] = new Action
                {
                    Name = startActivatorName,
                    DisplayMode = "full",
                    Activity = $"view:{startMobileView.Workflow}:{startMobileView}"
                };
                jsonWorkflow.StartAction = startActivatorName;
            }
            else if (startView is MobileAction)
            {
                jsonWorkflow.StartAction = $"{startView.Workflow}:{startView}";
            }
        }

        EdgeExporter edgeExporter = new(jsonWorkflow, exportLocator);
        VisualExporter visualExporter = new(jsonWorkflow, iconExporter, customPropertyExporter);

        MenuExporter menuExporter = new(exportLocator,
                                        edgeExporter,
                                        visualExporter,
                                        customPropertyExporter);

        ActionExporter actionExporter = new(edgeExporter, portExporter, customPropertyExporter);
        ColorAccentExporter colorAccentExporter = new(jsonWorkflow, attributeExporter);
        ViewExporter viewExporter = new(edgeExporter, visualExporter, exportLocator, iconExporter, attributeExporter, menuExporter, portExporter, colorAccentExporter, customPropertyExporter);
        InSlotActivatorExporter inslotActivatorExporter = new(_workflowItemLocator);
        DataEdgeExporter dataEdgeExporter = new(exportLocator);

        // Action entries are copied one by one, each overwriting any activator already stored
        // under the same name.
        foreach (var keyValuePair in actionExporter.ExportActions(workflows))
        {
            jsonWorkflow.Activators[keyValuePair.Key] = keyValuePair.Value;
        }

        jsonWorkflow.Views = viewExporter.ExportViews(workflows);
        jsonWorkflow.Defaults = defaultsExporter.ExportDefaults(project);

        // Awaited before the start activator is added, so in-slot activators are already in the
        // document when the start activator's unique name is generated.
        await inslotActivatorExporter.ExportInSlotActivatorsAsync(jsonWorkflow, workflows);
        ExportStartActivator();
        jsonWorkflow.Edges = dataEdgeExporter.ExportEdges(workflows);

        // Every workflow's custom properties go onto the same document. A later workflow's entry
        // replaces an earlier one with the same key, and a name that matches a public property of
        // the document replaces that property's value.
        foreach (var flowGrph in workflows)
        {
            customPropertyExporter.ExportCustomProperties(flowGrph, jsonWorkflow);
        }

        return jsonWorkflow;
    }
}
