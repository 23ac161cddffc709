/*
 * Declares an asynchronous, cancellable fetch of entity descriptors driven by solution settings,
 * where progress reporting is optional.
 */
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.InformationService.Contract;

public interface IEntityDescriptorFetcher
{
    Task<FetchEntityDescriptorResult> FetchEntityDescriptorsAsync(SolutionSettings solutionSettings,
        CancellationToken token,
        IProgress<double>? progress = null);
}
