using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities.Interfaces;
using solroFen.Studio.Web.Validation.Properties;
using Newtonsoft.Json.Linq;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
/// Reports the obsolete "catalogColumns" property when its value parses as JSON. If
/// "searchableColumns" is also present, both are reported together.
/// </summary>
internal class CustomPropertyCatalogColumnsObsoleteAnalyzer : Analyzer<IReferencePickerSource>
{
    private readonly ReferencePickerPropertyFixer _fixer;

    public CustomPropertyCatalogColumnsObsoleteAnalyzer(ReferencePickerPropertyFixer fixer)
    {
        _fixer = fixer;
    }

    /// <summary>
    /// Unique analyzer id.
    /// </summary>
    public override string Id => "SWF0043";

    /// <summary>
    /// Severity of the analyzer.
    /// </summary>
    public override Severity Severity => Severity.Information;

    /// <summary>
    /// Property name of the analyzed property.
    /// </summary>
    public override string PropertyName => "catalogColumns";

    /// <summary>
    /// The fix is delegated to a shared fixer, so what this method reports should match what that
    /// fixer removes.
    /// </summary>
    protected override async Task<ValidationResult> EvaluateAsync(IReferencePickerSource target, EntityCache context)
    {
        await Task.Yield();
        // Check the existence of the custom property.
        var customProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
        if (customProperty == null)
        {
            return ValidationResult.ValidResult;
        }

        // Short circuit analysis when the value is not a string.
        if (customProperty.Value is not string customValue)
        {
            return ValidationResult.ValidResult;
        }

        // Any parse failure makes the property valid, so values that are not JSON are left alone.
        try
        {
            // Short circuit when the value is not a JSON array.
            JArray.Parse(customValue);

            // Collect names of all the custom properties to remove.
            List<string> customPropertyNames = [PropertyName];
            var hasMultiple = false;
            if (target.CustomProperties.Any(cp => cp.Name == "searchableColumns"))
            {
                customPropertyNames.Add("searchableColumns");
                // Sorting keeps the listed names in a fixed alphabetical order, which gives
                // "catalogColumns, searchableColumns".
                customPropertyNames.Sort();
                hasMultiple = true;
            }

            var joinedCustomPropertyNames = string.Join(", ", customPropertyNames);
            if (hasMultiple)
            {
                return new ValidationResult(string.Empty) {
                    Message = string.Format(Translations.CustomPropertiesCanBeRemoved, target.Name, joinedCustomPropertyNames),
                    PropertyMessage = string.Format(Translations.CustomPropertiesAreObsolete, joinedCustomPropertyNames)
                };
            }

            return new ValidationResult(string.Empty) {
                Message = string.Format(Translations.CustomPropertyCanBeRemoved, target.Name, PropertyName),
                PropertyMessage = string.Format(Translations.CustomPropertyIsObsolete, PropertyName)
            };
        }
        catch (Exception)
        {
            return ValidationResult.ValidResult;
        }
    }

    /// <summary>
    /// Fixes the error.
    /// </summary>
    public override Action<IReferencePickerSource> Fix => target => {
        // Starts the fix without awaiting it, so Fix returns before the changes are applied.
        _fixer.FixAsync(target).FireAndForget();
    };
}
