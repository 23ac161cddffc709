using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
/// Suggests replacing the "endpoint" custom property with the built-in address and URL action mode.
/// It applies only when a string "type" property equal to "url" is also present.
/// </summary>
internal class CustomPropertyActionEndpointPlusTypeUrlObsoleteAnalyzer : Analyzer<ActionView>
{
    private readonly IActionViewManager _manager;
    private readonly ICustomPropertyManager _customPropertyManager;

    public CustomPropertyActionEndpointPlusTypeUrlObsoleteAnalyzer(IActionViewManager manager, ICustomPropertyManager customPropertyManager)
    {
        _manager = manager;
        _customPropertyManager = customPropertyManager;
    }

    /// <summary>
    /// Unique analyzer id.
    /// </summary>
    public override string Id => "SWF0020";

    /// <summary>
    /// Property name of the analyzed property.
    /// </summary>
    public override string PropertyName => "endpoint";

    /// <summary>
    /// Severity of the analyzer.
    /// </summary>
    public override Severity Severity => Severity.Information;

    /// <summary>
    /// The conditions in Fix repeat these checks, so Fix does nothing on an action that would not
    /// have been reported.
    /// </summary>
    protected override async Task<ValidationResult> EvaluateAsync(ActionView target, EntityCache context)
    {
        await Task.Yield();
        // Check the existence of the custom property.
        var customProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
        // Only the first property with this name is considered, and the same holds for "type"
        // below.
        if (customProperty == null)
        {
            return ValidationResult.ValidResult;
        }

        // Short circuit analysis when the value is not a string.
        if (customProperty.Value is not string address)
        {
            return ValidationResult.ValidResult;
        }

        // Check the existence of the custom property.
        var customType = target.CustomProperties.FirstOrDefault(cp => cp.Name == "type");
        if (customType == null)
        {
            return ValidationResult.ValidResult;
        }

        // Short circuit analysis when the value is not a string.
        var type = customType.Value as string;
        if (type == null)
        {
            return ValidationResult.ValidResult;
        }

        // Check whether the action is a endpoint with type Url.
        if (type != "url")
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
        if (customProperty.Value is not string address)
        {
            return;
        }

        // Check the existence of the custom property.
        var customType = target.CustomProperties.FirstOrDefault(cp => cp.Name == "type");
        if (customType == null)
        {
            return;
        }

        // Short circuit analysis when the value is not a string.
        var type = customType.Value as string;
        if (type == null)
        {
            return;
        }

        // Check whether the action is a endpoint with type Url.
        if (type != "url")
        {
            return;
        }

        // Groups the four changes into one undo step, so a single undo restores both custom
        // properties and the previous settings.
        target.Workflow.UndoManager.StartGroup();
        // The address and mode are set before the custom properties are removed, because the
        // address value comes from the property being removed.
        _manager.SetAddress(target, address);
        _manager.SetActionMode(target, ActionMode.Url);
        _customPropertyManager.RemoveCustomProperty(target, customProperty);
        _customPropertyManager.RemoveCustomProperty(target, customType);
        target.Workflow.UndoManager.FinishGroup(string.Format(Translations.ConvertProperty, PropertyName));
    };
}
