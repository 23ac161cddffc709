/*
 * Raises error MWF0020 on a data edge whose start and end ports do not form an allowed pair. The
 * switch tests its patterns in order, so the first match decides.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
    internal class DataEdgeShouldConnectMatchingPortTypesAnalyzer : Analyzer<DataEdge>
    {
        public override string Id => "MWF0020";
        public override Severity Severity => Severity.Error;

        protected override async Task<ValidationResult> EvaluateAsync(DataEdge target, EntityCache context)
        {
            await Task.Yield();
            switch (target)
            {
                // Tested before the broader binding case, so a binding output into a binding input
                // with a different BindingPortType fails with the strict message.
                case {StartPort: BindingOutput output, EndPort: BindingInput input} when output.BindingPortType != input.BindingPortType:
                    return new ValidationResult(Id)
                    {
                        Message = string.Format(Translations.DataEdgesShouldConnectMatchingPortTypesStrictMessage, target, target.StartPort, target.EndPort),
                        PropertyMessage = Translations.DataEdgesShouldConnectMatchingPortTypesStrictPropertyMessage
                    };
                // Any mix of binding or text output into binding or text input passes, such as a
                // binding output into a text input; matching binding pairs get here because the
                // case above did not match.
                case {StartPort: BindingOutput or TextOutput, EndPort: BindingInput or TextInput}:
                    return ValidationResult.ValidResult;

                // A GPS output may feed a double input or, in the next case, a text input.
                case {StartPort: GPSOutput,EndPort: DoubleInput}:
                    return ValidationResult.ValidResult;
                case {StartPort: GPSOutput,EndPort: TextInput}:
                    return ValidationResult.ValidResult;
                
                // Every other pairing, including ports of any other type, fails.
                default:
                    return new ValidationResult(Id)
                    {
                        Message = string.Format(Translations.DataEdgesShouldConnectMatchingPortTypesMessage, target, target.StartPort, target.EndPort),
                        PropertyMessage = Translations.DataEdgesShouldConnectMatchingPortTypesPropertyMessage
                    };
            }
        }
    }
}
