/*
 * Converts an array of core workflow entities into JSON workflow objects, one per input and in the
 * same order. The constructor builds one BarExporter from the injected exporters. Each
 * ExportWorkflows call creates one ViewExporter that every workflow in that call shares, and
 * ExportWorkflow then sets the name, the views and finally the custom properties.
 */
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Export.WorkflowItems;
using solroFen.Studio.Web.Json;
using solroFen.Studio.Web.Routines;

namespace solroFen.Studio.Web.Export;

internal class WorkflowExporter
{
    private readonly IconExporter _iconExporter;
    private readonly ActionExporter _actionExporter;
    private readonly BarExporter _barExporter;
    private readonly ExportLocator _locator;
    private readonly CustomPropertyExporter _customPropertyExporter;
    private readonly ColorAttributeConverter _colorAttributeConverter;

    public WorkflowExporter(
        IconExporter iconExporter,
        ButtonClassExporter buttonClassExporter,
        ActionExporter actionExporter,
        ExportLocator locator,
        CustomPropertyExporter customPropertyExporter,
        ColorAttributeConverter colorAttributeConverter)
    {
        // The bar exporter is built here rather than injected, so it shares the same action, icon,
        // button-class and custom-property exporters that the views use.
        _barExporter = new BarExporter(actionExporter, iconExporter, buttonClassExporter, customPropertyExporter);
        _iconExporter = iconExporter;
        _actionExporter = actionExporter;
        _locator = locator;
        _customPropertyExporter = customPropertyExporter;
        _colorAttributeConverter = colorAttributeConverter;
    }
    public Workflow[] ExportWorkflows(solroFen.Studio.Core.Entities.Workflow.Workflow[] workflows)
    {
        var viewExporter = new ViewExporter(_barExporter, _actionExporter, _iconExporter, _locator, _customPropertyExporter, _colorAttributeConverter);
        // An empty input array gives an empty result array.
        List<Workflow> jsonWorkflow = [];
        foreach (var workflow in workflows)
        {
            var workflowExport = ExportWorkflow(workflow, viewExporter, _customPropertyExporter);
            jsonWorkflow.Add(workflowExport);
        }

        return jsonWorkflow.ToArray();
    }

    private Workflow ExportWorkflow(solroFen.Studio.Core.Entities.Workflow.Workflow workflow, ViewExporter viewExporter, CustomPropertyExporter customPropertyExporter)
    {
        var jsonWorkflow = new Workflow
        {
            Name = workflow.Name
        };

        jsonWorkflow.Views = viewExporter.ExportViews(workflow);

        // Custom properties are exported last, after Views is assigned, and receive the partly
        // built JSON workflow together with its source.
        jsonWorkflow.CustomProperties = customPropertyExporter.ExportCustomProperties(workflow, jsonWorkflow);

        return jsonWorkflow;
    }

}
