/*
 * Flags a route whose "handleAttribute" custom property names an attribute already bound by the
 * list feeding the route, and offers a fix that turns it into the route's native handle attribute.
 * Evaluation and fix run the same lookup. The property's string value is matched by name against
 * the binding attributes of the first List that starts an edge ending at the route. The fix
 * applies the setter and the property removal inside one undo group.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow
{
	internal class CustomPropertyRouteHandleAttributeObsoleteAnalyzer : Analyzer<Route>
	{
		#region Ctor
		public CustomPropertyRouteHandleAttributeObsoleteAnalyzer(IRouteManager manager, ICustomPropertyManager customPropertyManager)
		{
			_manager = manager;
			_customPropertyManager = customPropertyManager;
		}
		#endregion

		public override string Id => "SWF0030";

		public override Severity Severity => Severity.Warning;

		public override string PropertyName => "handleAttribute";

		protected override async Task<ValidationResult> EvaluateAsync(Route target, EntityCache context)
		{
			// Task.Yield makes the rest of this method complete asynchronously, since nothing else
			// in it is awaited.
			await Task.Yield();

			var property = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
			if (property == null)
			{
				return ValidationResult.ValidResult;
			}

			if (!(property.Value is string attributeString))
			{
				return ValidationResult.ValidResult;
			}

			// Only incoming edges count, and the first start item that is a List wins, so a route
			// reached from several lists is checked against just one of them.
			var list = target.Workflow.AllItems.OfType<WebEdge>()
				.Where(t => t.EndItem == target).Select(tr => tr.StartItem).OfType<List>().FirstOrDefault();
			// A null Binding makes the whole lookup null, so the property is treated as valid and
			// left alone.
			if (list == null || list.Binding?.Attributes.FirstOrDefault(a => a.Name == attributeString) == null)
			{
				return ValidationResult.ValidResult;
			}

			return new ValidationResult
			{
				Message = string.Format(Translations.RouteCustomPropertyCanBeRemoved, target.Name, PropertyName),
				PropertyMessage = string.Format(Translations.CustomPropertyIsObsolete, PropertyName)
			};
		}

		public override Action<Route> Fix => target =>
			{
				var property = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
				if (property == null)
				{
					return;
				}

				if (!(property.Value is string attributeString))
				{
					return;
				}

				var list = target.Workflow.AllItems.OfType<WebEdge>()
					.Where(t => t.EndItem == target).Select(tr => tr.StartItem).OfType<List>().FirstOrDefault();
				if (list == null)
				{
					return;
				}

				var attributes = list.Binding?.Attributes;
				if (attributes == null)
				{
					return;
				}

				var attribute = attributes.FirstOrDefault(a => a.Name == attributeString);
				if (attribute == null)
				{
					return;
				}

				// The grouping turns setting the handle attribute and removing the custom property
				// into a single undo step, labelled with the converted property name.
				target.Workflow.UndoManager.StartGroup();
				_manager.SetHandleAttribute(target, attribute);
				_customPropertyManager.RemoveCustomProperty(target, property);
				target.Workflow.UndoManager.FinishGroup(string.Format(Translations.ConvertProperty, PropertyName));
			};

		#region private Fields

		private readonly IRouteManager _manager;
		private readonly ICustomPropertyManager _customPropertyManager;

		#endregion
	}
}
