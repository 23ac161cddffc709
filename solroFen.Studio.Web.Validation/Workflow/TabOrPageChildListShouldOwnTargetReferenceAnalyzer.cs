/*
 * Warns when a tab or page with a target reference lists children of a different class than the
 * one that owns that reference. Without a target reference the rule passes. Otherwise the class
 * referenced by the child list's last attribute is compared with the owning class of the
 * reference's first attribute.
 */
namespace solroFen.Studio.Web.Validation.Workflow;

using System.Linq;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Entities.Interfaces;
using solroFen.Studio.Web.Validation.Properties;

internal class TabOrPageChildListShouldOwnTargetReferenceAnalyzer : Analyzer<ITab>
{
    public override string Id => "SWF0050";

    public override Severity Severity => Severity.Warning;

    public override string PropertyName => "TargetReference";

    protected override async Task<ValidationResult> EvaluateAsync(ITab target, EntityCache context)
    {
        await Task.Yield();
        if (target.TargetReference == null)
        {
            return ValidationResult.ValidResult;
        }

        // If ChildList is null or has no attributes, this is null. A null here still mismatches a
        // non-null owning class, while both sides being null counts as a match.
        var childListReferenceClass = target.ChildList?.Attributes.LastOrDefault()?.ReferenceClass;
        var targetReferenceClass = target.TargetReference.Attributes.FirstOrDefault()?.OwningClass;
        if (childListReferenceClass != targetReferenceClass)
        {
            if (target is Tab)
            {
                return new(Id)
                {
                    Message = string.Format(Translations.TabChildListShouldOwnTargetReferenceMessage, target.TargetReference.ToString(), target.Name, childListReferenceClass, targetReferenceClass),
                    PropertyMessage = string.Format(Translations.TabOrPageChildListShouldOwnTargetReferencePropertyMessage, childListReferenceClass, targetReferenceClass)
                };
            }

            // Any ITab that is not a Tab gets the page wording.
            return new(Id)
            {
                Message = string.Format(Translations.PageChildListShouldOwnTargetReferenceMessage, target.TargetReference.ToString(), target.Name, childListReferenceClass, targetReferenceClass),
                PropertyMessage = string.Format(Translations.TabOrPageChildListShouldOwnTargetReferencePropertyMessage, childListReferenceClass, targetReferenceClass)
            };
        }

        return ValidationResult.ValidResult;
    }
}
