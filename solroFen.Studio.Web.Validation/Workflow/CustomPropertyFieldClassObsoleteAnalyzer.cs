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
    /// Checks custom property SWF0004.
    /// </summary>
    internal class CustomPropertyFieldClassObsoleteAnalyzer : Analyzer<Field>
    {
        // Local fields ------------------------------

        private readonly IFormManager _manager;
        private readonly ICustomPropertyManager _customPropertyManager;

        // Constructors ------------------------------

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomPropertyFieldClassObsoleteAnalyzer" /> class.
        /// </summary>
        /// <param name="manager">The manager used to change form fields.</param>
        /// <param name="customPropertyManager">The manager used to remove custom properties.</param>
        public CustomPropertyFieldClassObsoleteAnalyzer(IFormManager manager, ICustomPropertyManager customPropertyManager)
        {
            _manager = manager;
            _customPropertyManager = customPropertyManager;
        }

        // Public properties ------------------------------

        public override string Id => "SWF0004";
        public override Severity Severity => Severity.Warning;
        public override string PropertyName => "class";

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
            // Yields so the check always completes asynchronously; nothing below awaits.
            await Task.Yield();

            var cp = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
            if (cp == null) return ValidationResult.ValidResult;
            var rawValue = cp.Value;
            if (rawValue is not string storedValue) return ValidationResult.ValidResult;

            // Only classes of the form "col-lg-N" are flagged; the prefix match is
            // culture-sensitive and case-sensitive.
            if (storedValue.StartsWith("col-lg-"))
            {
                return new ValidationResult(String.Empty)
                {
                    Message = String.Format(Translations.CustomPropertyCanBeRemoved, target.Name, target.Parent?.Parent?.Name, PropertyName),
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
                    var rawValue = cp.Value;
                    if (rawValue is not string value) return;

                    if (value.StartsWith("col-lg-"))
                    {
                        // Skips the 7-character "col-lg-" prefix and accepts only widths 1 to 12,
                        // e.g. "col-lg-6" gives 6, while "col-lg-13" or "col-lg-x" leave the
                        // property untouched even though they were reported.
                        if (Int32.TryParse(value.Substring(7, value.Length - 7), out int width) && width >= 1 && width <= 12)
                        {
                            // Groups the width change and the property removal so one undo reverts
                            // both together.
                            target.Workflow.UndoManager.StartGroup();
                            _manager.SetWidth(target, width);
                            _customPropertyManager.RemoveCustomProperty(target, cp);
                            target.Workflow.UndoManager.FinishGroup(String.Format(Translations.ConvertProperty, PropertyName));
                        }
                    }
                };
            }
        }
    }
}
