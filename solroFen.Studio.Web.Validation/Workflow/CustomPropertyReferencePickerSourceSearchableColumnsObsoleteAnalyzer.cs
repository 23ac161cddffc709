/*
 * Reports a reference picker source whose "searchableColumns" custom property holds a string that
 * parses as a JSON array. When a "catalogColumns" property is also present, the same message names
 * it too. Evaluation parses the value only to test its shape, then builds singular or plural
 * message text from the names it found. The conversion is handed to ReferencePickerPropertyFixer,
 * whose task is not awaited.
 */
#nullable enable
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
///     Analyzer to find obsolete custom properties that are equivalent to existing ones.
///     Example: obsolete "searchableAttributes"-custom-property against the search attributes. 
///     And all other obsolete custom properties that are equivalent to the search attributes.
///     Example: obsolete "catalogColumns"-custom-property is equivalent to the search attributes.
/// </summary>
internal class CustomPropertyReferencePickerSourceSearchableColumnsObsoleteAnalyzer : Analyzer<IReferencePickerSource>
{
    private readonly ReferencePickerPropertyFixer _fixer;
    public CustomPropertyReferencePickerSourceSearchableColumnsObsoleteAnalyzer(ReferencePickerPropertyFixer fixer)
    {
        _fixer = fixer;
    }

    /// <inheritdoc />
    public override string Id
    {
        get
        {
            return "SWF0044";
        }
    }

    /// <inheritdoc />
    public override Severity Severity
    {
        get
        {
            return Severity.Warning;
        }
    }

    /// <inheritdoc />
    public override string PropertyName
    {
        get
        {
            return "searchableColumns";
        }
    }

    /// <inheritdoc />
    protected override async Task<ValidationResult> EvaluateAsync(IReferencePickerSource target, EntityCache context)
    {
        // make sure we have a sync point
        await Task.Yield();

        // Only the first property with this exact name is checked.
        var obsoleteCustomProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
        if (obsoleteCustomProperty == null)
        {
            return ValidationResult.ValidResult;
        }

        if (obsoleteCustomProperty.Value is not string customPropertyValue)
        {
            return ValidationResult.ValidResult;
        }

        try
        {
            // JArray.Parse throws for anything that is not a JSON array, such as an object or
            // plain text, and the catch turns that into a valid result.
            _ = JArray.Parse(customPropertyValue);
            var obsoletePropertyNames = new List<string> { PropertyName };
            var otherObsoleteAreExisting = false;
            // "catalogColumns" is matched by name only and its value is not inspected. It is
            // reported only alongside a "searchableColumns" value that parses as an array.
            if (target.CustomProperties.Any(cp => cp.Name == "catalogColumns"))
            {
                obsoletePropertyNames.Add("catalogColumns");
                // Sorting gives the names a fixed order, so the message reads "catalogColumns,
                // searchableColumns" rather than following insertion order.
                obsoletePropertyNames.Sort();
                otherObsoleteAreExisting = true;
            }

            var propertyNames = string.Join(", ", obsoletePropertyNames);

            // When both names are present, the plural translation texts are filled with the joined
            // list; otherwise the single-property texts take PropertyName directly.
            if (otherObsoleteAreExisting)
            {
                return new ValidationResult(propertyName: "")
                {
                    Message = string.Format(Properties.Translations.CustomPropertiesCanBeRemoved, target.Name, propertyNames),
                    PropertyMessage = string.Format(Properties.Translations.CustomPropertiesAreObsolete, propertyNames)
                };
            }
            return new ValidationResult(propertyName: "")
            {
                Message = string.Format(Properties.Translations.CustomPropertyCanBeRemoved, target.Name, PropertyName),
                PropertyMessage = string.Format(Properties.Translations.CustomPropertyIsObsolete, PropertyName)
            };
        }
        catch (Exception)
        {
            return ValidationResult.ValidResult;
        }
    }

    public override Action<IReferencePickerSource>? Fix
    { 
        get
        {
            return target =>
            {
                // Fix is a synchronous Action, so the task from FixAsync is handed to
                // FireAndForget instead of being awaited.
                _fixer.FixAsync(target).FireAndForget();
            };
        }
    }
}
