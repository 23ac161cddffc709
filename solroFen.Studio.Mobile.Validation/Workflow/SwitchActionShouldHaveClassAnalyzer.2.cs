/*
 * Reports an error for a switch-on-attribute action that has no class. An action with a class
 * passes, and a missing attribute is reported by a separate rule with its own id.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
	internal class SwitchActionShouldHaveClassAnalyzer : Analyzer<SwitchOnAttributeAction>
	{
		public override string Id => "MWF0016";
		public override Severity Severity => Severity.Error;

		public override string PropertyName => nameof(SwitchOnAttributeAction.Class);

		protected override async Task<ValidationResult> EvaluateAsync(SwitchOnAttributeAction target, EntityCache context)
		{
			await Task.Yield();
			// Only the action's Name goes into the message, and the property message takes no
			// arguments.
			if (target.Class == null)
			{
				return new ValidationResult(string.Empty)
				{
					Message = string.Format(Properties.Translations.SwitchActionShouldHaveClassMessage, target.Name),
					PropertyMessage = string.Format(Properties.Translations.SwitchActionShouldHaveClassPropertyMessage)
				};
			}
			return ValidationResult.ValidResult;
		}
	}
}
