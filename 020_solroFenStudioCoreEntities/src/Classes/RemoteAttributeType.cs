using solroFen.Studio.Core.Contract.Attributes;

namespace solroFen.Studio.Core.Entities.Classes;

/// <summary>
/// Each value carries its icon; several types share one.
/// </summary>
public enum RemoteAttributeType
{
    [HasIcon("AttributeIcon")] Other = 0,
    [HasIcon("EntityAttributeIcon")] Entity = 1,
    [HasIcon("ListAttributeIcon")] EntityList = 2,
    [HasIcon("StringAttributeIcon")] String = 3,
    [HasIcon("FileAttributeIcon")] File = 4,
    [HasIcon("DropdownAttributeIcon")] Selection = 5,
    [HasIcon("BoolAttributeIcon")] Boolean = 6,
    [HasIcon("NumberAttributeIcon")] Integer = 7,
    [HasIcon("NumberAttributeIcon")] Float = 8,
    [HasIcon("DateAttributeIcon")] Date = 9,
    [HasIcon("DateTimeAttributeIcon")] DateTime = 10,
    [HasIcon("FileAttributeIcon")] Blob = 11
}
