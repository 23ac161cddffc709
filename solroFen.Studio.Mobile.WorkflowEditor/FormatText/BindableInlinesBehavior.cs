/*
 * Lets a TextBlock's inlines follow an observable collection of PreviewString items, one Run per
 * item. When the bound collection is replaced, runs for the old items are removed and runs for the
 * new items are appended, and the behaviour moves its CollectionChanged subscription to the new
 * collection. After that, single adds and removes update single runs, and a reset clears the
 * TextBlock. The TextBlock's inline collection is cached on attach and dropped on detach.
 */
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace solroFen.Studio.Mobile.WorkflowEditor.FormatText
{
    public class BindableInlinesBehavior : Microsoft.Xaml.Behaviors.Behavior<TextBlock>
    {
        public static readonly DependencyProperty InlinesProperty = DependencyProperty.Register(
            nameof(Inlines),
            typeof(System.Collections.ObjectModel.ObservableCollection<PreviewString>),
            typeof(BindableInlinesBehavior),
            new FrameworkPropertyMetadata(OnInlinesPropertyChanged));

        /// <summary>
        /// The associated TextBlock's inline collection, or null while the behaviour is not
        /// attached.
        /// </summary>
        private InlineCollection _inlines;

        public InlineCollection Inlines
        {
            get => (InlineCollection)GetValue(InlinesProperty);
            set => SetValue(InlinesProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            this._inlines = AssociatedObject.Inlines;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            this._inlines = null;
        }

        private static void OnInlinesPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            if (source is not BindableInlinesBehavior behavior)
                return;

            if (e.OldValue is System.Collections.ObjectModel.ObservableCollection<PreviewString> oldCollection)
            {
                foreach (var item in oldCollection)
                    RemoveRun(behavior._inlines, item);

                // Unsubscribes so that later changes to the replaced collection no longer touch
                // this TextBlock.
                oldCollection.CollectionChanged -= behavior.OnInlinesChanged;
            }

            if (e.NewValue is System.Collections.ObjectModel.ObservableCollection<PreviewString> newCollection)
            {
                foreach (var item in newCollection)
                    behavior._inlines?.Add(BuildRun(item));

                newCollection.CollectionChanged += behavior.OnInlinesChanged;
            }
        }

        private void OnInlinesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Reset is typically thrown by ObservableCollection.Clear()
            if (this._inlines == null || e.Action == NotifyCollectionChangedAction.Reset)
            {
                this._inlines?.Clear();
                return;
            }

            // Old runs are removed before new ones are added, so a Replace swaps the text. New
            // runs are always appended at the end, whatever index the item was inserted at.
            foreach (PreviewString item in e.OldItems?.OfType<PreviewString>() ?? Enumerable.Empty<PreviewString>())
                RemoveRun(this._inlines, item);

            foreach (PreviewString item in e.NewItems?.OfType<PreviewString>() ?? Enumerable.Empty<PreviewString>())
                this._inlines.Add(BuildRun(item));
        }

        private static void RemoveRun(InlineCollection inlines, PreviewString text)
        {
            // Runs are matched by their displayed text, and the first match wins; for example,
            // removing a closing quote item removes the first run whose text is a quote.
            Inline oldRun = inlines?.FirstOrDefault(i => i is Run run && run.Text == text.ToString());
            if (oldRun != null)
                inlines?.Remove(oldRun);
        }

        private static Run BuildRun(PreviewString item)
        {
            Run newRun = new(item.ToString());
            // Only parts backed by a non-static string get the ForegroundBrush resource. Quotes
            // and static text keep the inherited colour. A resource reference is used, so a change
            // to that resource is picked up.
            if (item.FormatString != null && !item.FormatString.IsStatic)
                newRun.SetResourceReference(Control.ForegroundProperty, "ForegroundBrush");
            return newRun;
        }
    }
}
