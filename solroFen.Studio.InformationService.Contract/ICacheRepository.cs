/*
 * Declares how entity descriptors are loaded for a solution and saved, with the target chosen
 * either by a solution or by an explicit destination string.
 */
using VellaLio;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.InformationService.Contract;

public interface ICacheRepository
{
    Task<IEnumerable<EntityDescriptor>> LoadCacheAsync(Solution solution);
    Task SaveCacheAsync(IEnumerable<EntityDescriptor> entityDescriptors, Solution solution);
    Task SaveCacheAsync(IEnumerable<EntityDescriptor> entityDescriptors, string destination);
}
