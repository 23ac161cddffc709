/*
 * Decides whether a data edge joins compatible ports. The checks run in order and the first match
 * returns valid: an edge missing either port passes, several listed port-type pairs pass, and
 * otherwise both ports must share a type. Any other pairing yields an error that names both types.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
	internal class DataEdgeShouldConnectMatchingPortTypesAnalyzer : Analyzer<DataEdge>
	{
		public override string Id => "MWF0020";
		public override Severity Severity => Severity.Error;

		public override string PropertyName => string.Empty;

		protected override async Task<ValidationResult> EvaluateAsync(DataEdge target, EntityCache context)
		{
			// Yielding first means the caller gets back an unfinished task, and the check itself
			// runs afterwards.
			await Task.Yield();
			// An edge not yet attached at both ends passes here, so the type checks below never
			// read a null port.
			if (target.StartPort == null || target.EndPort == null)
				return ValidationResult.ValidResult;
			// An ArrayParameter start is excused, but a plain Parameter start is not, so Parameter
			// to Object fails while Object to Parameter passes.
			var parameterStart = target.StartPort.Type == PortType.ArrayParameter
								 || target.EndPort.Type is PortType.Parameter or PortType.ArrayParameter;
			if (parameterStart)
				return ValidationResult.ValidResult;
			if (target.StartPort.Type == PortType.Schedule)
				return ValidationResult.ValidResult;
			// A Schedule start was already accepted above for any end, so this covers only a
			// Schedule end reached from ListPages or Menu.
			if (target.EndPort.Type == PortType.Schedule && target.StartPort.Type is PortType.ListPages or PortType.Menu)
				return ValidationResult.ValidResult;
			if (target.StartPort.Type == PortType.Menu && target.EndPort.Type == PortType.UserInterface)
				return ValidationResult.ValidResult;
			if (target.StartPort.Type == PortType.ListPages && target.EndPort.Type == PortType.Object)
				return ValidationResult.ValidResult;
			if (target.StartPort.Type == target.EndPort.Type)
				return ValidationResult.ValidResult;
			return new ValidationResult(string.Empty)
			{
				Message = string.Format(Translations.DataEdgeShouldConnectMatchingPortTypesMessage, target, target.StartPort.Type, target.EndPort.Type),
				PropertyMessage = string.Format(Translations.DataEdgeShouldConnectMatchingPortTypesPropertyMessage, target.StartPort.Type, target.EndPort.Type)
			};
		}
	}
}
