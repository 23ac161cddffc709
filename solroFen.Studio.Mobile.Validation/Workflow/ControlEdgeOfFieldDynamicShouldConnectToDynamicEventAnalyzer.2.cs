/*
 * Requires a control edge that ends at a FieldDynamic to start at a DynamicEvent. Edges that end
 * anywhere else are ignored. An edge with no start item is also accepted; any other start type
 * yields a Workflow warning that names the edge.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow;

internal class ControlEdgeOfFieldDynamicShouldConnectToDynamicEventAnalyzer : Analyzer<ControlEdge>
{
    public override string Id => "MWF0025";

    public override Severity Severity => Severity.Warning;

    public override string PropertyName => string.Empty;

    protected override async Task<ValidationResult> EvaluateAsync(ControlEdge target, EntityCache context)
    {
        // No work here is awaited; Task.Yield only makes the rest run as a continuation.
        await Task.Yield();

        // we are only interested under FieldDynamic
        if (target.EndItem is not FieldDynamic)
        {
            return ValidationResult.ValidResult;
        }

        // A null StartItem passes this check, so an edge that is not yet connected at its start is
        // not reported.
        if (target.StartItem is not null && target.StartItem is not DynamicEvent)
        {
            // Only Message is formatted, with the edge as its single argument; PropertyMessage is
            // a fixed translated string.
            return new ValidationResult(nameof(Translations.Workflow))
            {
                Message = string.Format(Translations.ControlEdgeOfFieldDynamicMustConnectToDynamicEventMessage, target),
                PropertyMessage = Translations.ControlEdgeOfFieldDynamicMustConnectToDynamicEventPropertyMessage
            };
        }

        return ValidationResult.ValidResult;
    }
}
