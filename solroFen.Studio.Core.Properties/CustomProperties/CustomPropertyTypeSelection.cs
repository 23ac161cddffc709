namespace solroFen.Studio.Core.Properties.CustomProperties
{
    /// <summary>
    /// The types a custom property can be given in the add and edit dialog.
    /// </summary>
    public enum CustomPropertyTypeSelection
    {
        Text,
        Boolean,
        Integer,
        Double,
        Array,
        Object
    }
}
