/*
 * Abstract base that gives floating-window layout records a settable string Id.
 */
namespace solroFen.Studio.Core.Docking.Layout;

public abstract class FloatingWindow
{
    public string Id { get; set; }
}
