/*
 * Holds the outcome of a descriptor fetch: either an array snapshot of the descriptors, or an
 * exception together with an empty array.
 */
using VellaLio;

namespace solroFen.Studio.InformationService.Contract;

public class FetchEntityDescriptorResult
{
    public FetchEntityDescriptorResult(IEnumerable<EntityDescriptor> entityDescriptors)
    {
        EntityDescriptors = entityDescriptors.ToArray();
    }

    public FetchEntityDescriptorResult(Exception exception)
    {
        Exception = exception;
        // The array is never null, so callers can enumerate it without checking Exception first.
        EntityDescriptors = [];
    }

    public Exception? Exception { get; }
    public EntityDescriptor[] EntityDescriptors { get; }
}
