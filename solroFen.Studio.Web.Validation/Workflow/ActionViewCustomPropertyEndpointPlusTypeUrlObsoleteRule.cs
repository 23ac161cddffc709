/*
 * Flags an ActionView whose custom properties hold an "endpoint" with a string value together with
 * a "type" whose string value is exactly "url". It also offers a fix that turns that pair into a
 * RedirectUrl action. EvaluateAsync and Fix run the same lookup chain, so the fix changes a view
 * only when the check would report it. A missing property or a non-string value makes both return
 * early without touching the view.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
/// Warns when an ActionView has the obsolete "endpoint"/"type" custom properties pattern
/// that was superseded by <see cref="ActionMode.RedirectUrl"/>.
/// </summary>
internal class ActionViewCustomPropertyEndpointPlusTypeUrlObsoleteRule : ValidationRule<ActionView>
{
    public override string Id => "SWF0023";
    public override string PropertyName => "endpoint";
    public override Severity Severity => Severity.Warning;

    protected override async Task<ValidationResult> EvaluateAsync(ActionView target, ValidationContext context)
    {
        // Task.Yield returns control to the caller before the synchronous checks run, so the
        // returned task never completes inline.
        await Task.Yield();

        // FirstOrDefault takes only the first property named "endpoint"; later entries with the
        // same name are ignored here and left in place by Fix.
        CustomProperty endpointProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
        if (endpointProperty == null)
        {
            return ValidationResult.ValidResult;
        }

        if (endpointProperty.Value is not string)
        {
            return ValidationResult.ValidResult;
        }

        CustomProperty typeProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == "type");
        if (typeProperty == null)
        {
            return ValidationResult.ValidResult;
        }

        string typeValue = typeProperty.Value as string;
        if (typeValue == null)
        {
            return ValidationResult.ValidResult;
        }

        // The string comparison is ordinal and case-sensitive, so a type of "URL" or "Url" is not
        // reported and is not converted.
        if (typeValue != "url")
        {
            return ValidationResult.ValidResult;
        }

        // Message names the view and the "endpoint" property, while PropertyMessage marks that
        // property as obsolete.
        return new ValidationResult("")
        {
            Message = string.Format(Properties.Translations.ActionViewCustomPropertyCanBeRemoved, target.Name, PropertyName),
            PropertyMessage = string.Format(Properties.Translations.CustomPropertyIsObsolete, PropertyName)
        };
    }

    /// <summary>
    /// For example, endpoint "/orders/submit" with type "url" gives ActionMode.RedirectUrl and
    /// Address "/orders/submit", and then both custom properties are removed.
    /// </summary>
    public override Action<ActionView> Fix => (ActionView target) =>
    {
        CustomProperty endpointProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
        if (endpointProperty == null)
        {
            return;
        }

        string endpointValue = endpointProperty.Value as string;
        if (endpointValue == null)
        {
            return;
        }

        CustomProperty typeProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == "type");
        if (typeProperty == null)
        {
            return;
        }

        string typeValue = typeProperty.Value as string;
        if (typeValue == null)
        {
            return;
        }

        if (typeValue != "url")
        {
            return;
        }

        target.ActionMode = ActionMode.RedirectUrl;
        target.Address = endpointValue;

        // Removing both entries means that rerunning the check finds no "endpoint" and reports
        // nothing.
        target.CustomProperties.Remove(endpointProperty);
        target.CustomProperties.Remove(typeProperty);
    };
}
