/*
 * Reports a reference picker source whose "filter" custom property holds a string that parses as a
 * JSON object, and hands the conversion to ReferencePickerFilterPropertyFixer. Evaluation parses
 * the value only to test its shape and then discards the parsed object. Fix starts the fixer's
 * asynchronous work and does not await it.
 */
#nullable enable
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities.Interfaces;
using System;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace solroFen.Studio.Web.Validation.Workflow;

/// <summary>
///     Analyzer to find obsolete "filter" custom properties that are equivalent to existing ones.
/// </summary>
internal class CustomPropertyFilterObsoleteAnalyzer : Analyzer<IReferencePickerSource>
{
    private readonly ReferencePickerFilterPropertyFixer _fixer;

    public CustomPropertyFilterObsoleteAnalyzer(ReferencePickerFilterPropertyFixer fixer)
    {
        _fixer = fixer;
    }

    /// <inheritdoc />
    public override string Id
    {
        get
        {
            return "SWF0053";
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
            return "filter";
        }
    }

    /// <inheritdoc />
    protected override async Task<ValidationResult> EvaluateAsync(IReferencePickerSource target, EntityCache context)
    {
        // make sure we have a sync point
        await Task.Yield();

        // Only the first property with this exact, case-sensitive name is checked.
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
            // JObject.Parse throws for text that is not a JSON object, such as "[1]" or plain
            // words, and the catch turns any such exception into a valid result, so only
            // object-shaped filters are flagged.
            _ = JObject.Parse(customPropertyValue);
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
                // Fix is a synchronous Action, so the task from FixAsync is passed to
                // FireAndForget instead of being awaited.
                _fixer.FixAsync(target).FireAndForget();
            };
        }
    }
}
