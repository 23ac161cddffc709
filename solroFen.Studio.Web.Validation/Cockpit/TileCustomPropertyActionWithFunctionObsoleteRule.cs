/*
 * Finds the tile's custom property named by PropertyName ("action") when its JSON value describes
 * an internal function call. It reports that property at Info level as removable and offers a Fix
 * that moves the call into the tile's own action settings. Evaluation and Fix each repeat the same
 * lookup and parse, so the Fix can run on its own. Both treat a missing property, a non-string
 * value or unparsable JSON as nothing to do.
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
/// Custom property "action" with type=internal and mode=callfunction is obsolete and should be converted to ActionMode.CallFunction.
/// </summary>
internal class TileCustomPropertyActionWithFunctionObsoleteRule : ValidationRule<Tile>
{
    public override string Id => "SCP0023";

    public override string PropertyName => "action";

    public override Severity Severity => Severity.Info;

    protected override async Task<ValidationResult> EvaluateAsync(Tile target, ValidationContext context)
    {
        await Task.Yield();

        // PropertyName doubles as the lookup key, so changing it changes which custom property is
        // read; only the first match is used.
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
            string? mode = jsonData.Value<string>("mode");
            string? function = jsonData.Value<string>("function");

            // These string comparisons are exact and case-sensitive, so a mode written
            // "CallFunction" is not flagged; the function key must also be present.
            if (type == "internal" && (mode == "callfunction" || mode == "callfunctionwithhandler") && function != null)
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
            jsonData.Value<string>("type");
            string? mode = jsonData.Value<string>("mode");
            string? function = jsonData.Value<string>("function");

            // Any mode other than callfunctionwithhandler maps to CallFunction; e.g.
            // {"type":"internal","mode":"callfunctionwithhandler","function":"f"} gives
            // ActionMode.CallFunctionWithHandler and ClassFormula "f", and the property is then
            // removed.
            target.Action.Type = ActionType.Action;
            if (mode == "callfunctionwithhandler")
            {
                target.Action.ActionMode = ActionMode.CallFunctionWithHandler;
            }
            else
            {
                target.Action.ActionMode = ActionMode.CallFunction;
            }

            target.Action.ClassFormula = function ?? string.Empty;
            
            target.CustomProperties.Remove(customProperty);
        }
        catch (Exception)
        {
            return;
        }

    };
}
