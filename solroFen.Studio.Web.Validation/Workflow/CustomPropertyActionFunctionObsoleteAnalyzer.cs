using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
/// Suggests moving the "function" custom property into the action's built-in class formula. Any
/// string value, including an empty one, qualifies.
/// </summary>
internal class CustomPropertyActionFunctionObsoleteAnalyzer : Analyzer<ActionView>
{
    private readonly IActionViewManager _manager;
    private readonly ICustomPropertyManager _customPropertyManager;

    public CustomPropertyActionFunctionObsoleteAnalyzer(IActionViewManager manager, ICustomPropertyManager customPropertyManager)
    {
        _manager = manager;
        _customPropertyManager = customPropertyManager;
    }

    /// <summary>
    /// Unique analyzer id.
    /// </summary>
    public override string Id => "SWF0021";

    /// <summary>
    /// Property name of the analyzed property.
    /// </summary>
    public override string PropertyName => "function";

    /// <summary>
    /// Severity of the analyzer.
    /// </summary>
    public override Severity Severity => Severity.Information;

    /// <summary>
    /// Fix re-checks the same two conditions, so applying it to an action that was not reported
    /// changes nothing.
    /// </summary>
    protected override async Task<ValidationResult> EvaluateAsync(ActionView target, EntityCache context)
    {
        await Task.Yield();
        // Check the existence of the custom property.
        var customProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
        if (customProperty == null)
        {
            return ValidationResult.ValidResult;
        }

        // Short circuit analysis when the value is not a string.
        if (customProperty.Value is not string)
        {
            return ValidationResult.ValidResult;
        }

        return new ValidationResult(string.Empty) {
            Message = string.Format(Translations.ActionViewCustomPropertyCanBeRemoved, target.Name, PropertyName),
            PropertyMessage = string.Format(Translations.CustomPropertyIsObsolete, PropertyName)
        };
    }

    /// <summary>
    /// Fixes the error.
    /// </summary>
    public override Action<ActionView> Fix => target => {
        // Check the existence of the custom property.
        var customProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
        if (customProperty == null)
        {
            return;
        }

        // Short circuit analysis when the value is not a string.
        if (customProperty.Value is not string formula)
        {
            return;
        }

        // Groups the formula change and the property removal into one undo step.
        target.Workflow.UndoManager.StartGroup();
        // The formula is set before the property is removed, because its value comes from that
        // property.
        _manager.SetClassFormula(target, formula);
        _customPropertyManager.RemoveCustomProperty(target, customProperty);
        target.Workflow.UndoManager.FinishGroup(string.Format(Translations.ConvertProperty, PropertyName));
    };
}
