/*
 * Warns about a "searchableAttributes" custom property when at least one name in its JSON array is
 * not found as a catalog column of the item. This is the mirror of the searchable-column check,
 * which fires when all names are found. Each name goes through
 * IsAttributeNameDefinedAsColumnAsync, which reads the item's own "catalogColumns" property if
 * present and otherwise the catalog List that follows the item. An empty array, a non-string value
 * or a parse error yields valid.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Entities.Interfaces;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow
{
	internal class CustomPropertySearchableVirtualAttributesObsoleteAnalyzer : Analyzer<IReferencePickerSource>
	{
		#region Ctor

		public CustomPropertySearchableVirtualAttributesObsoleteAnalyzer(IViewLocator locator)
		{
			_locator = locator;
		}

		#endregion

		public override string Id => "SWF0047";

		public override Severity Severity => Severity.Warning;

		public override string PropertyName => "searchableAttributes";

		protected override async Task<ValidationResult> EvaluateAsync(IReferencePickerSource target, EntityCache context)
		{
			var cp = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
			if (cp == null)
			{
				return ValidationResult.ValidResult;
			}

			if (!(cp.Value is string cpString))
			{
				return ValidationResult.ValidResult;
			}

			try
			{
				var jArray = JArray.Parse(cpString);
				// The first name that fails the lookup returns the warning at once; with
				// ["Name","Code"] and only "Name" in catalogColumns, "Code" triggers it.
				foreach (var jToken in jArray)
				{
					var attributeName = jToken.ToString();

					if (!await IsAttributeNameDefinedAsColumnAsync(target, attributeName))
					{
						return new ValidationResult
						{
							Message = string.Format(Translations.CustomPropertySearchableVirtualAttributesObsoleteMessage, target.Name, PropertyName),
							PropertyMessage = string.Format(Translations.CustomPropertySearchableVirtualAttributesObsoletePropertyMessage, PropertyName)
						};
					}
				}

				return ValidationResult.ValidResult;
			}
			catch (Exception)
			{
				return ValidationResult.ValidResult;
			}
		}

		// The custom property 'searchableAttributes' only makes sense if the column is a virtual attribute and must point to its associated refColumn
		// This function checks if the 'searchableAttributes' CustomProperty is among the columns of the given target list.
		private async Task<bool> IsAttributeNameDefinedAsColumnAsync(IReferencePickerSource target, string attributeString)
		{
			// Items that are not workflow items have no columns, so every listed name counts as
			// missing and a non-empty array warns.
			if (!(target is WebWorkflowItem wwi))
			{
				return false;
			}

			var cp = target.CustomProperties.FirstOrDefault(cp => cp.Name == "catalogColumns");
			// A catalogColumns string, once present, settles the lookup without asking the
			// locator; unparsable JSON counts as not found.
			if (cp != null && cp.Value is string cpString)
			{
				try
				{
					var i = JArray.Parse(cpString);
					foreach (var value in i)
					{
						var attrib = value["attribute"]?.ToString();
						if (attributeString == attrib)
						{
							// Found! Found in it's own catalog
							return true;
						}
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}

			// The fallback accepts only a List following the item in Catalog mode, and matches the
			// text of a column's Attribute exactly.
			if (!(await _locator.FindSubsequentWorkflowItemAsync(wwi) is List list))
			{
				return false;
			}

			if (list.Mode != ListMode.Catalog)
			{
				return false;
			}

			if (list.Columns.Any(c => c.Attribute?.ToString() == attributeString))
			{
				return true;
			}

			return false;
		}

		#region private Fields

		private readonly IViewLocator _locator;

		#endregion


	}
}
