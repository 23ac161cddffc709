/*
 * Layout update strategy for AvalonDock that takes no part in placement. Both Before hooks return
 * false, which leaves AvalonDock to insert anchorables and documents in its default way, and both
 * After hooks do nothing.
 */
using AvalonDock.Layout;

namespace solroFen.Studio.Core.Docking;

internal class DockingUpdateStrategy : ILayoutUpdateStrategy
{
    /// <inheritdoc />
    public bool BeforeInsertAnchorable(LayoutRoot layout,
        LayoutAnchorable anchorableToShow,
        ILayoutContainer destinationContainer)
    {
        return false;
    }

    /// <inheritdoc />
    public void AfterInsertAnchorable(LayoutRoot layout, LayoutAnchorable anchorableShown)
    {
    }

    /// <inheritdoc />
    public bool BeforeInsertDocument(LayoutRoot layout,
        LayoutDocument anchorableToShow,
        ILayoutContainer destinationContainer)
    {
        return false;
    }

    /// <inheritdoc />
    public void AfterInsertDocument(LayoutRoot layout, LayoutDocument anchorableShown)
    {
    }
}
