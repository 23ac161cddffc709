/*
 * Wraps an AvalonDock DockingManager and exposes its tool windows and documents as two element
 * collections, while tracking an active panel and an active editor. Setting ActivePanel recomputes
 * ActiveEditor, either from the panel itself or from the layout's last focused document, and then
 * queues keyboard focus. Float, dock, auto-hide and close commands find the active layout element
 * by matching its Content to ActivePanel. When documents leave the collection, the active editor
 * is cleared if it was one of them, and a closed message goes out through the broker.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using AvalonDock;
using AvalonDock.Controls;
using AvalonDock.Layout;
using solroFen.Studio.Core.Contract.Docking;
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Contract.Services;

namespace solroFen.Studio.Core.Docking.Views;

public partial class StudioDockingManager : IDockingManager, INotifyPropertyChanged, IAvalonDockManager
{
    /// <summary>
    /// Used only by Documents_CollectionChanged to announce removed documents.
    /// </summary>
    private readonly IMessageBroker _messageBroker;
    private FrameworkElement? _activeEditor;
    private FrameworkElement? _activePanel;

    /// <summary>
    /// AddNewWindow and AddNewDocument look up the layout item whose Content is the element they
    /// just added. If no such item exists by then, the content id is silently left unset.
    /// </summary>
    public DockableCollection<FrameworkElement> Windows { get; } = [];

    public DockableCollection<FrameworkElement> Documents { get; } = [];

    public StudioDockingManager(IMessageBroker messageBroker)
    {
        this.InitializeComponent();
        // Setting DataContext to this makes this instance the source for the view's own bindings.
        this.DataContext = this;
        DockingManager.LayoutUpdateStrategy = new DockingUpdateStrategy();
        // Runs before _messageBroker is assigned. This is fine because UpdateActiveEditor never
        // touches the broker. With ActivePanel still null, it falls back to the last focused
        // document or null.
        UpdateActiveEditor();
        _messageBroker = messageBroker;
        // The weak event manager subscribes without the collection keeping a strong reference to
        // this handler's target.
        CollectionChangedEventManager.AddHandler(Documents, Documents_CollectionChanged);
    }

    public event PropertyChangedEventHandler? PropertyChanged;
    DockingManager IAvalonDockManager.DockingManager => this.DockingManager;
    public LayoutRoot Layout => DockingManager.Layout;

    IEnumerable<FrameworkElement> IAvalonDockManager.Windows => this.Windows;
    IEnumerable<FrameworkElement> IAvalonDockManager.Documents => this.Documents;

    public FrameworkElement? ActiveEditor
    {
        get => _activeEditor;
        set
        {
            // Compared by reference, so assigning the same instance again raises no notification.
            if (!ReferenceEquals(_activeEditor, value))
            {
                _activeEditor = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ActiveEditor)));
            }
        }
    }

    public FrameworkElement? ActivePanel
    {
        get => _activePanel;
        set
        {
            if (!ReferenceEquals(_activePanel, value))
            {
                _activePanel = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ActivePanel)));

                // The editor is recomputed after the ActivePanel notification. Focus is deferred
                // to Loaded priority and reads _activePanel when it runs, so a later reassignment
                // before then wins.
                UpdateActiveEditor();
                Dispatcher.InvokeAsync(() => Keyboard.Focus(_activePanel), DispatcherPriority.Loaded);
            }
        }
    }

    /// <summary>
    /// Update <see cref="ActiveEditor"/>.
    /// </summary>
    /// <remarks>
    /// This uses <see cref="LayoutRoot.LastFocusedDocument"/> if
    /// <see cref="ActivePanel"/> isn't an <see cref="IDockableDocument"/>.
    /// This is because navigating with <see cref="LayoutAnchorable"/>s
    /// doesn't update <see cref="LayoutRoot.LastFocusedDocument"/>.
    /// </remarks>
    private void UpdateActiveEditor()
    {
        // Example: if ActivePanel is a tool window whose DataContext is not an IDockableDocument,
        // the previously focused document stays the editor. Activated() is called on every update,
        // even when ActiveEditor does not change.
        var lastFocusedDocument = DockingManager.Layout.LastFocusedDocument?.Content;
        if (ActivePanel is { } activeEditor && activeEditor.DataContext is IDockableDocument activeDocument)
        {
            ActiveEditor = activeEditor;
            activeDocument.Activated();
        }
        else if (lastFocusedDocument is FrameworkElement oldEditor && oldEditor.DataContext is IDockableDocument oldDocument)
        {
            ActiveEditor = oldEditor;
            oldDocument.Activated();
        }
        else
        {
            ActiveEditor = null;
        }
    }

    public void AddNewWindow(FrameworkElement window, string? contentId)
    {
        Windows.Add(window);

        var element = this.Layout.Descendents().OfType<LayoutAnchorable>().FirstOrDefault(a => a.Content == window);
        if (element == null)
        {
            return;
        }

        element.ContentId = contentId;
    }

    /// <summary>
    /// Uses AddWithoutNotifying and, unlike AddNewWindow, neither searches the layout nor sets a
    /// content id.
    /// </summary>
    public void AddExistingWindow(FrameworkElement window) => Windows.AddWithoutNotifying(window);

    public void RemoveAllWindows() => Windows.Clear();

    public void RemoveAllDocuments() => Documents.Clear();

    public bool RemoveWindow(FrameworkElement window) => Windows.Remove(window);

    public void AddNewDocument(FrameworkElement document, string? contentId = null)
    {
        Documents.Add(document);
        // When contentId is null the lookup is skipped, so any ContentId already on the layout
        // item is kept.
        if (contentId != null)
        {
            var element = this.Layout.Descendents().OfType<LayoutDocument>().FirstOrDefault(a => a.Content == document);
            if (element == null)
            {
                return;
            }

            element.ContentId = contentId;
        }
    }

    public void AddExistingDocument(FrameworkElement document) => Documents.AddWithoutNotifying(document);

    public bool RemoveDocument(FrameworkElement document) => Documents.Remove(document);

    public void Activate(FrameworkElement content) => ActivePanel = content;

    /// <summary>
    /// Does nothing when there is no active panel or no layout element matches it.
    /// </summary>
    public void Float() => GetActiveLayoutContent()?.Float();

    public void FloatAll()
    {
        // This is a deferred query, so it re-runs each time it is enumerated and reflects the
        // layout as it is at that moment.
        var documents = this.DockingManager
                            .Layout
                            .Descendents()
                            .OfType<LayoutDocument>() // get all document layout elements
                            .Where(d => Documents.Contains(d.Content));

        // Only acts when the active content is one of this manager's documents. An active tool
        // window makes FloatAll do nothing. Each GetActiveLayoutContent call is a full layout
        // search.
        if (GetActiveLayoutContent() is LayoutDocument
            && documents
               .Contains(GetActiveLayoutContent())
        )
        {
            // in case we float, we take our activeLayoutContent and move it to
            // a new floating pane. we then link the other to that new pane,
            // so they will move with it

            var activeLayoutContent = (LayoutDocument) GetActiveLayoutContent()!;
            var floatingWindow = DockingManager.CreateFloatingWindow(activeLayoutContent, false);
            if (floatingWindow is LayoutDocumentFloatingWindowControl floating
                && floating.Model is LayoutDocumentFloatingWindow documentFloatingWindow
            )
            {
                // If the cast fails or no pane is found, only the active document ends up
                // floating.
                var documentPane = documentFloatingWindow.RootPanel
                                                         .Descendents()
                                                         .OfType<LayoutDocumentPane>()
                                                         .FirstOrDefault();

                if (documentPane != null)
                {
                    // ToList materializes the query before the moves, because moving documents
                    // changes the layout tree that the query enumerates.
                    foreach (var layoutDocument in documents.Except([
                                 activeLayoutContent
                             ]).ToList())
                    {
                        documentPane.Children.Add(layoutDocument);
                    }
                }
            }

            // Show runs even when the other documents could not be moved.
            floatingWindow.Show();
            // Lets the layout tidy up the containers that the moves left empty.
            this.DockingManager.Layout.CollectGarbage();
        }
    }

    public bool CanFloat()
    {
        var content = GetActiveLayoutContent();
        // True only for a matched element that is currently docked.
        return content != null && content.IsFloating == false;
    }

    public void Dock() => GetActiveLayoutContent()?.Dock();

    public void DockAsDocument() => GetActiveLayoutContent()?.DockAsDocument();

    public void AutoHide()
    {
        // Auto-hide is applied only to anchorables that allow it. Documents are ignored.
        if (GetActiveLayoutContent() is LayoutAnchorable anchorable && anchorable.CanAutoHide)
        {
            anchorable.ToggleAutoHide();
        }
    }

    public void CloseActiveWindow()
    {
        // Only anchorables are hidden. An active document is left as it is.
        if (GetActiveLayoutContent() is LayoutAnchorable anchorable)
        {
            anchorable.Hide(true);
        }
    }

    public bool CanDock()
    {
        var activeLayoutContent = GetActiveLayoutContent();
        // Example: a floating anchorable, or one tabbed into a document pane, can dock. An
        // anchorable already in an anchorable pane cannot. A document can dock only while
        // floating.
        return activeLayoutContent switch
        {
            LayoutAnchorable anchorable => anchorable.IsFloating || (anchorable.Parent is LayoutDocumentPane),
            LayoutDocument document => document.IsFloating,
            _ => false
        };
    }

    public bool CanCloseLastFocusedDocument()
    {
        // Picks the first document flagged as last focused. Returns false when there is none or
        // its DataContext is not an IDockableDocument.
        var lastFocusedLayout = this.DockingManager
                                    .Layout
                                    .Descendents()
                                    .OfType<LayoutDocument>()
                                    .FirstOrDefault(d => d.IsLastFocusedDocument);

        if (lastFocusedLayout?.Content is FrameworkElement content && content.DataContext is IDockableDocument document)
        {
            return document.CloseCommand.CanExecute(null);
        }

        return false;
    }

    public void CloseLastFocusedDocument()
    {
        var lastFocusedLayout = this.DockingManager
                                    .Layout
                                    .Descendents()
                                    .OfType<LayoutDocument>()
                                    .FirstOrDefault(d => d.IsLastFocusedDocument);

        if (lastFocusedLayout?.Content is FrameworkElement content && content.DataContext is IDockableDocument document)
        {
            // Closing goes through the document's CloseCommand rather than Documents.Remove, so
            // nothing is removed from the collection here.
            document.CloseCommand.Execute(null);
        }
    }

    private LayoutContent? GetActiveLayoutContent()
    {
        if (ActivePanel is null)
        {
            return null;
        }

        // Matches by reference on Content across every descendant, and the first match wins.
        return this.DockingManager
                   .Layout
                   .Descendents()
                   .OfType<LayoutContent>()
                   .FirstOrDefault(d => d.Content == ActivePanel);
    }

    private void Documents_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        // Only removed items are handled. A Replace event also lists OldItems, so replaced
        // documents are announced as closed too. Events without OldItems produce no messages.
        foreach (var document in e.OldItems?.OfType<FrameworkElement>() ?? [])
        {
            if (ReferenceEquals(document, this.ActiveEditor))
            {
                ActiveEditor = null;
            }

            _messageBroker.Raise(new DocumentClosedMessage(document.DataContext));
        }
    }
}
