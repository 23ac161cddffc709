/*
 * Hints that a route's custom property named handleAttribute can be replaced by the route's own
 * handle attribute, and offers a fix that does so. The check and the fix run the same lookups.
 * Each finds the property by name and requires a string value. Each takes the first list that
 * starts a web edge ending at the route, then looks the string up among the attribute names of
 * that list's binding. The check reports only when every lookup succeeds, and the fix changes the
 * route only in that same case.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow;

internal class RouteCustomPropertyHandleAttributeObsoleteRule : ValidationRule<Route>
{
    public override string Id => "SWF0032";

    public override Severity Severity => Severity.Hint;

    /// <summary>
    /// This name is also the key searched for among the custom properties in both methods.
    /// </summary>
    public override string PropertyName => "handleAttribute";

    protected override async Task<ValidationResult> EvaluateAsync(Route target, ValidationContext context)
    {
        await Task.Yield();

        var handleAttributeProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
        if (handleAttributeProperty is null)
        {
            return ValidationResult.ValidResult;
        }

        if (handleAttributeProperty.Value is not string stringValue)
        {
            return ValidationResult.ValidResult;
        }
        // Only the first such list is used; when several lists lead to the route, the others are
        // ignored.
        var destination = target.Workflow.AllItems.OfType<WebEdge>()
            .Where(t => t.EndItem == target).Select(tr => tr.StartItem)
            .OfType<List>().FirstOrDefault();

        if (destination is null)
        {
            return ValidationResult.ValidResult;
        }

        // A list with no binding yields null here and the route passes, as does a name that
        // matches no attribute.
        var listAttribute = destination.Binding?.Attributes.FirstOrDefault(a => a.Name == stringValue);
        if (listAttribute is null)
        {
            return ValidationResult.ValidResult;
        }

        return new ValidationResult(string.Empty)
        {
            Message = string.Format(Translations.RouteCustomPropertyCanBeRemoved, target.Name, PropertyName),
            PropertyMessage = string.Format(Translations.CustomPropertyIsObsolete, PropertyName)
        };
    }

    public override Action<Route> Fix => ReplaceCustomProperty;

    private void ReplaceCustomProperty(Route target)
    {
        var handleAttributeProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
        if (handleAttributeProperty is null)
        {
            return;
        }

        if (handleAttributeProperty.Value is not string stringValue)
        {
            return;
        }
        var destination = target.Workflow.AllItems.OfType<WebEdge>().Where(t => t.EndItem == target).Select(tr => tr.StartItem)
            .OfType<List>().FirstOrDefault();

        if (destination is null)
        {
            return;
        }

        var handleAttribute = destination.Binding?.Attributes.FirstOrDefault(a => a.Name == stringValue);
        if (handleAttribute is not null)
        {
            target.HandleAttribute = handleAttribute;
            target.CustomProperties.Remove(handleAttributeProperty);
        }
    }
}
