/*
 * Raises error MWF0018 when a create-entity action's outgoing control edge ends anywhere other
 * than a wizard with at least one page.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
    internal class CreateEntityActionShouldEndInWizardAnalyzer : Analyzer<CreateEntityAction>
    {
        public override string Id => "MWF0018";
        public override Severity Severity => Severity.Error;

        protected override async Task<ValidationResult> EvaluateAsync(CreateEntityAction target, EntityCache context)
        {
            await Task.Yield();

            // An action with no outgoing edge passes; only an existing edge is judged.
            if (target.OutgoingControlEdge == null)
            {
                return ValidationResult.ValidResult;
            }

            // One condition covers both failures: an end item that is not a Wizard, or a Wizard
            // whose Pages is empty.
            if (target.OutgoingControlEdge.EndItem is not Wizard w || !w.Pages.Any())
            {
                return new ValidationResult(Id)
                {
                    Message = string.Format(Translations.CreateEntityActionShouldEndInWizardMessage, target),
                    PropertyMessage = Translations.CreateEntityActionShouldEndInWizardPropertyMessage
                };
            }

            return ValidationResult.ValidResult;
        }
    }
}
