/*
 * Holds a settable list of entity descriptors that starts empty, not null.
 */
using System.Collections.Generic;
using VellaLio;

namespace solroFen.Studio.InformationService.CacheStorage;

public class Cache
{
    public List<EntityDescriptor> EntityDescriptors { get; set; } = new List<EntityDescriptor>();
}
