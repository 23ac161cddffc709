/*
 * Reports, at information level, a reference picker source that has no attribute, with wording
 * chosen by its concrete kind. A field is named together with its form, and a column together with
 * its list. A source of any other kind without an attribute, and every source that has one, gives
 * a valid result.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Entities.Interfaces;
using solroFen.Studio.Web.Validation.Properties;
using System.Threading.Tasks;

namespace solroFen.Studio.Web.Validation.Workflow
{
    internal class FieldsOrColumnsMustHaveAttributeAnalyzer : Analyzer<IReferencePickerSource>
    {
        public override string Id => "SWF0003";

        public override Severity Severity => Severity.Information;

        public override string PropertyName => "Attribute";

        protected override async Task<ValidationResult> EvaluateAsync(IReferencePickerSource target, EntityCache context)
        {
            await Task.Yield();
            if (target.Attribute == null)
            {
                if (target is Field field)
                {
                    // The field and its form are passed to the format call as objects, so the
                    // message shows their string forms.
                    return new ValidationResult
                    {
                        Message = string.Format(Translations.FieldMustHaveAttributeMessage, field, field.Form),
                        PropertyMessage = string.Format(Translations.FieldMustHaveAttributePropertyMessage)
                    };
                }
                else if (target is Column column)
                {
                    // The same applies to the column and its list.
                    return new ValidationResult
                    {
                        Message = string.Format(Translations.ColumnMustHaveAttributeMessage, column, column.List),
                        PropertyMessage = string.Format(Translations.ColumnMustHaveAttributePropertyMessage)
                    };
                }
            }

            return ValidationResult.ValidResult;
        }
    }
}
