/*
 * Flags tiles whose "filters" custom property holds a JSON array string. The fix converts each
 * array element into a filter on the tile's action and then removes the property. Evaluation and
 * fix share the same lookup and type test, and text that is not an array fails to parse in both.
 */
using Newtonsoft.Json.Linq;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Cockpit;

internal class CustomPropertyTileFiltersObsoleteAnalyzer : Analyzer<Tile>
{
    public override string Id => "SCP0035";

    public override Severity Severity => Severity.Information;

    public override string PropertyName => "filters";

    protected override async Task<ValidationResult> EvaluateAsync(Tile target, EntityCache context)
    {
        await Task.Yield();

        var customProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);

        if (customProperty == null)
        {
            return ValidationResult.ValidResult;
        }

        if (customProperty.Value is not string json)
        {
            return ValidationResult.ValidResult;
        }

        //check if it is a valid json
        try
        {
            // Parse failures and JSON whose root is not an array leave the tile unreported.
            JArray.Parse(json);
        }
        catch (Exception)
        {
            return ValidationResult.ValidResult;
        }

        // The message names the tile, its cockpit and the property.
        return new ValidationResult(Id)
        {
            Message = string.Format(
                Translations.ChartCustomPropertyCanBeRemoved,
                target.Name,
                target.Cockpit.Name,
                PropertyName),
            PropertyMessage = string.Format(Translations.CustomPropertyIsObsolete, PropertyName)
        };
    }

    public override Action<Tile> Fix => (target) =>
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
                // Elements lacking "name" or "file" get empty strings for those fields.
                target.Action.Filters.Add(new CockpitFilter(target)
                {
                    Name = item["name"]?.ToString() ?? string.Empty,
                    FilterFile = item["file"]?.ToString() ?? string.Empty
                });
            }

            // This line is reached only when every element was added; otherwise the catch keeps
            // the property, and any filters added before the failing element remain.
            target.CustomProperties.Remove(customProperty);
        }
        catch
        {
            // ignored
        }
    };
}
