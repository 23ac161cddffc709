/*
 * Checks that every default value a tile's action sets names an attribute found in the binding of
 * the databound view its endpoint leads to. The endpoint is resolved through the injected view
 * locator. The first default value whose attribute is missing from that binding yields an error.
 * Tiles pass if they have no default values, no endpoint, an unresolved endpoint or an endpoint
 * whose root is not a databound view.
 */
using System.Linq;
using System.Threading.Tasks;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Cockpit;

internal class TileActionDefaultValueAttributeShouldMatchEndpointBindingRule : ValidationRule<Tile>
{
    private readonly IValidationContextViewLocator _locator;

    public TileActionDefaultValueAttributeShouldMatchEndpointBindingRule(IValidationContextViewLocator locator)
    {
        _locator = locator;
    }

    public override string Id => "SCP0025";
    public override Severity Severity => Severity.Error;

    public override string PropertyName => "DefaultValues";

    protected override async Task<ValidationResult> EvaluateAsync(Tile target, ValidationContext context)
    {
        if (!target.Action.DefaultValues.Any())
        {
            return ValidationResult.ValidResult;
        }

        if (target.Action.Endpoint == null)
        {
            return ValidationResult.ValidResult;
        }

        // A fresh entity cache over the context's entities is built on each call and passed to the
        // locator together with the tile's project.
        var endpoint = await _locator.LocateItemAsync(target.Action.Endpoint, new EntityCache(context.Entities), target.Project);
        if (endpoint?.Root is DataboundView databoundView)
        {
            foreach (var defaultValue in target.Action.DefaultValues)
            {
                if (defaultValue.Attribute == null)
                {
                    continue;
                }

                // A view without a binding cannot be compared, so its default values are skipped
                // rather than reported.
                if (databoundView.Binding == null)
                {
                    continue;
                }

                // Only the first mismatch is reported; e.g. with two default values whose
                // attributes are both absent from the binding, the message names just the first.
                if (!databoundView.Binding.Attributes.Contains(defaultValue.Attribute))
                {
                    return new ValidationResult()
                    {
                        Message = string.Format(Translations.DefaultValueOfTileAttributeDoesNotMatchMessage,
                            defaultValue.Attribute, target, databoundView.Binding, target.Action.Endpoint,
                            defaultValue.Attribute.OwningClass),
                        PropertyMessage = string.Format(Translations.DefaultValueAttributeDoesNotMatchPropertyMessage,
                            defaultValue.Attribute, databoundView.Binding, target.Action.Endpoint,
                            defaultValue.Attribute.OwningClass),
                    };
                }
            }
        }

        return ValidationResult.ValidResult;
    }
}
