/*
 * Document content record adding a move flag and a description to ContentBase.
 */
namespace solroFen.Studio.Core.Docking.Layout;

public class Document : ContentBase
{
    public bool CanMove { get; set; }
    public string? Description { get; set; }
}
