/*
 * Warns when a menu item's action sets a default value for an attribute that the bound class of
 * its target view does not contain. The endpoint is resolved to a view through the injected
 * locator, and only views whose root is a DataboundView with a binding take part in the check.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using Translations = global::solroFen.Studio.Web.Validation.Properties.Translations;

namespace solroFen.Studio.Web.Validation.Menu
{
    internal class MenuItemActionDefaultValueAttributeShouldMatchEndpointBindingRule : ValidationRule<MenuItem>
    {
        /// <summary>
        /// Resolves an action endpoint to the view it opens, as used in EvaluateAsync.
        /// </summary>
        private readonly IValidationContextViewLocator _locator;

        public MenuItemActionDefaultValueAttributeShouldMatchEndpointBindingRule(IValidationContextViewLocator locator)
        {
            _locator = locator;
        }

        public override string Id => "SMN0015";

        public override string PropertyName => nameof(MenuItem.DefaultValues);

        public override Severity Severity => Severity.Warning;

        protected override async Task<ValidationResult> EvaluateAsync(MenuItem target, ValidationContext context)
        {
            // With no default values there is nothing to compare, so the view lookup is skipped.
            if (!target.Action.DefaultValues.Any())
            {
                return ValidationResult.ValidResult;
            }

            if (target.Action.Endpoint is null)
            {
                return ValidationResult.ValidResult;
            }

            // The EntityCache is built from the entities of the current validation context, so the
            // lookup sees the same entity set as the rest of the run.
            var view = await _locator.LocateItemAsync(target.Action.Endpoint, new EntityCache(context.Entities), target.Project);

            // A missing view, a view without a root, or a non-databound root all fall through to a
            // valid result.
            if (view?.Root is DataboundView databoundView)
            {
                foreach (var defaultValue in target.Action.DefaultValues)
                {
                    // Default values without an attribute, and views without a binding, are not
                    // checked.
                    if (defaultValue.Attribute is not null && databoundView.Binding is not null)
                    {
                        // The first default value whose attribute is not among the binding's
                        // attributes ends the loop, so one result names one mismatch even when
                        // several exist.
                        if (!databoundView.Binding.Attributes.Contains(defaultValue.Attribute))
                        {
                            return new ValidationResult
                            {
                                Message = string.Format(Translations.DefaultValueOfMenuItemAttributeDoesNotMatchMessage, defaultValue.Attribute, target, databoundView.Binding, target.Action.Endpoint, defaultValue.Attribute.OwningClass),
                                PropertyMessage = string.Format(Translations.DefaultValueAttributeDoesNotMatchPropertyMessage, defaultValue.Attribute, databoundView.Binding, target.Action.Endpoint, defaultValue.Attribute.OwningClass)
                            };
                        }
                    }
                }
            }

            return ValidationResult.ValidResult;
        }
    }
}
