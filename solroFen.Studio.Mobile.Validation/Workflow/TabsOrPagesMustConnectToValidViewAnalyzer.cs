/*
 * Warns under MWF0010 when a destination's container is a tab or page with no outgoing control
 * edge, or a wizard that is not used, not root and has no floating action with an outgoing edge.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
    internal class TabsOrPagesMustConnectToValidViewAnalyzer : Analyzer<Destination>
    {
        public override string Id => "MWF0010";
        public override Severity Severity => Severity.Warning;

        protected override async Task<ValidationResult> EvaluateAsync(Destination target, EntityCache context)
        {
            await Task.Yield();

            switch (target.Container)
            {
                // The stacked case labels share one result, and each declares its own variable,
                // used only in its guard.
                case Tab tab when tab.OutgoingControlEdge == null:
                case Page page when page.OutgoingControlEdge == null:
                    return new ValidationResult(Id)
                    {
                        Message = string.Format(Translations.ViewContainerNotConnectedMessage, target),
                        PropertyMessage = Translations.ViewContainerNotConnectedPropertyMessage
                    };
                // This guarded wizard case must come before the bare Wizard case, which catches
                // every wizard not matched here.
                case Wizard wizard when wizard.IsGettingUsed || wizard.IsRoot
                                                             || wizard.FloatingActions.Any(a => a.OutgoingControlEdge != null):
                    return ValidationResult.ValidResult;
                case Wizard wizard:
                    return new ValidationResult(Id)
                    {
                        Message = string.Format(Translations.ViewContainerNotConnectedMessage, target),
                        PropertyMessage = Translations.ViewContainerNotConnectedPropertyMessage
                    };
                // Connected tabs and pages, and every other kind of container, pass.
                default:
                    return ValidationResult.ValidResult;
            }
        }
    }
}
