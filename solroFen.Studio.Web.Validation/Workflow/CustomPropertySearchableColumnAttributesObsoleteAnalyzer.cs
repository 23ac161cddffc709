/*
 * Warns about a "searchableAttributes" custom property when every name it lists is already found
 * as a catalog column, and offers a fix that just deletes the property. The value must be a JSON
 * array string. Each element's text goes to IsAttributeNameDefinedAsColumnAsync, which checks the
 * item's own "catalogColumns" custom property first and otherwise the next workflow item located
 * through IViewLocator. A name that is not found, a non-string value or a parse error leaves the
 * item valid.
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
using solroFen.Studio.Core.Contract.Workflow;

namespace solroFen.Studio.Web.Validation.Workflow
{
    // This analyzer checks the deprecated CustomProperty 'searchableAttributes'
    // on model bound elements to detect potential bugs before migrating to the new
    // 'SearchableAttributes' native property
    internal class CustomPropertySearchableColumnAttributesObsoleteAnalyzer : Analyzer<IReferencePickerSource>
    {
        #region Ctor

        public CustomPropertySearchableColumnAttributesObsoleteAnalyzer(IViewLocator locator, ICustomPropertyManager manager)
        {
            _locator = locator;
            _manager = manager;
        }

        #endregion

        public override string Id => "SWF0048";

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
                // Example: ["Name","Code"] with catalogColumns [{"attribute":"Name"}] stops at
                // "Code" and returns valid. An empty array never enters the loop, so it reaches
                // the warning.
                foreach (var jToken in jArray)
                {
                    // For a string element this yields its plain text without quotes; other
                    // elements yield their JSON text.
                    var attributeName = jToken.ToString();

                    if (!await IsAttributeNameDefinedAsColumnAsync(target, attributeName))
                    {
                        return ValidationResult.ValidResult;
                    }
                }

                return new ValidationResult
                {
                    Message = string.Format(Translations.CustomPropertySearchableColumnAttributesObsoleteMessage, target.Name, PropertyName),
                    PropertyMessage = string.Format(Translations.CustomPropertySearchableColumnAttributesObsoletePropertyMessage, PropertyName)
                };
            }
            catch (Exception)
            {
                // Reached on malformed JSON or on a failure thrown by the column lookup; both
                // count as valid.
                return ValidationResult.ValidResult;
            }
        }

        // The custom property 'searchableAttributes' only makes sense if the column is a virtual attribute and must point to its associated refColumn
        // This function checks if the 'searchableAttributes' CustomProperty has an attribute name in line with the given target list.
        private async Task<bool> IsAttributeNameDefinedAsColumnAsync(IReferencePickerSource target, string attributeString)
        {
            // not and workflow item, then no columns --> custom property is not valid
            if (!(target is WebWorkflowItem wwi))
            {
                return false;
            }

            // When the item carries its own catalogColumns string, that list alone decides the
            // answer and the locator is never consulted.
            var cp = target.CustomProperties.FirstOrDefault(cp => cp.Name == "catalogColumns");
            if (cp != null && cp.Value is string cpString)
            {
                try
                {
                    var i = JArray.Parse(cpString);
                    foreach (var value in i)
                    {
                        // Each array entry is expected to be an object whose "attribute" value
                        // holds the name; entries without it give null and never match.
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

            // Only a List that directly follows the item counts, and only in Catalog mode; its
            // columns are compared by the exact text of their Attribute.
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


        public override Action<IReferencePickerSource> Fix => target =>
        {
            var cp = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
            if (cp == null)
            {
                return;
            }

            // The property is removed only from workflow items, so other picker sources keep it.
            if (!(target is WebWorkflowItem targetItem))
            {
                return;
            }

            _manager.RemoveCustomProperty(targetItem, cp);
        };

        #region private Fields

        private readonly IViewLocator _locator;
        private readonly ICustomPropertyManager _manager;

        #endregion
    }
}
