namespace solroFen.Studio.Core.Docking.Layout;

/// <summary>
/// Fields shared by saved documents and tool windows. Id comes from FloatingBase and is separate
/// from ContentId, and either can be null. LastActivationTimeStamp is nullable as well.
/// </summary>
public abstract class ContentBase : FloatingBase
{
    /// <summary>The title of this content</summary>
    public string? Title { get; set; }

    /// <summary>Whether this content is currently selected</summary>
    public bool IsSelected { get; set; }

    /// <summary>Gets or sets an arbitrary content id for this content object.</summary>
    public string? ContentId { get; set; }

    /// <summary>Gets or sets a value indicating whether this content is the last focused document</summary>
    public bool IsLastFocused { get; set; }

    /// <summary>Gets or sets a value indicating whether this document is the maximized</summary>
    public bool IsMaximized { get; set; }

    /// <summary>Gets or sets a value indicating whether this content can be closed</summary>
    public bool CanClose { get; set; }

    /// <summary>Gets or sets whether this content can be floated</summary>
    public bool CanFloat { get; set; }

    /// <summary>Gets/sets the last datetime this instance has been selected/focused</summary>
    public DateTime? LastActivationTimeStamp { get; set; }

    /// <summary>Gets or sets the container that previously contained this content object</summary>
    public Container? PreviousContainer { get; set; }
}
