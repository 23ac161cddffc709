/*
 * Flags a chart button whose "action" custom property holds JSON describing an internal function
 * call, and its Fix moves that call into the button's typed Action settings. EvaluateAsync and Fix
 * each repeat the same lookup by name and accept only string values, so Fix works without an
 * earlier evaluation. Both treat a missing, non-string or unparseable value as nothing to do.
 */
using Newtonsoft.Json.Linq;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using System.Linq;
using System;
using System.Threading.Tasks;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Cockpit;

internal class ChartButtonCustomPropertyActionWithFunctionObsoleteRule : ValidationRule<ChartButton>
{
    public override string Id => "SCP0024";

    public override string PropertyName { get; } = "action";

    public override Severity Severity => Severity.Error;

    protected override async Task<ValidationResult> EvaluateAsync(ChartButton target, ValidationContext context)
    {
        // Simulate some asynchronous work to ensure the method is truly awaited
        await Task.Yield();
        var property = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
        if (property is null)
            return ValidationResult.ValidResult;
        if (property.Value is not string jsonString)
            return ValidationResult.ValidResult;
        try
        {
            // JObject.Parse throws on malformed text or on JSON that is not an object, and the
            // catch below turns that into a valid result.
            var jObject = JObject.Parse(jsonString);

            var type = jObject.Value<string>("type");
            var mode = jObject.Value<string>("mode");
            var function = jObject.Value<string>("function");
            // All three conditions must hold:
            // {"type":"internal","mode":"callfunction","function":"f"} is reported, while the same
            // object without "function" is not.
            if (type == "internal" && (mode == "callfunction" || mode == "callfunctionwithhandler") && function != null)
            {
                return new(Id)
                {
                    Message = string.Format(Translations.ChartButtonCustomPropertyCanBeRemoved, target.Name, target.Parent?.Name, PropertyName),
                    PropertyMessage = string.Format(Translations.CustomPropertyIsObsolete, PropertyName)
                };
            }
            else
            {
                return ValidationResult.ValidResult;
            }
        }
        catch (Exception)
        {
            return ValidationResult.ValidResult;
        }
    }

    /// <summary>
    /// Fix does not check type or mode again, so any action JSON that parses is converted; a parse
    /// failure leaves the button unchanged because the throw comes before every assignment.
    /// </summary>
    public override Action<ChartButton> Fix => (target) =>
    {
        var property = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
        if (property is null)
            return;
        if (property.Value is not string jsonString)
            return;
        try
        {
            var jObject = JObject.Parse(jsonString);

            var type = jObject.Value<string>("type");
            var mode = jObject.Value<string>("mode");
            var function = jObject.Value<string>("function");

            target.Action.Type = Web.Entities.ActionType.InternalFunction;
            // Only callfunctionwithhandler selects the result-handler mode; callfunction and any
            // other or missing mode give NativeFunctionFromFormula.
            if (mode == "callfunctionwithhandler")
                target.Action.ActionMode = ActionMode.NativeFunctionFromFormulaWithResultHandler;
            else
                target.Action.ActionMode = ActionMode.NativeFunctionFromFormula;

            target.Action.ClassFormula = function ?? string.Empty;
            // The property is removed only after the Action fields are set, so a later evaluation
            // finds no property and returns valid.
            target.CustomProperties.Remove(property);
        }
        catch (Exception)
        {
        }
        return;
    };
}
