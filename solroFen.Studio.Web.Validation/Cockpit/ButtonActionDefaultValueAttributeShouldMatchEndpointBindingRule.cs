/*
 * Checks that each default value on a chart button's action targets an attribute of the class
 * bound to the view the action points at, and reports error SCP0026 otherwise. The endpoint is
 * resolved through the injected locator. Only a resolved item whose root is a DataboundView is
 * checked further.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Cockpit;

internal class ButtonActionDefaultValueAttributeShouldMatchEndpointBindingRule(IValidationContextViewLocator locator) : ValidationRule<ChartButton>
{
    private readonly IValidationContextViewLocator _locator = locator;

    public override string Id => "SCP0026";

    public override Severity Severity => Severity.Error;

    public override string PropertyName => "DefaultValues";

    protected override async Task<ValidationResult> EvaluateAsync(ChartButton target, ValidationContext context)
    {
        if (!target.Action.DefaultValues.Any())
        {
            return ValidationResult.ValidResult;
        }
        if (target.Action.Endpoint == null)
        {
            return ValidationResult.ValidResult;
        }
        // The locator receives the endpoint, a cache built from the context's entities, and the
        // button's project. A null item, or a root that is not a DataboundView, falls through to a
        // valid result.
        var item = await _locator.LocateItemAsync(target.Action.Endpoint, new EntityCache(context.Entities), target.Project);
        if (item?.Root is DataboundView buttonView)
        {
            foreach (DefaultValue dV in target.Action.DefaultValues)
            {
                // Default values without an attribute, and views without a binding, are skipped.
                // The first attribute missing from the binding's Attributes ends the loop, so only
                // one mismatch is reported even if several exist.
                if (dV.Attribute != null && buttonView.Binding != null && !buttonView.Binding.Attributes.Contains(dV.Attribute))
                {
                    //error: The default attribute value of the button attribute {dV.Attribute} does not match the binding class of the referenced view.
                    return new ValidationResult(Id)
                    {
                        Message = string.Format(Translations.DefaultValueOfButtonAttributeDoesNotMatchMessage, dV.Attribute, target, buttonView.Binding, target.Action.Endpoint, dV.Attribute.OwningClass),
                        PropertyMessage = string.Format(Translations.DefaultValueAttributeDoesNotMatchPropertyMessage, dV.Attribute, buttonView.Binding, target.Action.Endpoint, dV.Attribute.OwningClass)
                    };
                }
            }
        }
        return ValidationResult.ValidResult;
    }
}
