/*
 * Finds the tile's custom property named by PropertyName ("action") when its JSON value has type
 * "url". It reports that property at Info level as removable and offers a Fix that turns the
 * tile's action into a CallUrl action, using the JSON endpoint as the address. Both paths look up
 * and parse the property on their own. A missing property, a non-string value or JSON that fails
 * to parse is left alone.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Cockpit;

/// <summary>
/// Custom property "action" with type=url is obsolete and should be converted to ActionMode.CallUrl.
/// </summary>
internal class TileCustomPropertyActionWithTypeUrlObsoleteRule : ValidationRule<Tile>
{
    public override string Id => "SCP0021";

    public override string PropertyName => "action";

    public override Severity Severity => Severity.Info;

    protected override async Task<ValidationResult> EvaluateAsync(Tile target, ValidationContext context)
    {
        await Task.Yield();

        var customProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);

        if (customProperty == null)
        {
            return ValidationResult.ValidResult;
        }

        if (customProperty.Value is not string jsonString)
        {
            return ValidationResult.ValidResult;
        }

        try
        {
            var jsonData = JObject.Parse(jsonString);
            string? type = jsonData.Value<string>("type");

            // Only the type key is checked, and the comparison is exact and case-sensitive; other
            // keys such as endpoint play no part in flagging.
            if (type == "url")
            {
                return new ValidationResult()
                {
                    Message = string.Format(Translations.TileCustomPropertyCanBeRemoved, target.Name, target.Parent?.Name, PropertyName),
                    PropertyMessage = string.Format(Translations.CustomPropertyIsObsolete, PropertyName),
                };
            }

            return ValidationResult.ValidResult;
        }
        catch (Exception)
        {
            return ValidationResult.ValidResult;
        }
    }

    public override Action<Tile>? Fix => target =>
    {
        var customProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
        if (customProperty == null)
        {
            return;
        }

        if (customProperty.Value is not string jsonString)
        {
            return;
        }

        try
        {
            var jsonData = JObject.Parse(jsonString);
            string? endpoint = jsonData.Value<string>("endpoint");

            target.Action.Type = ActionType.Action;
            target.Action.ActionMode = ActionMode.CallUrl;
            // A missing endpoint key gives an empty address rather than null; e.g.
            // {"type":"url","endpoint":"x"} yields Address "x".
            target.Action.Address = endpoint ?? string.Empty;

            target.CustomProperties.Remove(customProperty);
        }
        catch (Exception)
        {
            // A parse failure returns before any assignment, so the tile is left unchanged and the
            // custom property stays in place.
            return;
        }

    };
}
