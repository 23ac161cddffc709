/*
 * Raises error MWF0012 when an item's mwf address has the same host as the root workflow it
 * belongs to, reached through its root or, for a widget, through its parent.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
    internal class RoutesShouldNotPointToSameWorkflowAnalyzer : Analyzer<MobileWorkflowItem>
    {
        public override string Id => "MWF0012";
        public override Severity Severity => Severity.Error;

        protected override async Task<ValidationResult> EvaluateAsync(MobileWorkflowItem target, EntityCache context)
        {
            await Task.Yield();

            if (target is not AddressResolvable ar)
                return ValidationResult.ValidResult;

            if (string.IsNullOrEmpty(ar.Address))
                return ValidationResult.ValidResult;

            if (!Uri.TryCreate(ar.Address, UriKind.Absolute, out var addressUri))
                return ValidationResult.ValidResult;

            if (addressUri.Scheme != "mwf")
                return ValidationResult.ValidResult;
            
            var expectedHost = string.Empty;

            // The widget test runs second, so a widget whose parent has a root workflow takes that
            // host in place of any value set here.
            if (target is RootWorkflowable rwf)
                expectedHost = rwf.Root.RootWorkflow.URI.Host;

            // The property pattern requires Parent.RootWorkflow to be non-null, so a widget
            // without one keeps the earlier host.
            if (target is Widget {Parent.RootWorkflow: { }} widget)
                expectedHost = widget.Parent.RootWorkflow.URI.Host;

            if (addressUri.Host == expectedHost)
            {
                return new ValidationResult(Id)
                {
                    Message = Translations.RoutesShouldNotPointToOwnWorkflowMessage,
                    PropertyMessage = Translations.RoutesShouldNotPointToOwnWorkflowPropertyMessage
                };
            }

            return ValidationResult.ValidResult;
        }
    }
}
