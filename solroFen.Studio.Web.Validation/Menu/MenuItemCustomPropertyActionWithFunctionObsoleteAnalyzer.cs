/*
 * Detects a menu item whose "action" custom property is a JSON object that describes an internal
 * function call, and its Fix copies that call into the item's typed action settings. Evaluation
 * needs all three keys to match, while Fix reads only the mode and function.
 */
using Newtonsoft.Json.Linq;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Menu
{
	internal class MenuItemCustomPropertyActionWithFunctionObsoleteAnalyzer : Analyzer<MenuItem>
	{
		public override string Id => "SMN0010";

		public override string PropertyName => "action";

		public override Severity Severity => Severity.Suggestion;

		protected override async Task<ValidationResult> EvaluateAsync(MenuItem target, EntityCache context)
		{
			await Task.Yield();
			CustomProperty customProperty = target.CustomProperties.FirstOrDefault((CustomProperty cp) => cp.Name == PropertyName);
			if (customProperty == null)
			{
				return ValidationResult.ValidResult;
			}
			if (!(customProperty.Value is string))
			{
				return ValidationResult.ValidResult;
			}
			try
			{
				// Text that is not a JSON object, such as an array, makes Parse throw and ends in
				// the valid result.
				JObject jObject = JObject.Parse((string)customProperty.Value);
				// Value<string> yields null for a missing key, which the test below treats as no
				// match.
				string type = jObject.Value<string>("type");
				string mode = jObject.Value<string>("mode");
				string function = jObject.Value<string>("function");
				// The comparisons are case-sensitive:
				// {"type":"internal","mode":"callfunction","function":"F"} is flagged, while
				// "Internal" or a missing function is not.
				if (type == "internal" && (mode == "callfunction" || mode == "callfunctionwithhandler") && function != null)
				{
					return new ValidationResult
					{
						Message = string.Format(Translations.MenuItemCustomPropertyCanBeRemoved, target.Name, PropertyName),
						PropertyMessage = string.Format(Translations.CustomPropertyIsObsolete, PropertyName)
					};
				}
				return ValidationResult.ValidResult;
			}
			catch (Exception)
			{
				return ValidationResult.ValidResult;
			}
		}

		public override Action<MenuItem> Fix => delegate(MenuItem target)
		{
			CustomProperty customProperty = target.CustomProperties.FirstOrDefault((CustomProperty cp) => cp.Name == PropertyName);
			if (customProperty == null)
			{
				return;
			}
			string json = customProperty.Value as string;
			if (!(json == null))
			{
				try
				{
					JObject jObject = JObject.Parse(json);
					jObject.Value<string>("type");
					string mode = jObject.Value<string>("mode");
					string classFormula = jObject.Value<string>("function");
					target.Action.Type = ActionType.Internal;
					// Only "callfunctionwithhandler" selects the handling-result mode, and any
					// other or missing mode falls to CallClassMethod.
					if (mode == "callfunctionwithhandler")
					{
						target.Action.ActionMode = ActionMode.CallMethodHandlingResult;
					}
					else
					{
						target.Action.ActionMode = ActionMode.CallClassMethod;
					}
					// A missing function key gives an empty formula instead of null.
					target.Action.ClassFormula = classFormula ?? string.Empty;
					// Removal comes last, and parsing comes first, so a parse failure leaves both
					// the action and the property unchanged.
					target.CustomProperties.Remove(customProperty);
				}
				catch (Exception)
				{
				}
			}
		};
	}
}
