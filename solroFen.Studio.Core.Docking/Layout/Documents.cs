/*
 * Document area record: a root panel plus its floating document windows.
 */
namespace solroFen.Studio.Core.Docking.Layout;

public class Documents
{
    public Panel? RootPanel { get; set; }
    public List<DocumentFloatingWindow> Floating { get; } = [];
}
