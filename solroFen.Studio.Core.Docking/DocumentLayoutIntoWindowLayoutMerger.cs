/*
 * Merges a document-only layout tree into the live window layout by matching elements on their Id
 * anywhere in the window layout. Merge handles the main document area first and then the floating
 * document windows. An incoming element with no match is inserted or added as a whole. A matching
 * group has its children merged one level down, recursively. A matching element that is not a
 * group, or whose match is not a group, is left out of the window layout.
 */
using System.Linq;

using AvalonDock.Layout;

namespace solroFen.Studio.Core.Docking;

internal class DocumentLayoutIntoWindowLayoutMerger
{
    /// <summary>
    /// Target tree. Every lookup searches all of its descendants, so an Id matches wherever the
    /// element currently sits.
    /// </summary>
    private readonly LayoutRoot _windowLayout;

    public DocumentLayoutIntoWindowLayoutMerger(LayoutRoot windowLayout)
    {
        _windowLayout = windowLayout;
    }

    public void Merge(LayoutRoot documentLayout)
    {
        MergeMainArea(documentLayout);
        MergeFloatingDocumentWindows(documentLayout);
    }

    private void MergeFloatingDocumentWindows(LayoutRoot documentLayout)
    {
        // Iterates over a snapshot, so the loop does not depend on the source collection staying
        // unchanged while its windows are moved into the window layout.
        foreach (var documentFloatingWindow in documentLayout.FloatingWindows.OfType<LayoutDocumentFloatingWindow>().ToArray())
        {
            var floatingDocumentWindow = FindLayoutElement<LayoutDocumentFloatingWindow>(documentFloatingWindow.Id);
            if (floatingDocumentWindow == null)
            {
                _windowLayout.FloatingWindows.Add(documentFloatingWindow);
            }
            else
            {
                foreach (var documentPane in documentFloatingWindow.RootPanel.Children.ToArray())
                {
                    Merge(documentPane, floatingDocumentWindow.RootPanel);
                }
            }
        }
    }

    private void MergeMainArea(LayoutRoot documentLayout)
    {
        // Only the first document pane group in the incoming layout is merged. If there is none,
        // the main area is left as it is.
        var documentPaneGroup = documentLayout.Descendents().OfType<LayoutDocumentPaneGroup>().FirstOrDefault();
        if (documentPaneGroup == null)
        {
            return;
        }

        var mainDocumentArea = FindLayoutElement<LayoutDocumentPaneGroup>(documentPaneGroup.Id);
        if (mainDocumentArea == null)
        {
            AddDocumentPaneGroup(documentPaneGroup);
            return;
        }

        // For example, an incoming group with panes A (already in the window layout) and B (not
        // present) merges A's children into the existing A and inserts B at index 0 of the main
        // area.
        foreach (var documentPane in documentPaneGroup.Children.ToArray())
        {
            Merge(documentPane, mainDocumentArea);
        }
    }

    private void AddDocumentPaneGroup(LayoutDocumentPaneGroup documentLayoutPaneGroup)
    {
        // If the window layout has no document pane group, the incoming panes are dropped.
        var mainArea = _windowLayout.Descendents().OfType<LayoutDocumentPaneGroup>().FirstOrDefault();
        if (mainArea == null)
        {
            return;
        }

        foreach (var documentPane in documentLayoutPaneGroup.Children.ToArray())
        {
            mainArea.Children.Add(documentPane);
        }
    }

    private void Merge(ILayoutElement element, ILayoutGroup parent)
    {
        var existingElement = FindLayoutElement(element.Id);
        if (existingElement == null)
        {
            // Unmatched elements go to the front of the parent, so restored panes come before ones
            // already there.
            parent.InsertChildAt(0, element);
        }
        else
        {
            // When the match exists but either side is not a group, nothing is added and the
            // incoming element is discarded.
            if (element is ILayoutGroup container)
            {
                if (existingElement is ILayoutGroup existingContainer)
                {
                    foreach (var child in container.Children.ToArray())
                    {
                        Merge(child, existingContainer);
                    }
                }
            }
        }
    }

    private ILayoutElement FindLayoutElement(string id)
    {
        return _windowLayout.Descendents().FirstOrDefault(i => i.Id == id);
    }

    private T FindLayoutElement<T>(string id)
        where T : ILayoutElement
    {
        return _windowLayout.Descendents().OfType<T>().FirstOrDefault(i => i.Id == id);
    }
}
