/*
 * Suggests removing the "userRoles" custom property from a menu item when its text parses as a
 * JSON array, and its Fix moves that data into the item's real UserRoles collection. Evaluation
 * and Fix look up the property the same way, by exact name match with the first match winning, so
 * a maintainer changing the lookup must change both. Any failure to find or parse the value is
 * treated as "nothing to report" or "nothing to change", never as an error.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using Newtonsoft.Json.Linq;
using Translations = global::solroFen.Studio.Web.Validation.Properties.Translations;

namespace solroFen.Studio.Web.Validation.Menu
{
    internal class CustomPropertyUserRolesObsoleteRule : ValidationRule<MenuItem>
    {
        /// <summary>
        /// Rule code under which this suggestion is reported.
        /// </summary>
        public override string Id => "SMN0012";

        public override string PropertyName => "userRoles";

        public override Severity Severity => Severity.Suggestion;

        protected override async Task<ValidationResult> EvaluateAsync(MenuItem target, ValidationContext context)
        {
            await Task.Yield();

            // PropertyName doubles as the custom property name to search for, so renaming
            // PropertyName changes which property the rule sees.
            var customProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
            if (customProperty is null)
            {
                return ValidationResult.ValidResult;
            }

            // Non-string values cannot be parsed here, so they are not flagged.
            if (customProperty.Value is not string value)
            {
                return ValidationResult.ValidResult;
            }

            try
            {
                // Only parsability matters: any JSON array, including "[]", makes the property
                // removable, while an object, a scalar or malformed text throws and lands in the
                // catch below.
                JArray.Parse(value);

                return new ValidationResult
                {
                    Message = string.Format(Translations.MenuItemCustomPropertyCanBeRemoved, target.Name, PropertyName),
                    PropertyMessage = string.Format(Translations.CustomPropertyIsObsolete, PropertyName)
                };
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
                    // Example: "[\"Admin\",\"Editor\"]" adds two roles named Admin and Editor,
                    // then drops the custom property.
                    var roles = JArray.Parse(value);
                    foreach (var role in roles)
                    {
                        target.UserRoles.Add(new Core.Entities.UserRole
                        {
                            Name = role.ToString()
                        });
                    }
                    // Removal happens only after every role was added, so a parse failure leaves
                    // the item untouched.
                    target.CustomProperties.Remove(customProperty);
                }
                catch (Exception)
                {
                }
            };
    }
}
