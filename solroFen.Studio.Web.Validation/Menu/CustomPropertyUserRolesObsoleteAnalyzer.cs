/*
 * Reports a menu item whose "userRoles" custom property holds a JSON array, and its Fix turns each
 * array element into a user role on the item before dropping the property.
 */
using Newtonsoft.Json.Linq;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Menu
{
	internal class CustomPropertyUserRolesObsoleteAnalyzer : Analyzer<MenuItem>
	{
		public override string Id => "SMN0008";

		public override string PropertyName => "userRoles";

		public override Severity Severity => Severity.Suggestion;

		protected override async Task<ValidationResult> EvaluateAsync(MenuItem target, EntityCache context)
		{
			await Task.Yield();
			CustomProperty customProperty = target.CustomProperties.FirstOrDefault((CustomProperty cp) => cp.Name == PropertyName);
			if (customProperty == null)
			{
				return ValidationResult.ValidResult;
			}
			// A value that is not a string is not parsed and passes as valid.
			if (!(customProperty.Value is string))
			{
				return ValidationResult.ValidResult;
			}
			try
			{
				// The parsed array is discarded, because parsing only decides between reporting
				// and the valid result in the catch block.
				_ = JArray.Parse((string)customProperty.Value);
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
					foreach (JToken item in JArray.Parse(json))
					{
						// The element's text becomes the role name: a JSON string element "Admin"
						// gives Admin without quotes, while an object element gives its JSON text.
						target.UserRoles.Add(new UserRole
						{
							Name = item.ToString()
						});
					}
					// If parsing or adding throws, the exception is swallowed and the property is
					// kept, but roles added before the failure remain.
					target.CustomProperties.Remove(customProperty);
				}
				catch (Exception)
				{
				}
			}
		};
	}
}
