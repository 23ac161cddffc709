using solroFen.Studio.Core.Contract.Attributes;

namespace solroFen.Studio.Core.Entities.External
{
    /// <summary>
    /// Each kind names the icon resource shown beside the attribute; a new kind needs its own
    /// HasIcon entry.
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
        [HasIcon("FileAttributeIcon")]
        File,
        [HasIcon("DropdownAttributeIcon")]
        Selection,
        [HasIcon("BoolAttributeIcon")]
        Boolean,
        [HasIcon("NumberAttributeIcon")]
        Integer,
        /// <summary>
        /// Integer and Float share one icon, as do File and Blob, so the icon alone cannot tell
        /// them apart.
        /// </summary>
        [HasIcon("NumberAttributeIcon")]
        Float,
        [HasIcon("DateAttributeIcon")]
        Date,
        [HasIcon("DateTimeAttributeIcon")]
        DateTime,
        [HasIcon("FileAttributeIcon")]
        Blob,
        [HasIcon("ColorAttributeIcon")]
        DisplayColor
    }
}
