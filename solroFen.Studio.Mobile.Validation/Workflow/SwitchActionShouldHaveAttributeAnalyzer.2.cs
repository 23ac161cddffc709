/*
 * Reports an error for a switch-on-attribute action that has no attribute. An action with an
 * attribute passes, and a missing class is reported by a separate rule with its own id.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
	internal class SwitchActionShouldHaveAttributeAnalyzer : Analyzer<SwitchOnAttributeAction>
	{
		public override string Id => "MWF0017";
		public override Severity Severity => Severity.Error;

		public override string PropertyName => nameof(SwitchOnAttributeAction.Attribute);

		protected override async Task<ValidationResult> EvaluateAsync(SwitchOnAttributeAction target, EntityCache context)
		{
			await Task.Yield();
			// Only the action's Name goes into the message, and the property message takes no
			// arguments.
			if (target.Attribute == null)
			{
				return new ValidationResult(string.Empty)
				{
					Message = string.Format(Properties.Translations.SwitchActionShouldHaveAttributeMessage, target.Name),
					PropertyMessage = string.Format(Properties.Translations.SwitchActionShouldHaveAttributePropertyMessage)
				};
			}
			return ValidationResult.ValidResult;
		}
	}
}
