/*
 * Checks a chart button's default values against the view its action endpoint leads to. The
 * locator resolves the endpoint within the entity cache and the button's project, and only a root
 * that is a DataboundView with a binding is compared. The first default value whose attribute that
 * binding lacks produces the error, and every other path passes.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Validation.Cockpit;

/// <summary>
/// Validates that if a chart button has a default value that the attribute refers to be part of the view binding
/// of the endpoint.
/// </summary>
internal class ButtonActionDefaultValueAttributeShouldMatchEndpointBindingAnalyzer : Analyzer<ChartButton>
{
    private readonly IValidationContextViewLocator _locator;

    /// <summary>
    /// Initializes a new instance of the <see cref="ButtonActionDefaultValueAttributeShouldMatchEndpointBindingAnalyzer"/> class.
    /// </summary>
    public ButtonActionDefaultValueAttributeShouldMatchEndpointBindingAnalyzer(IValidationContextViewLocator locator)
    {
        _locator = locator;
    }

    /// <inheritdoc/>
    public override string Id => "SCP0014";

    /// <inheritdoc/>
    public override Severity Severity => Severity.Error;

    /// <inheritdoc/>
    public override string PropertyName => nameof(CockpitAction.DefaultValues);

    /// <inheritdoc/>
    protected override async Task<ValidationResult> EvaluateAsync(ChartButton target, EntityCache context)
    {
        // Without default values there is nothing to compare, so the locator is never called.
        if (!target.Action.DefaultValues.Any())
        {
            return ValidationResult.ValidResult;
        }

        if (target.Action.Endpoint == null)
        {
            return ValidationResult.ValidResult;
        }

        // A null location or a root that is not a DataboundView both give null here, and the rule
        // then passes instead of reporting the endpoint.
        var view = (await _locator.LocateItemAsync(target.Action.Endpoint, context, target.Project))?.Root as DataboundView;
        if (view != null)
        {
            foreach (var dv in target.Action.DefaultValues)
            {
                // A default value without an attribute cannot mismatch, so it is skipped.
                if (dv.Attribute == null)
                {
                    continue;
                }

                // Evaluation stops at the first mismatch and later default values go unchecked.
                // For example, with default values for A and B and a binding holding only A, B is
                // reported together with its owning class.
                if (view.Binding != null && !view.Binding.Attributes.Contains(dv.Attribute))
                {
                    return new ValidationResult("")
                    {
                        Message = string.Format(Properties.Translations.DefaultValueOfButtonAttributeDoesNotMatchMessage, dv.Attribute, target, view.Binding, target.Action.Endpoint, dv.Attribute.OwningClass),
                        PropertyMessage = string.Format(Properties.Translations.DefaultValueAttributeDoesNotMatchPropertyMessage, dv.Attribute, view.Binding, target.Action.Endpoint, dv.Attribute.OwningClass)
                    };
                }
            }
        }

        return ValidationResult.ValidResult;
    }
}
