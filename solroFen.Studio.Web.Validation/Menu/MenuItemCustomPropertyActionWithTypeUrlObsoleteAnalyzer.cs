/*
 * Warns when a menu item keeps its action in an "action" custom property whose JSON string has
 * type "url", and offers a fix that moves it into the item's own action. EvaluateAsync takes the
 * first custom property named "action", parses its string value as a JSON object and reports only
 * when the "type" field equals "url". A missing property, a non-string value or text that fails to
 * parse all count as valid. Fix repeats the lookup and parse, rewrites the item's action from the
 * parsed object, and then removes the custom property.
 */
using Newtonsoft.Json.Linq;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace solroFen.Studio.Web.Validation.Menu
{
    internal class MenuItemCustomPropertyActionWithTypeUrlObsoleteAnalyzer : Analyzer<MenuItem>
    {
        public override string Id => "SMN0009";

        public override string PropertyName => "action";

        public override Severity Severity => Severity.Warning;

        protected override async Task<ValidationResult> EvaluateAsync(MenuItem target, EntityCache context)
        {
            // Yields once so the remaining synchronous checks run as a continuation rather than
            // inline in the caller.
            await Task.Yield();

            // Only the first property with this exact, case-sensitive name is examined, so any
            // further "action" entries are ignored.
            var customProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
            if (customProperty == null)
            {
                return ValidationResult.ValidResult;
            }

            // Any non-string value, including null, passes without a parse attempt.
            if (customProperty.Value is not string actionValue)
            {
                return ValidationResult.ValidResult;
            }

            try
            {
                var actionObject = JObject.Parse(actionValue);
                // A missing "type" field yields null, which is not "url", so the item passes.
                var type = actionObject.Value<string>("type");
                if (type == "url")
                {
                    return new ValidationResult(Id)
                    {
                        Message = string.Format(Translations.MenuItemCustomPropertyCanBeRemoved, target.Name, PropertyName),
                        PropertyMessage = string.Format(Translations.CustomPropertyIsObsolete, PropertyName)
                    };
                }
                return ValidationResult.ValidResult;
            }
            catch (Exception)
            {
                // If parsing fails, ignore and return valid result
                return ValidationResult.ValidResult;
            }
        }

        public override Action<MenuItem> Fix => (MenuItem target) =>
        {
            var customProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
            if (customProperty == null)
            {
                return;
            }

            if (customProperty.Value is not string actionValue)
            {
                return;
            }

            try
            {
                var actionObject = JObject.Parse(actionValue);
                // Parsing happens before any assignment, so text that fails to parse leaves the
                // item unchanged.
                target.Action.Type = ActionType.Process;
                target.Action.ActionMode = ActionMode.LaunchRuntime;
                // For example, {"type":"url","endpoint":"x"} gives Address "x", while a missing
                // "endpoint" gives an empty string rather than null.
                target.Action.Address = actionObject.Value<string>("endpoint") ?? string.Empty;
                // The property is removed last, so the warning no longer matches once the action
                // has been rewritten.
                _ = target.CustomProperties.Remove(customProperty);
            }
            catch (Exception)
            {
                // If parsing fails, ignore fix
            }
        };
    }
}
