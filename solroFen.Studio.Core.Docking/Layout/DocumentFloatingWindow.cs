/*
 * Floating window record whose optional root is a document pane group.
 */
namespace solroFen.Studio.Core.Docking.Layout;

public class DocumentFloatingWindow : FloatingWindow
{
    public DocumentPaneGroup? RootPaneGroup { get; set; }
}
