namespace solroFen.Studio.Core.Entities
{
    /// <summary>
    /// Represents the basics of an opened document.
    /// </summary>
    public abstract class Document : Entity
    {
    }
}
