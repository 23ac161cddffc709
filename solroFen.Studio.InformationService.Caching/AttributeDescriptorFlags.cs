/*
 * Bit flags that the converter casts an attribute descriptor's integer Flags into and tests one
 * bit at a time.
 */
using System;

namespace solroFen.Studio.InformationService.Caching
{
    [Flags]
    enum AttributeDescriptorFlags
    {
        ReadOnly = 1 << 0,
        Visible = 1 << 1,
        Needed = 1 << 2,
        Virtual = 1 << 3,
        Temporary = 1 << 4,
        Sortable = 1 << 5,
        Filterable = 1 << 6,
        NullAllowed = 1 << 7,

        HasReadPrivilege = 1 << 8,
        HasWritePrivilege = 1 << 9,
        /// <summary>
        /// Bits 10 and 11 are unused; this is 4096.
        /// </summary>
        Dynamic = 1 << 12
    }
}
