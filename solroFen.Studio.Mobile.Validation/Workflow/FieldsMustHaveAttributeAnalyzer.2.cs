/*
 * Reports a critical issue for a field that has no attribute, tied to the Attribute property; a
 * field with an attribute passes.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
	/// <summary>
	/// Analyzer flagging fields that are lacking an attribute.
	/// </summary>
	internal class FieldsMustHaveAttributeAnalyzer : Analyzer<Field>
	{
		public override string Id => "MWF0006";
		public override Severity Severity => Severity.Critical;

		public override string PropertyName => "Attribute";

		protected override async Task<ValidationResult> EvaluateAsync(Field target, EntityCache context)
		{
			await Task.Yield();
			// The message is formatted with the field and its form, so the issue shows where the
			// field sits; the property message takes no arguments.
			if (target.Attribute == null)
				return new ValidationResult(string.Empty)
				{
					Message = string.Format(Properties.Translations.FieldMustHaveAttributeMessage, target, target.Form),
					PropertyMessage = string.Format(Properties.Translations.FieldMustHaveAttributePropertyMessage)
				};
			return ValidationResult.ValidResult;
		}
	}
}
