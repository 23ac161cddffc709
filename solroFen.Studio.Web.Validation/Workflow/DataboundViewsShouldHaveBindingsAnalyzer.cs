/*
 * Warns when a databound view has no binding and names the view in the message. Only a null
 * Binding is checked; what the binding points to is not examined.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;
using System.Threading.Tasks;

namespace solroFen.Studio.Web.Validation.Workflow
{
    internal class DataboundViewsShouldHaveBindingsAnalyzer : Analyzer<DataboundView>
    {
        public override string Id => "SWF0002";

        public override Severity Severity => Severity.Warning;

        public override string PropertyName => "Binding";

        protected override async Task<ValidationResult> EvaluateAsync(DataboundView target, EntityCache context)
        {
            // Yielding hands control back to the caller before any check runs.
            await Task.Yield();
            if (target.Binding is null)
            {
                return new ValidationResult
                {
                    Message = string.Format(Translations.DataboundViewsShouldHaveBindingMessage, target.Name),
                    PropertyMessage = string.Format(Translations.DataboundViewsShouldHaveBindingPropertyMessage)
                };
            }

            return ValidationResult.ValidResult;
        }
    }
}
