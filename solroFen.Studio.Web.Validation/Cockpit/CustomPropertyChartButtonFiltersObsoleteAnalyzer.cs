/*
 * Flags chart buttons that still carry a "filters" custom property holding a JSON array and
 * converts it into filters on the button's action. Evaluation and fix look up the property the
 * same way, and both act only when its value is a string that parses as an array.
 */
using Newtonsoft.Json.Linq;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Cockpit;

internal class CustomPropertyChartButtonFiltersObsoleteAnalyzer : Analyzer<ChartButton>
{
    public override string Id => "SCP0019";

    public override Severity Severity => Severity.Information;

    public override string PropertyName => "filters";

    protected override async Task<ValidationResult> EvaluateAsync(ChartButton target, EntityCache context)
    {
        await Task.Yield();

        var customProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);

        if (customProperty == null)
        {
            return ValidationResult.ValidResult;
        }

        // Non-string values are neither reported nor touched by the fix.
        if (customProperty.Value is not string json)
        {
            return ValidationResult.ValidResult;
        }

        //check if it is a valid json
        try
        {
            // JArray.Parse throws for malformed text and also for valid JSON whose root is not an
            // array, so both cases count as valid here.
            JArray.Parse(json);
        }
        catch (Exception)
        {
            return ValidationResult.ValidResult;
        }


        return new ValidationResult(Id)
        {
            Message = string.Format(
                Translations.CustomPropertyCanBeRemoved,
                target.Name,
                PropertyName),
            PropertyMessage = string.Format(Translations.CustomPropertyIsObsolete, PropertyName)
        };
    }

    public override Action<ChartButton> Fix => target =>
    {
        var customProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);

        if (customProperty == null)
        {
            return;
        }

        if (customProperty.Value is not string json)
        {
            return;
        }

        try
        {
            foreach (var item in JArray.Parse(json))
            {
                // A missing "name" or "file" key becomes an empty string.
                target.Action.Filters.Add(new CockpitFilter(target)
                {
                    Name = item["name"]?.ToString() ?? string.Empty,
                    FilterFile = item["file"]?.ToString() ?? string.Empty
                });
            }
            // The property is removed only after every element was added; if anything throws, the
            // exception is swallowed and the property stays, and any filters added before the
            // failing element remain.
            target.CustomProperties.Remove(customProperty);
        }
        catch (Exception)
        {
        }
    };
}
