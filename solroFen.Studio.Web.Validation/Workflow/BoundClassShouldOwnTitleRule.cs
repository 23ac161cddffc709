using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
/// Title attributes must use the bar view's binding class.
/// Icon titles (TitleElementType.Icon) are excluded.
/// This rule is strictly view-local and does not follow workflow edges across functions.
/// </summary>
internal class BoundClassShouldOwnTitleRule : ValidationRule<TitleElement>
{
    public override string Id => "SWF0015";
    public override Severity Severity => Severity.Information;
    public override string PropertyName => "Attribute";

    protected override async Task<ValidationResult> EvaluateAsync(TitleElement target, ValidationContext context)
    {
        await Task.Yield();

        // Icon titles are excluded from this rule
        if (target.Type == TitleElementType.Icon || target.Attribute == null || target.Attribute.Attributes.Length == 0)
        {
            return ValidationResult.ValidResult;
        }

        // The first path element is the one that must belong to the bar view's binding class.
        solroFen.Studio.Core.Entities.Domain.DomainClass attributeClass = target.Attribute.Attributes[0].OwningClass;
        // A bar view with a null Binding reports every non-icon title that has an attribute.
        if (attributeClass != target.BarView.Binding)
        {
            return new ValidationResult("")
            {
                Message = string.Format(Properties.Translations.BoundClassShouldOwnTitleMessage,
                    target.Attribute,
                    target.BarView,
                    target.BarView.Binding,
                    attributeClass),
                PropertyMessage = string.Format(Properties.Translations.BoundClassShouldOwnTitlePropertyMessage,
                    target.BarView.Binding,
                    attributeClass)
            };
        }

        return ValidationResult.ValidResult;
    }
}
