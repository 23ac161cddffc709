/*
 * Warns under MWF0019 when a control edge leaves a field and ends at a mobile workflow item that
 * is not dynamic.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
    internal class ControlEdgeOfFieldDynamicShouldConnectToDynamicEventAnalyzer : Analyzer<ControlEdge>
    {
        public override string Id => "MWF0019";
        public override Severity Severity => Severity.Warning;

        protected override async Task<ValidationResult> EvaluateAsync(ControlEdge target, EntityCache context)
        {
            await Task.Yield();

            // Edges that start anywhere other than a field are out of scope.
            if (target.StartItem is not Field)
            {
                return ValidationResult.ValidResult;
            }

            // An end item that is not a MobileWorkflowItem passes, since IsDynamic is read only
            // from that type; the message names the edge, its start and its end.
            if (target.EndItem is MobileWorkflowItem mwi)
            {
                if (mwi.IsDynamic)
                {
                    return ValidationResult.ValidResult;
                }

                return new ValidationResult(Id)
                {
                    Message = string.Format(Translations.ControlEdgeOfFieldShouldConnectToDynamicEventsOnlyMessage, target, target.StartItem, target.EndItem),
                    PropertyMessage = Translations.ControlEdgeOfFieldShouldConnectToDynamicEventsOnlyPropertyMessage
                };
            }

            return ValidationResult.ValidResult;
        }
    }
}
