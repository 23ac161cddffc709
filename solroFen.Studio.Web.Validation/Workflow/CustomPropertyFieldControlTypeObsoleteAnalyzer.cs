using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow
{
    /// <summary>
    /// Represents an analyzer that checks whether a custom property is not only obsolete but unnecessary as well since the product contains support for the corresponding feature as well.
    /// Fires SWF0005.
    /// </summary>
    internal class CustomPropertyFieldControlTypeObsoleteAnalyzer : Analyzer<Field>
    {
        // Local fields ------------------------------

        private static readonly string[] _fieldControlTypes = new String[] { "text", "textarea" };

        private readonly IFormManager _manager;
        private readonly ICustomPropertyManager _customPropertyManager;

        // Constructors ------------------------------

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomPropertyFieldControlTypeObsoleteAnalyzer" /> class.
        /// </summary>
        /// <param name="manager">The manager used to change form fields.</param>
        /// <param name="customPropertyManager">The manager used to remove custom properties.</param>
        public CustomPropertyFieldControlTypeObsoleteAnalyzer(IFormManager manager, ICustomPropertyManager customPropertyManager)
        {
            _manager = manager;
            _customPropertyManager = customPropertyManager;
        }

        // Public properties ------------------------------

        public override string Id => "SWF0005";
        public override Severity Severity => Severity.Warning;
        public override string PropertyName => "controlType";

        /// <summary>
        /// Creates a <see cref="ValidationResult" /> from the specified target entity, based on the analyzer's internal evaluation logic.
        /// </summary>
        /// <param name="target">The target entity to analyze.</param>
        /// <param name="context">The cache for already analyzed entities.</param>
        /// <returns>
        /// The validation result.
        /// </returns>
        protected override async Task<ValidationResult> EvaluateAsync(Field target, EntityCache context)
        {
            await Task.Yield();

            var cp = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
            if (cp == null) return ValidationResult.ValidResult;

            // The comparison is exact and case-sensitive, so "Text" or a non-string value is not
            // reported.
            if (_fieldControlTypes.Contains(cp.Value))
            {
                return new ValidationResult(String.Empty)
                {
                    Message = String.Format(Translations.FieldCustomPropertyCanBeRemoved, target.Name, target.Parent?.Parent?.Name, PropertyName),
                    PropertyMessage = String.Format(Translations.CustomPropertyIsObsolete, PropertyName)
                };
            }
            else return ValidationResult.ValidResult;
        }

        /// <summary>
        /// Gets a value that defines the default fix for the validation issue, and null if there is no available fix.
        /// </summary>
        /// <value>The default fix for the validation issue.</value>
        public override Action<Field> Fix
        {
            get
            {
                return target =>
                {
                    var cp = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
                    if (cp == null) return;

                    // A null value resets the control type and removes the property directly,
                    // outside any undo group, unlike the string path below.
                    if (cp.Value == null)
                    {
                        target.ControlType = ControlType.Default;
                        target.CustomProperties.Remove(cp);
                        return;
                    }

                    var value = cp.Value as string;
                    if (value != null && _fieldControlTypes.Contains(value))
                    {
                        // The value is already limited to the listed types here, so the Default
                        // branch in GetControlType is not reached from this call.
                        var controlType = GetControlType(value);
                        // Groups the control type change and the property removal into a single
                        // undo step.
                        target.Workflow.UndoManager.StartGroup();
                        _manager.SetControlType(target, controlType);
                        _customPropertyManager.RemoveCustomProperty(target, cp);
                        target.Workflow.UndoManager.FinishGroup(String.Format(Translations.ConvertProperty, PropertyName));
                    }
                };
            }
        }

        // Private methods ------------------------------

        /// <summary>
        /// Gets the <see cref="ControlType" /> for the specified raw string value.
        /// </summary>
        /// <param name="rawValue">The raw value to parse.</param>
        /// <returns>The parsed <see cref="ControlType" />.</returns>
        private ControlType GetControlType(string rawValue)
        {
            // Maps the obsolete raw names to the built-in types; any unlisted value falls back to
            // Default.
            switch (rawValue)
            {
                case "text":
                    return ControlType.TextBox;
                case "textarea":
                    return ControlType.TextArea;
                default:
                    return ControlType.Default;
            }
        }
    }
}
