/*
 * Suggests removing an "action" custom property whose JSON describes an internal call to a
 * function, and its Fix turns that JSON into the item's typed action settings. Evaluation flags
 * the property only when "type" is "internal", "mode" is one of the two call-function modes and
 * "function" is present. Both parts locate the property by exact name and swallow parse failures.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using Newtonsoft.Json.Linq;
using Translations = global::solroFen.Studio.Web.Validation.Properties.Translations;
namespace solroFen.Studio.Web.Validation.Menu
{
    internal class MenuItemCustomPropertyActionWithFunctionObsoleteRule : ValidationRule<MenuItem>
    {
        public override string Id => "SMN0014";

        /// <summary>
        /// Also the name of the custom property looked up in both evaluation and Fix.
        /// </summary>
        public override string PropertyName => "action";

        public override Severity Severity => Severity.Suggestion;

        protected override async Task<ValidationResult> EvaluateAsync(MenuItem target, ValidationContext context)
        {
            await Task.Yield();

            var customProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
            if (customProperty is null)
            {
                return ValidationResult.ValidResult;
            }

            if (customProperty.Value is not string value)
            {
                return ValidationResult.ValidResult;
            }

            try
            {
                // JObject.Parse throws for arrays, scalars and malformed text, and those all end
                // in the catch as valid.
                var action = JObject.Parse(value);
                // Value<string> yields null for a missing key, so a missing "function" key fails
                // the check below.
                var type = action.Value<string>("type");
                var mode = action.Value<string>("mode");
                var function = action.Value<string>("function");
                // Example: {"type":"internal","mode":"callfunction","function":"F"} is flagged,
                // while the same text with "type":"external" or without "function" passes.
                if (type == "internal" && (mode == "callfunction" || mode == "callfunctionwithhandler") && function is not null)
                {
                    return new ValidationResult
                    {
                        Message = string.Format(Translations.MenuItemCustomPropertyCanBeRemoved, target.Name, PropertyName),
                        PropertyMessage = string.Format(Translations.CustomPropertyIsObsolete, PropertyName)
                    };
                }
                else
                {
                    return ValidationResult.ValidResult;
                }
            }
            catch (Exception)
            {
                return ValidationResult.ValidResult;
            }
        }

        public override Action<MenuItem>? Fix => target =>
            {
                var customProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
                if (customProperty is null)
                {
                    return;
                }

                if (customProperty.Value is not string value)
                {
                    return;
                }

                try
                {
                    // Fix does not re-check type or mode: any value that parses as a JSON object
                    // is converted and the property removed.
                    var action = JObject.Parse(value);
                    var type = action.Value<string>("type");
                    var mode = action.Value<string>("mode");
                    var function = action.Value<string>("function");

                    // Mode "callfunctionwithhandler" maps to ExecutionWithValidationWithRelations,
                    // any other mode to ExecutionWithValidation.
                    target.Action.Type = ActionType.Triggered;
                    if (mode == "callfunctionwithhandler")
                    {
                        target.Action.ActionMode = ActionMode.ExecutionWithValidationWithRelations;
                    }
                    else
                    {
                        target.Action.ActionMode = ActionMode.ExecutionWithValidation;
                    }
                    // A missing "function" gives an empty formula rather than null.
                    target.Action.ClassFormula = function ?? string.Empty;

                    // All assignments follow the parse, so a value that fails to parse leaves both
                    // the action and the property unchanged.
                    target.CustomProperties.Remove(customProperty);
                }
                catch (Exception)
                {
                }
            };
    }
}
