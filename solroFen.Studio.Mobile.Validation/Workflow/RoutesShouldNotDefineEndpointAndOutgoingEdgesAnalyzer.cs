/*
 * Raises error MWF0011 when an item has an absolute mwf address and also an outgoing control edge.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
    internal class RoutesShouldNotDefineEndpointAndOutgoingEdgesAnalyzer : Analyzer<MobileWorkflowItem>
    {
        public override string Id => "MWF0011";
        public override Severity Severity => Severity.Error;

        protected override async Task<ValidationResult> EvaluateAsync(MobileWorkflowItem target, EntityCache context)
        {
            await Task.Yield();

            if (target is not AddressResolvable ar)
                return ValidationResult.ValidResult;

            // Empty, relative, malformed or non-mwf addresses pass whatever edges the item has.
            if (string.IsNullOrEmpty(ar.Address))
                return ValidationResult.ValidResult;

            if (!Uri.TryCreate(ar.Address, UriKind.Absolute, out var addressUri))
                return ValidationResult.ValidResult;

            if (addressUri.Scheme != "mwf")
                return ValidationResult.ValidResult;

            // An addressed item with no edge is fine; reaching the result below means both a
            // usable address and an edge exist, and its messages take no arguments.
            if (target.OutgoingControlEdge == null)
                return ValidationResult.ValidResult;

            return new ValidationResult(Id)
            {
                Message = Translations.AddressResolvableHasBothAddressAndOutgoingEdgeMessage,
                PropertyMessage = Translations.AddressResolvableHasBothAddressAndOutgoingEdgePropertyMessage
            };
        }
    }
}
