/*
 * Reports an error with Id MWF0018 when a project's start route has an absolute mwf address whose
 * first path segment is Workflows, and no project action has that address with the segment
 * appended. Any other address shape, a null route or a null address passes. Both the error and the
 * valid result carry the target.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;
using System.Linq;

namespace solroFen.Studio.Mobile.Validation.Project
{
    /// <summary>
    /// Errors when no project action has the start route address followed by its second segment.
    /// </summary>
    internal class StartRouteShouldHaveValidActionReferenceAnalyzer : Analyzer<AddressResolvable>
    {
        public override string Id => "MWF0018";

        /// <summary>
        /// Evaluates to "StartRoute", since nameof keeps only the last name.
        /// </summary>
        public override string PropertyName => nameof(AddressResolvable.MobileProject.StartRoute);

        public override Severity Severity => Severity.Error;

        protected override async Task<ValidationResult> EvaluateAsync(AddressResolvable target, EntityCache context)
        {
            await Task.Yield();
            var startRoute = target.MobileProject.StartRoute;

            if (startRoute == null)
            {
                return ValidationResult.ValidResult;
            }

            if (startRoute.Address == null)
            {
                return ValidationResult.ValidResult;
            }

            // When StartRoute is not an AddressResolvable, this is null, TryCreate fails and the
            // route passes.
            var addressStr = (target.MobileProject.StartRoute as AddressResolvable)?.Address;

            if (!Uri.TryCreate(addressStr, UriKind.Absolute, out var address))
            {
                return ValidationResult.ValidResult;
            }

            // Uri lowercases the scheme, so an address written with "MWF:" also matches.
            if (address.Scheme != "mwf")
            {
                return ValidationResult.ValidResult;
            }

            string mWorflowFrag = string.Empty;
            var segments = address.Segments;

            // Index 1 is read only when the path has more than the root segment.
            if (segments.Length > 1)
            {
                if (segments[1].Split('/', StringSplitOptions.RemoveEmptyEntries)[0] != "Workflows")
                {
                    return ValidationResult.ValidResult;
                }

                if (segments.Length > 1)
                    mWorflowFrag = segments[1];
            }
            else
            {
                return ValidationResult.ValidResult;
            }

            var addressWithFragment = addressStr + mWorflowFrag;

            // The == comparison is exact and case-sensitive, and the first matching action is
            // taken.
            var referencedAction = target.MobileProject.Actions.FirstOrDefault(a => a.Address == addressWithFragment);

            if (referencedAction == null)
            {
                return new ValidationResult(Id)
                {
                    Message = Translations.StartRouteReferenceActionInvalidMessage,
                    PropertyMessage = Translations.StartRouteReferenceActionInvalidPropertyMessage,
                    Target = target
                };
            }

            // The with expression returns a copy of the valid result that carries this target.
            return ValidationResult.ValidResult with { Target = target };
        }
    }
}
