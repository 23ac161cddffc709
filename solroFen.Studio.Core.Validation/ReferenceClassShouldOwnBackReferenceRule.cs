/*
 * Checks that a local attribute's back reference is declared on the class the attribute
 * references. An attribute without a back reference always passes. Otherwise the back reference's
 * owning class is compared with ReferenceClass, and a mismatch yields a warning naming both
 * classes.
 */
using solroFen.Studio.Core.Entities.Classes;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Validation.Properties;
using System.Threading.Tasks;

namespace solroFen.Studio.Core.Validation;

internal class ReferenceClassShouldOwnBackReferenceRule : ValidationRule<LocalAttribute>
{
    public override string Id => "STD0005";
    public override Severity Severity => Severity.Warning;
    
    public override string PropertyName => nameof(LocalAttribute.BackReference);

    protected override async Task<ValidationResult> EvaluateAsync(LocalAttribute target, ValidationContext context)
    {
        await Task.Yield();
        if (target.BackReference is null)
        {
            return ValidationResult.ValidResult;
        }
   
        var owningClass = target.BackReference.OwningClass;
        // The comparison uses ==, so whatever equality the class type defines decides a match; the
        // full message names the back reference, the attribute, the expected class and the actual
        // owner.
        return owningClass == target.ReferenceClass ? ValidationResult.ValidResult : 
            new ValidationResult 
            {   
                Message = string.Format(Translations.ReferenceClassShouldOwnBackReferenceMessage, target.BackReference, target, target.ReferenceClass, owningClass),
                PropertyMessage = string.Format(Translations.ReferenceClassShouldOwnBackReferencePropertyMessage, target.ReferenceClass, owningClass)
            };
    }
}
