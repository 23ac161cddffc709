/*
 * Lists the kinds of attribute the studio recognises and tags each one with an icon name through
 * HasIcon. The second group of members adds alternative names that share the numeric value of a
 * primary kind. Because those names share values, turning a value back into a name may yield any
 * of the names that share it.
 */
using solroFen.Studio.Core.Contract.Attributes;

namespace solroFen.Studio.Core.Entities.External
{
    /// <summary>
    /// The primary members take implicit values 0 to 13 in declaration order, from Other = 0 to
    /// Time = 13, so inserting a member renumbers every later kind.
    /// </summary>
    public enum ExternalAttributeType
    {
        [HasIcon("AttributeIcon")]
        Other,
        [HasIcon("EntityAttributeIcon")]
        Entity,
        [HasIcon("ListAttributeIcon")]
        EntityList,
        [HasIcon("StringAttributeIcon")]
        String,
        /// <summary>
        /// File and Blob stay separate values even though both use the file icon.
        /// </summary>
        [HasIcon("FileAttributeIcon")]
        File,
        [HasIcon("DropdownAttributeIcon")]
        Selection,
        [HasIcon("BoolAttributeIcon")]
        Boolean,
        /// <summary>
        /// Integer and Float likewise remain distinct values that share the number icon.
        /// </summary>
        [HasIcon("NumberAttributeIcon")]
        Integer,
        [HasIcon("NumberAttributeIcon")]
        Float,
        [HasIcon("DateAttributeIcon")]
        Date,
        [HasIcon("DateTimeAttributeIcon")]
        DateTime,
        [HasIcon("FileAttributeIcon")]
        Blob,
        [HasIcon("ColorAttributeIcon")]
        DisplayColor,
        [HasIcon("TimeAttributeIcon")]
        Time,

        // The names below are other names the callers use for the kinds above; the information
        // service converter produces several of them.
        [HasIcon("AttributeIcon")]
        Unknown = Other,
        /// <summary>
        /// Every alias repeats the icon of the kind it equals, so an icon read through any name of
        /// a value gives the same result.
        /// </summary>
        [HasIcon("EntityAttributeIcon")]
        Reference = Entity,
        [HasIcon("EntityAttributeIcon")]
        Complex = Entity,
        [HasIcon("EntityAttributeIcon")]
        EntityType = Entity,
        [HasIcon("ListAttributeIcon")]
        List = EntityList,
        [HasIcon("ListAttributeIcon")]
        ReferenceList = EntityList,
        [HasIcon("ListAttributeIcon")]
        Backreference = EntityList,
        [HasIcon("ListAttributeIcon")]
        BackReferenceAttribute = EntityList,
        [HasIcon("StringAttributeIcon")]
        Char = String,
        [HasIcon("StringAttributeIcon")]
        Word = String,
        [HasIcon("DropdownAttributeIcon")]
        Select = Selection,
        [HasIcon("DropdownAttributeIcon")]
        ValueCatalog = Selection,
        [HasIcon("DropdownAttributeIcon")]
        Tag = Selection,
        [HasIcon("BoolAttributeIcon")]
        Bool = Boolean,
        [HasIcon("BoolAttributeIcon")]
        Logical = Boolean,
        [HasIcon("NumberAttributeIcon")]
        Number = Integer,
        [HasIcon("NumberAttributeIcon")]
        Decimal = Float,
        [HasIcon("DateTimeAttributeIcon")]
        Datetime = DateTime,
        [HasIcon("DateTimeAttributeIcon")]
        Timestamp = DateTime
    }
}
