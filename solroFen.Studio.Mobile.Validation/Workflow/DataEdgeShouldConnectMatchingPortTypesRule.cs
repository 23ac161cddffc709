/*
 * Flags a data edge whose start and end ports have different port types, and reports both types in
 * the warning. Edges with a missing port, or with either port typed None, pass without a
 * comparison.
 */
using System.Threading.Tasks;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
    internal class DataEdgeShouldConnectMatchingPortTypesRule : ValidationRule<DataEdge>
    {
        public override string Id => "MWF0020";
        public override Severity Severity => Severity.Warning;
        public override string PropertyName => string.Empty;

        protected override async Task<ValidationResult> EvaluateAsync(DataEdge target, ValidationContext context)
        {
            // Yields once so that the rest of the method runs asynchronously, even though nothing
            // else here is awaited.
            await Task.Yield();
            if (target.StartPort == null || target.EndPort == null)
            {
                return ValidationResult.ValidResult;
            }
            // PortType.None on either end acts as a wildcard. For example, a None start port
            // joined to a typed end port is not reported.
            if (target.StartPort.Type == PortType.None || target.EndPort.Type == PortType.None)
            {
                return ValidationResult.ValidResult;
            }
            if (target.StartPort.Type != target.EndPort.Type)
            {
                return new ValidationResult(Id)
                {
                    Message = string.Format(Translations.DataEdgeShouldConnectMatchingPortTypesMessage, target, target.StartPort.Type, target.EndPort.Type),
                    PropertyMessage = string.Format(Translations.DataEdgeShouldConnectMatchingPortTypesPropertyMessage, target.StartPort.Type, target.EndPort.Type)
                };
            }
            return ValidationResult.ValidResult;
        }
    }
}
