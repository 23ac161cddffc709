/*
 * Warns under MWF0021 when an item's absolute mwf address has no project workflow with both the
 * same host and the same absolute path.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Validation;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Extensions;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
    internal class RoutesShouldHaveValidElementReferenceAnalyzer : Analyzer<MobileWorkflowItem>
    {
        public override string Id => "MWF0021";
        public override Severity Severity => Severity.Warning;


        public override string PropertyName => "Address";
        
        protected override async Task<ValidationResult> EvaluateAsync(MobileWorkflowItem target, EntityCache context)
        {
            await Task.Yield();

            if (target is not AddressResolvable ar)
                return ValidationResult.ValidResult;

            // Empty, relative or malformed addresses and other schemes each return before the
            // lookup.
            if (string.IsNullOrEmpty(ar.Address))
                return ValidationResult.ValidResult;

            if (!Uri.TryCreate(ar.Address, UriKind.Absolute, out var addressUri))
                return ValidationResult.ValidResult;

            if (addressUri.Scheme != "mwf")
                return ValidationResult.ValidResult;

            var referencedWorkflow = target.MobileProject.MobileWorkflows.FirstOrDefault(w => w.URI.Host == addressUri.Host);

            if (referencedWorkflow?.URI.AbsolutePath != addressUri.AbsolutePath)
            {
                return new ValidationResult(Id)
                {
                    Message = string.Format(Translations.RouteReferenceInvalidMessage, target.MobileProject),
                    PropertyMessage = Translations.RouteReferenceInvalidPropertyMessage
                };
            }

            return ValidationResult.ValidResult;
        }
    }
}
