/*
 * Reports custom properties of an extensible entity whose declared type is object or object[] and
 * whose value text does not parse as JSON. Each failing property gets its own result, and the
 * results are bundled into one composite result, so one evaluation can flag several properties at
 * once.
 */
using Newtonsoft.Json.Linq;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Validation.Properties;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace solroFen.Studio.Core.Validation;

internal class ExtensibleEntityMustHaveValidCustomPropertyValuesRule : ValidationRule<ExtensibleEntity>
{
    public override string Id => "STD0003";
    public override Severity Severity => Severity.Common;
    // Checks all properties, since change property is a multi construct
    public override string PropertyName => string.Empty;

    protected override async Task<ValidationResult> EvaluateAsync(ExtensibleEntity target, ValidationContext context)
    {
        await Task.Yield();
        var results = new List<ValidationResult>();
        foreach (var property in target.CustomProperties)
        {
            // Properties of any other type are never checked, so only these two types can produce
            // a finding.
            if (property.Type == typeof(object) || property.Type == typeof(object[]))
            {
                try
                {
                    // A null value is parsed as the empty string, and the parsed token is
                    // discarded because only whether parsing throws matters.
                    JToken.Parse(property.Value?.ToString() ?? string.Empty);
                }
                catch (Exception ex)
                {
                    // The parser's own error text is used twice: inside the full message and alone
                    // as the property message.
                    var message = string.Format(Translations.ExtensibleEntityMustHaveValidCustomPropertyValuesMessage, property.Name, target, ex.Message);
                    results.Add(
                        new ValidationResult(property.Name)
                        {
                            Message = message,
                            PropertyMessage = ex.Message
                        });
                }
            }
        }

        return results.Count > 0 ? new CompositeValidationResult(results) : ValidationResult.ValidResult;
    }
}
