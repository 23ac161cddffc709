using System.Threading.Tasks;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Services;

/// <summary>
/// Remote fetch of entities and languages of a solution.
/// </summary>
public interface IRemoteDataSource
{
    /// <summary>
    /// Fetches up to <paramref name="limit"/> instances of a given class with selected attributes.
    /// </summary>
    Task<FetchEntitiesResult> FetchFirstEntitiesOfClassAsync(Solution solution, string className, string[] attributes, int limit);

    /// <summary>
    /// Loads the languages of a remote solution.
    /// </summary>
    Task<FetchLanguagesResult> FetchLanguagesAsync(Solution solution);
}
