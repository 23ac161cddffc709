namespace solroFen.Studio.Core.Docking.Layout;

/// <summary>Contains all hidden anchorables for a specific dock</summary>
public class AnchorableGroup
{
    public string? Id { get; set; }
    /// <summary>
    /// Same Container reference type as ContentBase uses, given by Id and Index.
    /// </summary>
    public Container? PreviousContainer { get; set; }
    public List<Anchorable> Anchorables { get; } = [];
}
