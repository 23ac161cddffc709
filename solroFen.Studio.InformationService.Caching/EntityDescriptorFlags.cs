/*
 * Bit flags for an entity descriptor's integer Flags; the converter tests Instanceable to set
 * IsInstantiable.
 */
using System;

namespace solroFen.Studio.InformationService.Caching
{
    [Flags]
    enum EntityDescriptorFlags
    {
        Instanceable = 1 << 0,
        MandantSpecific = 1 << 1,
        ScopeSpecific = 1 << 2,
        HasReadPrivilege = 1 << 8,
        HasWritePrivilege = 1 << 9,
        HasCreatePrivilege = 1 << 10
    }
}
