// Stand-in for AvalonDock (not served here): only the members solroFen Studio calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using AvalonDock.Controls;
using AvalonDock.Layout;

namespace AvalonDock;

/// <summary>
/// Keeps a <see cref="LayoutRoot"/> in step with the bound tool windows
/// (<see cref="AnchorablesSource"/>) and documents (<see cref="DocumentsSource"/>) and with the
/// active content. This stand-in has no template and draws nothing.
/// </summary>
public class DockingManager : Control
{
    public static readonly DependencyProperty LayoutProperty = DependencyProperty.Register(
        nameof(Layout), typeof(LayoutRoot), typeof(DockingManager),
        new FrameworkPropertyMetadata(null, OnLayoutChanged, CoerceLayout));

    public static readonly DependencyProperty LayoutUpdateStrategyProperty = DependencyProperty.Register(
        nameof(LayoutUpdateStrategy), typeof(ILayoutUpdateStrategy), typeof(DockingManager));

    public static readonly DependencyProperty AnchorablesSourceProperty = DependencyProperty.Register(
        nameof(AnchorablesSource), typeof(IEnumerable), typeof(DockingManager),
        new FrameworkPropertyMetadata(null, OnAnchorablesSourceChanged));

    public static readonly DependencyProperty DocumentsSourceProperty = DependencyProperty.Register(
        nameof(DocumentsSource), typeof(IEnumerable), typeof(DockingManager),
        new FrameworkPropertyMetadata(null, OnDocumentsSourceChanged));

    public static readonly DependencyProperty ActiveContentProperty = DependencyProperty.Register(
        nameof(ActiveContent), typeof(object), typeof(DockingManager),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnActiveContentChanged));

    public static readonly DependencyProperty LayoutItemContainerStyleSelectorProperty = DependencyProperty.Register(
        nameof(LayoutItemContainerStyleSelector), typeof(StyleSelector), typeof(DockingManager));

    public DockingManager()
    {
        var documentPaneGroup = new LayoutDocumentPaneGroup();
        documentPaneGroup.Children.Add(new LayoutDocumentPane());
        var layout = new LayoutRoot();
        layout.RootPanel = new LayoutPanel();
        layout.RootPanel.Children.Add(documentPaneGroup);
        Layout = layout;
    }

    public event EventHandler ActiveContentChanged;

    public LayoutRoot Layout
    {
        get => (LayoutRoot)GetValue(LayoutProperty);
        set => SetValue(LayoutProperty, value);
    }

    public ILayoutUpdateStrategy LayoutUpdateStrategy
    {
        get => (ILayoutUpdateStrategy)GetValue(LayoutUpdateStrategyProperty);
        set => SetValue(LayoutUpdateStrategyProperty, value);
    }

    /// <summary>
    /// Each item gets a <see cref="LayoutAnchorable"/> whose content it is.
    /// </summary>
    public IEnumerable AnchorablesSource
    {
        get => (IEnumerable)GetValue(AnchorablesSourceProperty);
        set => SetValue(AnchorablesSourceProperty, value);
    }

    /// <summary>
    /// Each item gets a <see cref="LayoutDocument"/> whose content it is.
    /// </summary>
    public IEnumerable DocumentsSource
    {
        get => (IEnumerable)GetValue(DocumentsSourceProperty);
        set => SetValue(DocumentsSourceProperty, value);
    }

    /// <summary>
    /// The content of the active layout element; setting it activates that element.
    /// </summary>
    public object ActiveContent
    {
        get => GetValue(ActiveContentProperty);
        set => SetValue(ActiveContentProperty, value);
    }

    /// <summary>
    /// Chooses the style of the <see cref="LayoutItem"/> of each tool window and document added from
    /// the sources, by its content.
    /// </summary>
    public StyleSelector LayoutItemContainerStyleSelector
    {
        get => (StyleSelector)GetValue(LayoutItemContainerStyleSelectorProperty);
        set => SetValue(LayoutItemContainerStyleSelectorProperty, value);
    }

    /// <summary>
    /// Moves <paramref name="contentModel"/> into a new floating window of the layout and returns
    /// the window that shows it. <paramref name="isContentImmutable"/> has no effect here.
    /// </summary>
    public LayoutFloatingWindowControl CreateFloatingWindow(LayoutContent contentModel, bool isContentImmutable)
    {
        var floatingWindow = contentModel.FloatIntoNewWindow()
                             ?? FindFloatingWindow(contentModel);
        return floatingWindow switch
        {
            LayoutDocumentFloatingWindow document => new LayoutDocumentFloatingWindowControl(document),
            LayoutAnchorableFloatingWindow anchorable => new LayoutAnchorableFloatingWindowControl(anchorable),
            _ => throw new ArgumentException("The content is not part of a layout.", nameof(contentModel))
        };
    }

    private static LayoutFloatingWindow FindFloatingWindow(LayoutElement element)
    {
        for (var parent = element.Parent; parent != null; parent = (parent as LayoutElement)?.Parent)
        {
            if (parent is LayoutFloatingWindow floatingWindow)
            {
                return floatingWindow;
            }
        }

        return null;
    }

    private static object CoerceLayout(DependencyObject d, object value) => value ?? new LayoutRoot();

    private static void OnLayoutChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var manager = (DockingManager)d;
        if (e.OldValue is LayoutRoot oldLayout)
        {
            oldLayout.ActiveContentChanged -= manager.Layout_ActiveContentChanged;
        }

        if (e.NewValue is LayoutRoot newLayout)
        {
            newLayout.ActiveContentChanged += manager.Layout_ActiveContentChanged;
            // Items of the sources that the new layout lacks get an element of their own.
            manager.AddMissing(manager.AnchorablesSource, false);
            manager.AddMissing(manager.DocumentsSource, true);
        }
    }

    private static void OnAnchorablesSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var manager = (DockingManager)d;
        if (e.OldValue is INotifyCollectionChanged oldSource)
        {
            oldSource.CollectionChanged -= manager.AnchorablesSource_CollectionChanged;
        }

        if (e.NewValue is INotifyCollectionChanged newSource)
        {
            newSource.CollectionChanged += manager.AnchorablesSource_CollectionChanged;
        }

        manager.AddMissing(e.NewValue as IEnumerable, false);
    }

    private static void OnDocumentsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var manager = (DockingManager)d;
        if (e.OldValue is INotifyCollectionChanged oldSource)
        {
            oldSource.CollectionChanged -= manager.DocumentsSource_CollectionChanged;
        }

        if (e.NewValue is INotifyCollectionChanged newSource)
        {
            newSource.CollectionChanged += manager.DocumentsSource_CollectionChanged;
        }

        manager.AddMissing(e.NewValue as IEnumerable, true);
    }

    private static void OnActiveContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var manager = (DockingManager)d;
        var layout = manager.Layout;
        if (layout != null)
        {
            var content = e.NewValue == null
                ? null
                : layout.Descendents().OfType<LayoutContent>().FirstOrDefault(c => ReferenceEquals(c.Content, e.NewValue));
            if (content != null)
            {
                content.IsActive = true;
            }
            else if (e.NewValue == null)
            {
                layout.SetActiveContent(null);
            }
        }

        manager.ActiveContentChanged?.Invoke(manager, EventArgs.Empty);
    }

    private void Layout_ActiveContentChanged(object sender, EventArgs e)
    {
        SetCurrentValue(ActiveContentProperty, Layout.ActiveContent?.Content);
    }

    private void AnchorablesSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => SourceChanged(AnchorablesSource, e, false);

    private void DocumentsSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => SourceChanged(DocumentsSource, e, true);

    private void SourceChanged(IEnumerable source, NotifyCollectionChangedEventArgs e, bool documents)
    {
        var layout = Layout;
        if (layout == null)
        {
            return;
        }

        foreach (var item in e.OldItems?.Cast<object>() ?? [])
        {
            foreach (var content in ContentsOf(layout, documents).Where(c => ReferenceEquals(c.Content, item)).ToList())
            {
                Remove(content);
            }
        }

        if (e.Action == NotifyCollectionChangedAction.Reset)
        {
            var items = source?.Cast<object>().ToList() ?? [];
            foreach (var content in ContentsOf(layout, documents).Where(c => c.Content != null && !items.Contains(c.Content)).ToList())
            {
                Remove(content);
            }

            AddMissing(source, documents);
        }

        foreach (var item in e.NewItems?.Cast<object>() ?? [])
        {
            Add(layout, item, documents);
        }
    }

    private void AddMissing(IEnumerable source, bool documents)
    {
        var layout = Layout;
        if (layout == null || source == null)
        {
            return;
        }

        foreach (var item in source.Cast<object>().ToList())
        {
            Add(layout, item, documents);
        }
    }

    private void Add(LayoutRoot layout, object item, bool documents)
    {
        if (ContentsOf(layout, documents).Any(c => ReferenceEquals(c.Content, item)))
        {
            return;
        }

        var strategy = LayoutUpdateStrategy;
        if (documents)
        {
            var document = new LayoutDocument { Content = item };
            var pane = layout.LastFocusedDocument?.Parent as LayoutDocumentPane
                       ?? layout.Descendents().OfType<LayoutDocumentPane>().FirstOrDefault(p => !p.IsInFloatingWindow);
            if (strategy == null || !strategy.BeforeInsertDocument(layout, document, pane))
            {
                (pane ?? LayoutContent.FindOrCreateDockedPane<LayoutDocumentPane>(layout)).Children.Add(document);
            }

            strategy?.AfterInsertDocument(layout, document);
            ApplyItemStyle(document);
        }
        else
        {
            var anchorable = new LayoutAnchorable { Content = item };
            var pane = layout.Descendents().OfType<LayoutAnchorablePane>().FirstOrDefault(p => !p.IsInFloatingWindow);
            if (strategy == null || !strategy.BeforeInsertAnchorable(layout, anchorable, pane))
            {
                (pane ?? LayoutContent.FindOrCreateDockedPane<LayoutAnchorablePane>(layout)).Children.Add(anchorable);
            }

            strategy?.AfterInsertAnchorable(layout, anchorable);
            ApplyItemStyle(anchorable);
        }
    }

    private void ApplyItemStyle(LayoutContent content)
    {
        // AvalonDock keeps a layout item for each content and returns it from
        // GetLayoutItemFromModel. This stub instead styles a new LayoutItem and then drops it, so
        // what the style sets lasts only where it writes through to the layout element, as
        // ContentId does.
        var item = new LayoutItem(content);
        item.Style = LayoutItemContainerStyleSelector?.SelectStyle(content.Content, item);
    }

    private static IEnumerable<LayoutContent> ContentsOf(LayoutRoot layout, bool documents)
    {
        return documents
            ? layout.Descendents().OfType<LayoutDocument>()
            : layout.Descendents().OfType<LayoutAnchorable>();
    }

    private static void Remove(LayoutContent content)
    {
        content.IsActive = false;
        (content.Parent as LayoutElement)?.RemoveChild(content);
    }
}
