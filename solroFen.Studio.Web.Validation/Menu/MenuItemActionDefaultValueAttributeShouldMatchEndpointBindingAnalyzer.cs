/*
 * Warns when a menu item's action sets default values for attributes that the view behind its
 * endpoint is not bound to. The injected locator resolves the endpoint to an item. If that item's
 * root is a databound view, its binding is checked against each default value.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Menu
{
	internal class MenuItemActionDefaultValueAttributeShouldMatchEndpointBindingAnalyzer : Analyzer<MenuItem>
	{
		private readonly IValidationContextViewLocator _locator;

		public MenuItemActionDefaultValueAttributeShouldMatchEndpointBindingAnalyzer(IValidationContextViewLocator locator)
		{
			_locator = locator;
		}

		public override string Id => "SMN0011";

		public override string PropertyName => nameof(MenuAction.DefaultValues);

		public override Severity Severity => Severity.Warning;

		protected override async Task<ValidationResult> EvaluateAsync(MenuItem target, EntityCache context)
		{
			// With no default values or no endpoint there is nothing to compare, and these checks
			// run before any await.
			if (!target.Action.DefaultValues.Any())
			{
				return ValidationResult.ValidResult;
			}
			if (target.Action.Endpoint == null)
			{
				return ValidationResult.ValidResult;
			}
			// A null locator result, or a root that is not a DataboundView, ends the check as
			// valid.
			DataboundView view = (await _locator.LocateItemAsync(target.Action.Endpoint, context, target.Project))?.Root as DataboundView;
			if (view != null)
			{
				foreach (DefaultValue item in target.Action.DefaultValues)
				{
					// Default values without an attribute, and views without a binding, are
					// skipped. Only the first attribute missing from the binding's attributes is
					// reported, and the rest are not checked.
					if (!(item.Attribute == null) && view.Binding != null && !view.Binding.Attributes.Contains(item.Attribute))
					{
						return new ValidationResult
						{
							Message = string.Format(Translations.DefaultValueOfMenuItemAttributeDoesNotMatchMessage, item.Attribute, target, view.Binding, target.Action.Endpoint, item.Attribute.OwningClass),
							PropertyMessage = string.Format(Translations.DefaultValueAttributeDoesNotMatchPropertyMessage, item.Attribute, view.Binding, target.Action.Endpoint, item.Attribute.OwningClass)
						};
					}
				}
			}
			return ValidationResult.ValidResult;
		}
	}
}
