/*
 * Declares asynchronous loading and saving of external classes, with the solution argument
 * identifying which set is read or written.
 */
using solroFen.Studio.Core.Entities.External;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.InformationService.Contract;

public interface IExternalClassRepository
{
    Task<IEnumerable<ExternalClass>> LoadExternalClassesAsync(Solution solution);
    Task SaveExternalClassesAsync(IEnumerable<ExternalClass> externalClasses, Solution solution);
}
