// Stand-in for AvalonDock (not served here): only the members solroFen Studio calls.
using System.Collections.Generic;

namespace AvalonDock.Layout;

public interface ILayoutElement
{
    string Id { get; }
}

public interface ILayoutContainer : ILayoutElement
{
    IEnumerable<ILayoutElement> Children { get; }
}

public interface ILayoutGroup : ILayoutContainer
{
    void InsertChildAt(int index, ILayoutElement element);
}

public interface ILayoutPane : ILayoutContainer
{
}

/// <summary>
/// What a <see cref="LayoutPanel"/> holds: panels, panes and pane groups.
/// </summary>
public interface ILayoutPanelElement : ILayoutElement
{
}

/// <summary>
/// What a <see cref="LayoutDocumentPaneGroup"/> holds.
/// </summary>
public interface ILayoutDocumentPane : ILayoutPanelElement
{
}

/// <summary>
/// What a <see cref="LayoutAnchorablePaneGroup"/> holds.
/// </summary>
public interface ILayoutAnchorablePane : ILayoutPanelElement
{
}

public interface ILayoutUpdateStrategy
{
    bool BeforeInsertAnchorable(LayoutRoot layout, LayoutAnchorable anchorableToShow, ILayoutContainer destinationContainer);

    void AfterInsertAnchorable(LayoutRoot layout, LayoutAnchorable anchorableShown);

    bool BeforeInsertDocument(LayoutRoot layout, LayoutDocument anchorableToShow, ILayoutContainer destinationContainer);

    void AfterInsertDocument(LayoutRoot layout, LayoutDocument anchorableShown);
}

public static class Extensions
{
    /// <summary>
    /// Every element below <paramref name="element"/>, depth first, parents before their children.
    /// </summary>
    public static IEnumerable<ILayoutElement> Descendents(this ILayoutElement element)
    {
        if (element is not ILayoutContainer container)
        {
            yield break;
        }

        foreach (var child in container.Children)
        {
            yield return child;
            foreach (var descendent in child.Descendents())
            {
                yield return descendent;
            }
        }
    }
}
