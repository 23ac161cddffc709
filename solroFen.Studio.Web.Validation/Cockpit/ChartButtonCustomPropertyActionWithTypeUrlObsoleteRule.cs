/*
 * Flags a chart button whose "action" custom property is JSON with type "url", and its Fix turns
 * it into a system-function action whose address comes from the JSON's endpoint. EvaluateAsync and
 * Fix repeat the lookup by name and handle only string values. Unparseable JSON counts as valid
 * and makes Fix do nothing.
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

internal class ChartButtonCustomPropertyActionWithTypeUrlObsoleteRule : ValidationRule<ChartButton>
{
    public override string Id => "SCP0022";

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
            var jObject = JObject.Parse(jsonString);

            var type = jObject.Value<string>("type");
            // Only the type field is checked: {"type":"url","endpoint":"/a"} is reported, and any
            // other or missing type is valid.
            if (type == "url")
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

    public override Action<ChartButton> Fix => (target) =>
    {
        var property = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
        if (property is null)
            return;
        if (property.Value is not string jsonString)
            return;
        try
        {
            // Parsing happens before any assignment, so if it throws, the catch leaves the button
            // unchanged; Fix does not check the type again.
            var jObject = JObject.Parse(jsonString);

            target.Action.Type = Web.Entities.ActionType.InternalFunction;
            target.Action.ActionMode = ActionMode.SystemFunction;
            // A missing endpoint gives an empty Address rather than null.
            target.Action.Address = jObject.Value<string>("endpoint") ?? string.Empty;

            // The property is removed last, once the Action already carries its data.
            target.CustomProperties.Remove(property);
        }
        catch (Exception)
        {
        }
        return;
    };
}
