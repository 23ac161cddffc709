/*
 * Holds cached entity descriptors in a settable list that starts empty rather than null.
 */
using VellaLio;
using System.Collections.Generic;

namespace solroFen.Studio.InformationService.CacheStorage
{
    internal class Cache
    {
        public List<EntityDescriptor> EntityDescriptors { get; set; } = [];
    }
}
