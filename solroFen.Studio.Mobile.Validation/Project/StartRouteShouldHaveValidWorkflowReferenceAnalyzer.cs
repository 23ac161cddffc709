/*
 * For an address-resolvable item, checks the start route address of its project. If that address
 * is an absolute mwf URI whose first path segment is Workflows, or which has no path segment, its
 * host must equal the host of one of the project's workflows; otherwise error MWF0017 is raised.
 * Every result carries the item as Target.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;
using System.Linq;

namespace solroFen.Studio.Mobile.Validation.Project
{
    internal class StartRouteShouldHaveValidWorkflowReferenceAnalyzer : Analyzer<AddressResolvable>
    {
        public override string Id => "MWF0017";
        public override string PropertyName => nameof(AddressResolvable.MobileProject.StartRoute);

        public override Severity Severity => Severity.Error;

            protected override async Task<ValidationResult> EvaluateAsync(AddressResolvable target, EntityCache context)
            {
            await Task.Yield();

            var project = target.MobileProject;
            if (project.StartRoute == null)
            {
                return ValidationResult.ValidResult with { Target = target};
            }

            if (project.StartRoute.Address == null)
            {
                return ValidationResult.ValidResult with { Target = target};
            }

            // If the start route is not AddressResolvable, addressStr is null and TryCreate below
            // returns false, so the item passes.
            var addressStr = (project.StartRoute as AddressResolvable)?.Address;

            if (!Uri.TryCreate(addressStr, UriKind.Absolute, out var address))
            {
                return ValidationResult.ValidResult with { Target = target };
            }

            if (address.Scheme != "mwf")
            {
                return ValidationResult.ValidResult with { Target = target };
            }

            var segments = address.Segments;

            if (segments.Length > 1)
            {
                if (segments[1].Split('/', StringSplitOptions.RemoveEmptyEntries)[0] != "Workflows")
                {
                    return ValidationResult.ValidResult with { Target = target };
                }
            }

            // Only hosts are compared, so the rest of the path does not decide which workflow
            // matches.
            var workflow = target.MobileProject.MobileWorkflows.FirstOrDefault(w => w.URI.Host == address.Host);

            if (workflow == null)
            {
                return new ValidationResult(Id)
                {
                    Message = Translations.StartRouteReferenceWorkflowInvalidMessage,
                    PropertyMessage = Translations.StartRouteReferenceWorkflowInvalidPropertyMessage,
                    Target = target
                };
            }

            return ValidationResult.ValidResult with { Target = target };
        }
    }
}
