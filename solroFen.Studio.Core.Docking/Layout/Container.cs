/*
 * Identifies a container by an optional id plus an integer index.
 */
namespace solroFen.Studio.Core.Docking.Layout;

public class Container
{
    public string? Id { get; set; }
    public int Index { get; set; }
}
