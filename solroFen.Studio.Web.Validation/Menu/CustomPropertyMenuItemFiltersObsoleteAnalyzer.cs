/*
 * Flags a menu item whose "filters" custom property holds a JSON array as a removable suggestion,
 * and its Fix moves that array into the item's action filters. EvaluateAsync and Fix look up the
 * property the same way, so Fix acts on the value that was reported.
 */
using Newtonsoft.Json.Linq;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Menu
{
	internal class CustomPropertyMenuItemFiltersObsoleteAnalyzer : Analyzer<MenuItem>
	{
		public override string Id => "SMN0015";

		public override Severity Severity => Severity.Suggestion;

		public override string PropertyName => "filters";

		protected override async Task<ValidationResult> EvaluateAsync(MenuItem target, EntityCache context)
		{
			await Task.Yield();
			// Only the first property named exactly "filters" counts, and the string comparison is
			// case-sensitive.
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
				// Only text that parses as a JSON array is reported: [{"name":"A"}] is flagged,
				// while {} or malformed text throws and falls through to the valid result.
				_ = JArray.Parse((string)customProperty.Value);
				return new ValidationResult
				{
					Message = string.Format(Translations.MenuItemCustomPropertyCanBeRemoved, target.Name, target.Menu.Name, PropertyName),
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
						// Each element becomes one filter of the item's menu, and a missing "name"
						// or "file" key gives an empty string.
						target.Action.Filters.Add(new MenuFilter(target.Menu)
						{
							Name = item["name"]?.ToString() ?? string.Empty,
							FilterFile = item["file"]?.ToString() ?? string.Empty
						});
					}
					// Removal comes after all elements were added, so if anything throws the
					// property stays in place.
					target.CustomProperties.Remove(customProperty);
				}
				catch (Exception)
				{
				}
			}
		};
	}
}
