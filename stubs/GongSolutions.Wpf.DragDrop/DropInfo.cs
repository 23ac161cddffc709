// Stand-in for gong-wpf-dragdrop (not served here): only the members solroFen Studio calls.
using System;
using System.Collections;
using System.Windows;

namespace GongSolutions.Wpf.DragDrop;

/// <summary>
/// Where, relative to the target item, the dragged data would land.
/// </summary>
[Flags]
public enum RelativeInsertPosition
{
    None = 0,
    BeforeTargetItem = 1,
    AfterTargetItem = 2,
    TargetItemCenter = 4
}

/// <summary>
/// What is being dragged, and from where.
/// </summary>
public interface IDragInfo
{
    object SourceItem { get; }

    IEnumerable SourceCollection { get; }
}

/// <summary>
/// A drag over a drop target: the data, where it would land, and what the handler decides.
/// </summary>
public interface IDropInfo
{
    object Data { get; }

    IDragInfo DragInfo { get; }

    object TargetItem { get; }

    IEnumerable TargetCollection { get; }

    int InsertIndex { get; }

    RelativeInsertPosition InsertPosition { get; }

    /// <summary>
    /// One of the <see cref="DropTargetAdorners"/> types, set by the handler.
    /// </summary>
    Type DropTargetAdorner { get; set; }

    DragDropEffects Effects { get; set; }

    /// <summary>
    /// Set by a handler that leaves this drop to the next one.
    /// </summary>
    bool NotHandled { get; set; }
}

/// <summary>
/// Decides over a drag (<see cref="DragOver"/>) and performs the drop (<see cref="Drop"/>).
/// </summary>
public interface IDropTarget
{
    void DragOver(IDropInfo dropInfo);

    void Drop(IDropInfo dropInfo);
}
