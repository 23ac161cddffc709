/*
 * Fills a FlowDocument's blocks from a bound collection and keeps them in step with it. Only items
 * that are Block objects are shown; other items are ignored. Setting ParagraphSource detaches from
 * the old collection, clears the blocks and loads the new items. If the new collection raises
 * CollectionChanged, later adds, removes and resets are mirrored into Blocks.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Documents;

using System.Linq;


namespace solroFen.Studio.Core.Shell;

public class FlowDocumentWithItemsSource : FlowDocument
{
    public static readonly DependencyProperty ParagraphSourceProperty =
        DependencyProperty.Register("ParagraphSource", typeof(IEnumerable), typeof(FlowDocumentWithItemsSource),
        new FrameworkPropertyMetadata(null, OnItemsSourceChanged));

    public IEnumerable ParagraphSource
    {
        get { return (IEnumerable)GetValue(ParagraphSourceProperty); }
        set { SetValue(ParagraphSourceProperty, value); }
    }

    private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is FlowDocumentWithItemsSource document)
        {
            if (e.OldValue is INotifyCollectionChanged oldCollection)
            {
                document.DetachFromCollection(oldCollection);
            }
            // Clearing here also covers an old value that never raised change events, which the
            // detach step above does not reach.
            document.Blocks.Clear();
            document.AttachToCollection(e.NewValue);
        }
    }

    private void AttachToCollection(object collection)
    {
        if (collection is INotifyCollectionChanged observableCollection)
        {
            observableCollection.CollectionChanged += Collection_CollectionChanged;
        }

        if (collection is IEnumerable enumerableCollection)
        {
            AddItemsToBlocks(enumerableCollection);
        }
    }

    private void DetachFromCollection(INotifyCollectionChanged collection)
    {
        collection.CollectionChanged -= Collection_CollectionChanged;
        Blocks.Clear();
    }

    private void Collection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        // On a reset the blocks are rebuilt from the sender's current contents. The OldItems and
        // NewItems checks below then handle whatever item lists the event carries.
        if (e.Action == NotifyCollectionChangedAction.Reset)
        {
            Blocks.Clear();
            if (sender is IEnumerable enumerableCollection)
            {
                AddItemsToBlocks(enumerableCollection);
            }
        }

        if (e.OldItems != null)
        {
            foreach (var item in e.OldItems)
            {
                // Only blocks this document actually holds are removed. Non-Block items and items
                // never shown are skipped.
                if (item is Block block && Blocks.Contains(block))
                {
                    Blocks.Remove(block);
                }
            }
        }

        if (e.NewItems != null)
        {
            InsertItemsIntoBlocks(sender as IEnumerable, e.NewItems, e.NewStartingIndex);
        }
    }

    /// <summary>
    /// Keeps the source's order when items are inserted mid-collection. The anchor is the first
    /// block after the inserted range that is already shown, and new blocks go in front of it.
    /// Example: the source becomes [A, B, X, C] after X is inserted at index 2 with a count of 1.
    /// The code skips three items, so the anchor is C and X goes before C.
    /// </summary>
    private void InsertItemsIntoBlocks(IEnumerable source, IList items, int startIndex)
    {
        Block anchor = null;
        // A start index of -1 (position unknown) or a sender that is not enumerable leaves no
        // anchor, and the new blocks are appended at the end.
        if (source != null && startIndex >= 0)
        {
            anchor = source.Cast<object>().Skip(startIndex + items.Count).OfType<Block>()
                .FirstOrDefault(b => Blocks.Contains(b));
        }
        foreach (var block in items.OfType<Block>())
        {
            if (anchor != null)
            {
                Blocks.InsertBefore(anchor, block);
            }
            else
            {
                Blocks.Add(block);
            }
        }
    }

    private void AddItemsToBlocks(IEnumerable collection)
    {
        Blocks.AddRange(collection.OfType<Block>());
    }
}
