// Stand-in for gong-wpf-dragdrop (not served here): only the members solroFen Studio calls.
using System.Collections;
using System.Linq;
using System.Windows;

namespace GongSolutions.Wpf.DragDrop;

/// <summary>
/// Moves the dragged items within or between lists: allowed when the target list can take them.
/// </summary>
public class DefaultDropHandler : IDropTarget
{
    public virtual void DragOver(IDropInfo dropInfo)
    {
        if (!CanAcceptData(dropInfo))
        {
            return;
        }

        dropInfo.Effects = DragDropEffects.Move;
        dropInfo.DropTargetAdorner = dropInfo.InsertPosition.HasFlag(RelativeInsertPosition.TargetItemCenter) && dropInfo.TargetItem != null
            ? DropTargetAdorners.Highlight
            : DropTargetAdorners.Insert;
    }

    /// <summary>
    /// Takes the dragged items out of the source list and inserts them into the target list at the
    /// insert index (counting the index down for items taken from before it in the same list).
    /// </summary>
    public virtual void Drop(IDropInfo dropInfo)
    {
        if (!CanAcceptData(dropInfo))
        {
            return;
        }

        var target = (IList)dropInfo.TargetCollection;
        var insertIndex = dropInfo.InsertIndex < 0 || dropInfo.InsertIndex > target.Count ? target.Count : dropInfo.InsertIndex;
        var items = ItemsOf(dropInfo.Data);
        if (dropInfo.DragInfo?.SourceCollection is IList source && !source.IsReadOnly && !source.IsFixedSize)
        {
            foreach (var item in items)
            {
                var index = source.IndexOf(item);
                if (index < 0)
                {
                    continue;
                }

                if (ReferenceEquals(source, target) && index < insertIndex)
                {
                    insertIndex--;
                }

                source.RemoveAt(index);
            }
        }

        foreach (var item in items)
        {
            target.Insert(insertIndex++, item);
        }
    }

    /// <summary>
    /// True when there is data and the target is a list that can grow and holds items of the
    /// dragged kind (a list dropped into itself is refused).
    /// </summary>
    public static bool CanAcceptData(IDropInfo dropInfo)
    {
        if (dropInfo?.Data == null || dropInfo.TargetCollection is not IList target || target.IsReadOnly || target.IsFixedSize)
        {
            return false;
        }

        var items = ItemsOf(dropInfo.Data);
        if (items.Contains(dropInfo.TargetCollection))
        {
            return false;
        }

        var itemType = target.GetType().GetInterfaces()
                             .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IList<>))?
                             .GetGenericArguments()[0];
        return itemType == null || items.All(itemType.IsInstanceOfType);
    }

    private static object[] ItemsOf(object data)
    {
        return data is IEnumerable enumerable and not string ? enumerable.Cast<object>().ToArray() : [data];
    }
}
