/*
 * Drop target for the domain tree that allows moves only to reorder items: classes among siblings
 * that share a parent, attributes within the same class, and only on an Insert adorner.
 */
using System.Windows;
using GongSolutions.Wpf.DragDrop;

namespace solroFen.Studio.Core.DomainExplorer;

internal class CustomDomainItemDropHandler : IDropTarget
{
    public void DragOver(IDropInfo dropInfo)
    {
        // Call the default Drop handler to identify the drop effect
        GongSolutions.Wpf.DragDrop.DefaultDropHandler defDropHandler = new DefaultDropHandler();
        defDropHandler.DragOver(dropInfo);
        // Supress dragging into another class
        dropInfo.Effects = DragDropEffects.None;
        
        // For example, two classes under the same parent may be reordered, but a class dropped
        // onto a class with another parent gets no effect.
        if (dropInfo.Data is DomainClassViewModel childCandidate && dropInfo.TargetItem is DomainClassViewModel parentCandidate)
        {
            if (childCandidate.Parent == parentCandidate.Parent && dropInfo.DropTargetAdorner == DropTargetAdorners.Insert)
            {
                dropInfo.Effects = DragDropEffects.Move;
            }
        }
        // Attributes may move only within their own class.
        if (dropInfo.Data is DomainAttributeViewModel attribute && dropInfo.TargetItem is DomainAttributeViewModel targetAttribute && attribute.DomainClass == targetAttribute.DomainClass && dropInfo.DropTargetAdorner == DropTargetAdorners.Insert)
        {
            dropInfo.Effects = DragDropEffects.Move;
        }
    }

    public void Drop(IDropInfo dropInfo)
    {
        // Drop does no checks of its own and passes everything to the default handler.
        GongSolutions.Wpf.DragDrop.DefaultDropHandler defDropHandler = new DefaultDropHandler();
        defDropHandler.Drop(dropInfo);
    }
}
