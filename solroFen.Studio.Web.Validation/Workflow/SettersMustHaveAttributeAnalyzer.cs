/*
 * Reports an error on the Attribute property of a Setter or DefaultValue that has no attribute,
 * while any other ISetter implementation passes. The result depends only on the target, so the
 * entity cache goes unused.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Entities.Interfaces;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow
{
    /// <summary>
    /// Setters and default values must name the attribute they assign.
    /// </summary>
    internal class SettersMustHaveAttributeAnalyzer : Analyzer<ISetter>
    {
        public override string Id => "SWF0018";

        public override Severity Severity => Severity.Error;

        public override string PropertyName => nameof(ISetter.Attribute);

        /// <summary>
        /// A Setter's message also names its route, while a DefaultValue's message names only the
        /// value itself. Neither property message takes any arguments.
        /// </summary>
        protected override async Task<ValidationResult> EvaluateAsync(ISetter target, EntityCache context)
        {
            // Yielding first makes even the immediate result complete asynchronously.
            await Task.Yield();

            // A non-null attribute goes straight to the valid result, whatever the concrete setter
            // type.
            if (target.Attribute == null)
            {
                // Only Setter and DefaultValue are reported; any other ISetter without an
                // attribute passes.
                return target switch
                {
                    Setter setter => new ValidationResult(null)
                    {
                        Message = string.Format(Translations.SetterMustHaveAttributeMessage, setter, setter.Route),
                        PropertyMessage = string.Format(Translations.SetterMustHaveAttributePropertyMessage)
                    },
                    DefaultValue defaultValue => new ValidationResult(null)
                    {
                        Message = string.Format(Translations.DefaultValueMustHaveAttributeMessage, defaultValue),
                        PropertyMessage = string.Format(Translations.DefaultValueMustHaveAttributePropertyMessage)
                    },
                    _ => ValidationResult.ValidResult
                };
            }

            return ValidationResult.ValidResult;
        }
    }
}
