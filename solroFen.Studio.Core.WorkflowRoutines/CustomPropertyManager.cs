/*
 * Adds and removes custom properties on a workflow item. Each change pushes an undo unit that
 * calls the opposite method, so every inverse registers the next. The item's type name is read
 * before the change and used only in the log line.
 */
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Undo;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.WorkflowRoutines.Properties;

namespace solroFen.Studio.Core.WorkflowRoutines;

internal class CustomPropertyManager : ICustomPropertyManager
{
    private readonly ITypeToNaturalLanguageConverter _converter;
    private readonly IWorkflowLogger _logger;

    public CustomPropertyManager(ITypeToNaturalLanguageConverter converter, IWorkflowLogger logger)
    {
        _converter = converter;
        _logger = logger;
    }

    public void AddCustomProperty(WorkflowItem item, CustomProperty property)
    {
        var typeName = _converter.Convert(item.GetType());
        item.CustomProperties.Add(property);
        var undoUnit = new UndoUnit(Translations.RemoveProperty, () => { RemoveCustomProperty(item, property); });
        item.Workflow.UndoManager.Add(undoUnit);
        _logger.Log(item, $"Added custom property '{property.Name}' to {typeName} '{item}'.");
    }

    public void RemoveCustomProperty(WorkflowItem item, CustomProperty property)
    {
        var typeName = _converter.Convert(item.GetType());
        item.CustomProperties.Remove(property);
        // The undo unit holds the captured property and item, so undoing passes those same values
        // back to AddCustomProperty.
        var undoUnit = new UndoUnit(Translations.AddProperty, () => { AddCustomProperty(item, property); });
        item.Workflow.UndoManager.Add(undoUnit);
        _logger.Log(item, $"Removed custom property '{property.Name}' from {typeName} '{item}'.");
    }
}
