/*
 * Warns when a list column's attribute path starts on a class other than the list's binding.
 * EvaluateAsync skips columns without an attribute or with an empty path. Otherwise it compares
 * the owning class of the path's first step with target.List.Binding.
 */
using System.Threading.Tasks;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
///     Checks that a <see cref="Column" />'s <see cref="Column.Attribute" />'s property is defined by the bound
///     <see cref="DataboundView.Binding" /> class.
/// </summary>
internal class BoundClassShouldOwnColumnAnalyzer : Analyzer<Column>
{
    public override string Id => "SWF0013";

    public override Severity Severity => Severity.Warning;

    public override string PropertyName => nameof(Column.Attribute);

    protected override async Task<ValidationResult> EvaluateAsync(Column target, EntityCache context)
    {
        await Task.Yield();

        if (target.Attribute == null || target.Attribute.Attributes.Length == 0)
        {
            return ValidationResult.ValidResult;
        }

        // Only the first step is compared. For a list bound to Order, the column path [Customer,
        // Name] passes when Customer is owned by Order, whatever class Name belongs to.
        var owningClass = target.Attribute.Attributes[0].OwningClass!;

        if (owningClass != target.List.Binding!)
        {
            // The message names the attribute, the column, the list, the binding and the class
            // found. The property message carries only the two classes.
            return new ValidationResult("")
            {
                Message = string.Format(Translations.BoundClassShouldOwnColumnMessage, target.Attribute, target,
                    target.List, target.List.Binding, owningClass),
                PropertyMessage =
                    string.Format(Translations.BoundClassShouldOwnColumnPropertyMessage, target.List.Binding,
                        owningClass)
            };
        }

        return ValidationResult.ValidResult;
    }
}
