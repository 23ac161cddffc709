/*
 * Lists the kinds of remote attribute, with a HasIcon attribute on each field naming its icon,
 * plus extra names that alias existing values.
 */
using solroFen.Studio.Core.Contract.Attributes;

namespace solroFen.Studio.Core.Entities.Classes;

/// <summary>
/// Each value carries its icon; several types share one.
/// </summary>
public enum RemoteAttributeType
{
    /// <summary>
    /// The numbers are explicit, and the aliases below take their values from these names, so
    /// renumbering a type moves its aliases with it.
    /// </summary>
    [HasIcon("AttributeIcon")] Other = 0,
    [HasIcon("EntityAttributeIcon")] Entity = 1,
    [HasIcon("ListAttributeIcon")] EntityList = 2,
    [HasIcon("StringAttributeIcon")] String = 3,
    [HasIcon("FileAttributeIcon")] File = 4,
    [HasIcon("DropdownAttributeIcon")] Selection = 5,
    [HasIcon("BoolAttributeIcon")] Boolean = 6,
    [HasIcon("NumberAttributeIcon")] Integer = 7,
    /// <summary>
    /// Integer and Float share an icon but stay distinct values.
    /// </summary>
    [HasIcon("NumberAttributeIcon")] Float = 8,
    [HasIcon("DateAttributeIcon")] Date = 9,
    [HasIcon("DateTimeAttributeIcon")] DateTime = 10,
    [HasIcon("FileAttributeIcon")] Blob = 11,
    [HasIcon("TimeAttributeIcon")] ElapsedSeconds = 12,
    [HasIcon("NumberAttributeIcon")] NumericObject = 13,
    [HasIcon("UserIcon")] Role = 14,

    // Other names the callers use for the types above.
    [HasIcon("AttributeIcon")] Unknown = Other,
    /// <summary>
    /// An alias equals its base value, and formatting a value with several names may yield any of
    /// them, so each alias repeats the base type's icon to give the same icon whichever name is
    /// used.
    /// </summary>
    [HasIcon("EntityAttributeIcon")] Reference = Entity,
    [HasIcon("EntityAttributeIcon")] ManyToOne = Entity,
    [HasIcon("EntityAttributeIcon")] Complex = Entity,
    [HasIcon("ListAttributeIcon")] List = EntityList,
    [HasIcon("ListAttributeIcon")] OneToMany = EntityList,
    [HasIcon("DropdownAttributeIcon")] Enum = Selection,
    [HasIcon("NumberAttributeIcon")] Double = Float
}
