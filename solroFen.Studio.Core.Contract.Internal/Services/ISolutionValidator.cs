/*
 * Declares asynchronous validation of a whole solution or a single project, each yielding a
 * collection of validation issues.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Internal.Services;

public interface ISolutionValidator
{
    Task<IEnumerable<ValidationIssue>> ValidateSolutionAsync(Solution solution);

    Task<IEnumerable<ValidationIssue>> ValidateProjectAsync(Project project);
}
