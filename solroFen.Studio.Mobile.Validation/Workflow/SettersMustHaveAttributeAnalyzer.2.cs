/*
 * Reports a critical issue for a setter with no attribute to set, tied to the Attribute property;
 * a setter with an attribute passes.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
	/// <summary>
	/// Analyzer flagging setters that are lacking a target attribute.
	/// </summary>
	internal class SettersMustHaveAttributeAnalyzer : Analyzer<Setter>
	{
		public override string Id => "MWF0007";
		public override Severity Severity => Severity.Critical;

		public override string PropertyName => "Attribute";

		protected override async Task<ValidationResult> EvaluateAsync(Setter target, EntityCache context)
		{
			await Task.Yield();
			// The message carries the setter and its AttributeValueAction, so the issue shows
			// which action holds the setter; the property message takes no arguments.
			if (target.Attribute == null)
				return new ValidationResult(string.Empty)
				{
					Message = string.Format(Properties.Translations.SetterMustHaveAttributeMessage, target, target.AttributeValueAction),
					PropertyMessage = string.Format(Properties.Translations.SetterMustHaveAttributePropertyMessage)
				};
			return ValidationResult.ValidResult;
		}
	}
}
