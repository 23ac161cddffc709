/*
 * Translates a docking layout in both directions between AvalonDock's live layout tree and the
 * application's own Layout model. Convert walks the AvalonDock root panel depth-first through
 * panels, pane groups, panes and documents, then appends each document floating window;
 * ConvertBack rebuilds the same kinds of node in the same order. A document's previous container
 * and, when rebuilding, its last-focused flag are reached through non-public AvalonDock members
 * found by reflection. ConvertBack's helpers share the _panes map, which is cleared at the start
 * of each call and filled as panes are rebuilt, so a document can only be linked back to a pane
 * already rebuilt earlier in that pass.
 */
using System.Reflection;
using System.Windows;
using solroFen.Studio.Core.Contract.Extensions;

namespace solroFen.Studio.Core.Docking;

public class DocumentLayoutConverter
{
    /// <summary>
    /// Produces a new Layout.Documents holding the converted root panel and every document floating
    /// window; non-document content is not carried over.
    /// </summary>
    public Layout.Documents Convert(AvalonDock.Layout.LayoutRoot avalonDockLayout)
    {
        if (avalonDockLayout == null)
            throw new ArgumentNullException(nameof(avalonDockLayout));
        
        var documents = new Layout.Documents
        {
            RootPanel = ConvertPanel(avalonDockLayout.RootPanel),
        };

        // ConvertFloatingDocuments is a lazy iterator, and AddRange runs it to the end here, so
        // each floating window is converted once, in the order FloatingWindows lists them.
        documents.Floating.AddRange(ConvertFloatingDocuments(avalonDockLayout));
        return documents;
    }

    /// <summary>
    /// Copies the panel's own geometry and flags, then recurses into its children in order. Only
    /// nested panels, document panes and document pane groups are converted; any other child type
    /// is left out, so the result may have fewer children than the source panel.
    /// </summary>
    private Layout.Panel ConvertPanel(AvalonDock.Layout.LayoutPanel layoutPanel)
    {
        var panel = new Layout.Panel
        {
            Id = layoutPanel.Id,
            Orientation = layoutPanel.Orientation,
            IsMaximized = layoutPanel.IsMaximized,
            DockWidth = layoutPanel.DockWidth,
            DockHeight = layoutPanel.DockHeight,
            DockMinSize = new Size {Width = layoutPanel.DockMinWidth, Height = layoutPanel.DockMinHeight},
            FloatingPosition = new Rect
            {
                X = layoutPanel.FloatingLeft,
                Y = layoutPanel.FloatingTop,
                Width = layoutPanel.FloatingWidth,
                Height = layoutPanel.FloatingHeight
            },
        };

        foreach (var panelElement in layoutPanel.Children)
        {
            if (panelElement is AvalonDock.Layout.LayoutPanel innerLayoutPanel)
            {
                panel.Children.Add(ConvertPanel(innerLayoutPanel));
            }
            else if (panelElement is AvalonDock.Layout.LayoutDocumentPane layoutDocumentPane)
            {
                panel.Children.Add(ConvertDocumentPane(layoutDocumentPane));
            }
            else if(panelElement is AvalonDock.Layout.LayoutDocumentPaneGroup layoutDocumentPaneGroup)
            {
                panel.Children.Add(ConvertDocumentPaneGroup(layoutDocumentPaneGroup));
            }
        }
        
        return panel;
    }

    private IEnumerable<Layout.DocumentFloatingWindow> ConvertFloatingDocuments(AvalonDock.Layout.LayoutRoot avalonDockLayout)
    {
        // OfType keeps only document floating windows, so floating windows of any other kind are
        // skipped.
        foreach (var floating in avalonDockLayout.FloatingWindows.OfType<AvalonDock.Layout.LayoutDocumentFloatingWindow>())
        {
            var floatingWindow = new Layout.DocumentFloatingWindow
            {
                Id = floating.Id,
                RootPaneGroup = ConvertDocumentPaneGroup(floating.RootPanel)
            };
            
            yield return floatingWindow;
        }
    }

    private Layout.Document ConvertDocument(AvalonDock.Layout.LayoutDocument layoutDocument)
    {
        // The previous container is read through a non-public property; if no such property is
        // found, the null-conditional call yields null and no container id is recorded.
        var previousContainerProperty = typeof(AvalonDock.Layout.LayoutDocument)
            .GetProperty("PreviousContainer", BindingFlags.NonPublic | BindingFlags.Instance);

        string? previousContainerId = null;
        // Only a LayoutDocumentPane counts as a previous container; a container of any other type
        // leaves the id null.
        if (previousContainerProperty?.GetValue(layoutDocument) is AvalonDock.Layout.LayoutDocumentPane pane)
        {
            previousContainerId = pane.Id;
        }
        
        var document = new Layout.Document
        {
            Id = layoutDocument.Id,
            Title = layoutDocument.Title,
            IsSelected = layoutDocument.IsSelected,
            IsLastFocused = layoutDocument.IsLastFocusedDocument,
            ContentId = layoutDocument.ContentId,
            LastActivationTimeStamp = layoutDocument.LastActivationTimeStamp,
            CanClose = layoutDocument.CanClose,
            CanFloat = layoutDocument.CanFloat,
            CanMove = layoutDocument.CanMove,
            IsMaximized = layoutDocument.IsMaximized,
            Description = layoutDocument.Description,
            FloatingPosition = new Rect
            {
                X = layoutDocument.FloatingLeft,
                Y = layoutDocument.FloatingTop,
                Width = layoutDocument.FloatingWidth,
                Height = layoutDocument.FloatingHeight
            },
        };

        // A previous-container record is kept when either half is known, with -1 taken as no
        // index. Example: a document with no previous pane and index -1 gets no record, while one
        // with no pane but index 2 still stores Id null and Index 2.
        if (previousContainerId != null || layoutDocument.PreviousContainerIndex != -1)
        {
            document.PreviousContainer = new Layout.Container
            {
                Id = previousContainerId,
                Index = layoutDocument.PreviousContainerIndex
            };
        }
        
        
        return document;
    }
    
    /// <summary>
    /// Recurses through nested pane groups and panes in child order, dropping any other child type.
    /// It serves both pane groups found inside panels and the root group of each floating window.
    /// </summary>
    private Layout.DocumentPaneGroup ConvertDocumentPaneGroup(AvalonDock.Layout.LayoutDocumentPaneGroup layoutDocumentPaneGroup)
    {
        var paneGroup = new Layout.DocumentPaneGroup
        {
            Id = layoutDocumentPaneGroup.Id,
            Orientation = layoutDocumentPaneGroup.Orientation,
            IsMaximized = layoutDocumentPaneGroup.IsMaximized,
            DockWidth = layoutDocumentPaneGroup.DockWidth,
            DockHeight = layoutDocumentPaneGroup.DockHeight,
            DockMinSize = new Size {Width = layoutDocumentPaneGroup.DockMinWidth, Height = layoutDocumentPaneGroup.DockMinHeight},
            FloatingPosition = new Rect
            {
                X = layoutDocumentPaneGroup.FloatingLeft,
                Y = layoutDocumentPaneGroup.FloatingTop,
                Width = layoutDocumentPaneGroup.FloatingWidth,
                Height = layoutDocumentPaneGroup.FloatingHeight
            },
        };
        
        foreach (var innerGroup in layoutDocumentPaneGroup.Children)
        {
            if (innerGroup is AvalonDock.Layout.LayoutDocumentPaneGroup innerLayoutDocumentPaneGroup)
            {
                var innerPaneGroup = ConvertDocumentPaneGroup(innerLayoutDocumentPaneGroup);
                paneGroup.Children.Add(innerPaneGroup);
            }
            else if (innerGroup is AvalonDock.Layout.LayoutDocumentPane layoutDocumentPane)
            {
                var innerDocumentPane = ConvertDocumentPane(layoutDocumentPane);
                paneGroup.Children.Add(innerDocumentPane);
            }
        }

        return paneGroup;
    }
    
    /// <summary>
    /// Copies the pane's geometry and header flag, then converts only its LayoutDocument children,
    /// keeping their order in the pane.
    /// </summary>
    private Layout.DocumentPane ConvertDocumentPane(AvalonDock.Layout.LayoutDocumentPane layoutDocumentPane)
    {
        var documentPane = new Layout.DocumentPane
        {
            Id = layoutDocumentPane.Id,
            DockWidth = layoutDocumentPane.DockWidth,
            DockHeight = layoutDocumentPane.DockHeight,
            DockMinSize = new Size {Width = layoutDocumentPane.DockMinWidth, Height = layoutDocumentPane.DockMinHeight},
            FloatingPosition = new Rect
            {
                X = layoutDocumentPane.FloatingLeft,
                Y = layoutDocumentPane.FloatingTop,
                Width = layoutDocumentPane.FloatingWidth,
                Height = layoutDocumentPane.FloatingHeight
            },
            IsMaximized = layoutDocumentPane.IsMaximized,
            ShowHeader = layoutDocumentPane.ShowHeader
        };
        
        foreach (var document in layoutDocumentPane.Children.OfType<AvalonDock.Layout.LayoutDocument>())
        {
            var paneGroup = ConvertDocument(document);
            documentPane.Children.Add(paneGroup);
        }

        return documentPane;
    }

    /// <summary>
    /// Builds a fresh AvalonDock LayoutRoot. The root panel is rebuilt before any floating window,
    /// and that order decides which panes are already registered in _panes when documents look up
    /// their previous container.
    /// </summary>
    public AvalonDock.Layout.LayoutRoot ConvertBack(Layout.Documents documents)
    {
        if (documents == null)
            throw new ArgumentNullException(nameof(documents));

        // _panes lives on the instance, so entries left by an earlier ConvertBack call are dropped
        // here; otherwise a document could be linked to a pane belonging to a different layout
        // tree.
        _panes.Clear();
        
        var layoutRoot = new AvalonDock.Layout.LayoutRoot();
        if (documents.RootPanel != null)
        {
            layoutRoot.RootPanel = ConvertBackPanel(documents.RootPanel);
        }
       
        foreach (var floatingDocumentWindow in documents.Floating)
        {
            layoutRoot.FloatingWindows.Add(ConvertBackFloatingDocumentWindow(floatingDocumentWindow));
        }

        return layoutRoot;
    }

    /// <summary>
    /// Reverse of ConvertPanel: spreads the Rect and Size back into AvalonDock's separate Floating
    /// and DockMin properties, then rebuilds the children in order. Children that are not a Panel,
    /// DocumentPaneGroup or DocumentPane are skipped.
    /// </summary>
    private AvalonDock.Layout.LayoutPanel ConvertBackPanel(Layout.Panel panel)
    {
        var layoutPanel = new AvalonDock.Layout.LayoutPanel
        {
            Id = panel.Id,
            Orientation = panel.Orientation,
            IsMaximized = panel.IsMaximized,
            FloatingLeft = panel.FloatingPosition.Left,
            FloatingTop = panel.FloatingPosition.Top,
            FloatingWidth = panel.FloatingPosition.Width,
            FloatingHeight = panel.FloatingPosition.Height,
            DockWidth = panel.DockWidth,
            DockHeight = panel.DockHeight,
            DockMinWidth = panel.DockMinSize.Width,
            DockMinHeight = panel.DockMinSize.Height,
        };

        foreach (var child in panel.Children)
        {
            if(child is Layout.Panel innerPanel)
            {
                layoutPanel.Children.Add(ConvertBackPanel(innerPanel));
            }
            else if(child is Layout.DocumentPaneGroup documentPaneGroup)
            {
                layoutPanel.Children.Add(ConvertBackDocumentPaneGroup(documentPaneGroup));
            }
            else if(child is Layout.DocumentPane documentPane)
            {
                layoutPanel.Children.Add(ConvertBackDocumentPane(documentPane));
            }
        }

        return layoutPanel;
    }
    
    /// <summary>
    /// Recursive reverse of ConvertDocumentPaneGroup, also used to build the root of each floating
    /// window.
    /// </summary>
    private AvalonDock.Layout.LayoutDocumentPaneGroup ConvertBackDocumentPaneGroup(Layout.DocumentPaneGroup documentPaneGroup)
    {
        var layoutDocumentPaneGroup = new AvalonDock.Layout.LayoutDocumentPaneGroup
        {
            Id = documentPaneGroup.Id,
            Orientation = documentPaneGroup.Orientation,
            IsMaximized = documentPaneGroup.IsMaximized,
            FloatingLeft = documentPaneGroup.FloatingPosition.Left,
            FloatingTop = documentPaneGroup.FloatingPosition.Top,
            FloatingWidth = documentPaneGroup.FloatingPosition.Width,
            FloatingHeight = documentPaneGroup.FloatingPosition.Height,
            DockWidth = documentPaneGroup.DockWidth,
            DockHeight = documentPaneGroup.DockHeight,
            DockMinWidth = documentPaneGroup.DockMinSize.Width,
            DockMinHeight = documentPaneGroup.DockMinSize.Height,
        };

        foreach (var child in documentPaneGroup.Children)
        {
            if(child is Layout.DocumentPaneGroup innerDocumentPaneGroup)
            {
                layoutDocumentPaneGroup.Children.Add(ConvertBackDocumentPaneGroup(innerDocumentPaneGroup));
            }
            else if(child is Layout.DocumentPane innerDocumentPane)
            {
                layoutDocumentPaneGroup.Children.Add(ConvertBackDocumentPane(innerDocumentPane));
            }
        }

        return layoutDocumentPaneGroup;
    }
    
    /// <summary>
    /// Rebuilds one document pane and registers it in _panes under its id before any of its
    /// documents are converted.
    /// </summary>
    private AvalonDock.Layout.LayoutDocumentPane ConvertBackDocumentPane(Layout.DocumentPane documentPane)
    {
        var layoutDocumentPane = new AvalonDock.Layout.LayoutDocumentPane
        {
            Id = documentPane.Id,
            IsMaximized = documentPane.IsMaximized,
            FloatingLeft = documentPane.FloatingPosition.Left,
            FloatingTop = documentPane.FloatingPosition.Top,
            FloatingWidth = documentPane.FloatingPosition.Width,
            FloatingHeight = documentPane.FloatingPosition.Height,
            DockWidth = documentPane.DockWidth,
            DockHeight = documentPane.DockHeight,
            DockMinWidth = documentPane.DockMinSize.Width,
            DockMinHeight = documentPane.DockMinSize.Height,
            ShowHeader =  documentPane.ShowHeader,
        };

        // A pane without an id could never be looked up, so it is not registered. The indexer
        // overwrites on a repeated id, so when two panes share an id, documents converted
        // afterwards link to the one rebuilt last.
        if (documentPane.Id != null)
        {
            _panes[documentPane.Id] = layoutDocumentPane;
        }
        
        // Because registration happened first, documents in this very pane can already resolve it
        // as their previous container.
        foreach (var document in documentPane.Children.OfType<Layout.Document>())
        {
            layoutDocumentPane.Children.Add(ConvertBackDocument(document));
        }
        
        return layoutDocumentPane;
    }
    
    /// <summary>
    /// Copies the public document properties, then writes the last-focused flag and the previous
    /// container through non-public fields by reflection.
    /// </summary>
    private AvalonDock.Layout.LayoutDocument ConvertBackDocument(Layout.Document document)
    {
        var layoutDocument = new AvalonDock.Layout.LayoutDocument
        {
            Id = document.Id,
            Title = document.Title,
            ContentId = document.ContentId,
            IsSelected = document.IsSelected,
            LastActivationTimeStamp = document.LastActivationTimeStamp,
            FloatingLeft = document.FloatingPosition.Left,
            FloatingTop = document.FloatingPosition.Top,
            FloatingWidth = document.FloatingPosition.Width,
            FloatingHeight = document.FloatingPosition.Height,
            CanClose = document.CanClose,
            CanFloat = document.CanFloat,
            CanMove = document.CanMove,
            IsMaximized = document.IsMaximized,
            Description = document.Description
        };
        
        // The last-focused flag is written straight to a private field on LayoutContent; if
        // GetField finds no such field it returns null and the flag is silently not restored.
        var isLastFocusedField = typeof(AvalonDock.Layout.LayoutContent)
            .GetField("_isLastFocusedDocument", BindingFlags.NonPublic | BindingFlags.Instance);
        isLastFocusedField?.SetValue(layoutDocument, document.IsLastFocused);
        
        if (document.PreviousContainer != null)
        {
            // The previous container is restored only when its pane id was registered earlier in
            // this ConvertBack pass; otherwise the new document keeps its own container and index
            // values. Example: a document in the root panel pointing at a pane that appears only
            // in a later floating window finds no entry and gets no previous container.
            if (_panes.HoldsKey(document.PreviousContainer.Id))
            {
                // The pane goes into the private _previousContainer field rather than through a
                // property, and the saved index is applied after it.
                var previousParentField = typeof(AvalonDock.Layout.LayoutContent)
                    .GetField("_previousContainer", BindingFlags.NonPublic | BindingFlags.Instance);
                var pane = _panes[document.PreviousContainer.Id];
                previousParentField?.SetValue(layoutDocument, pane);
                layoutDocument.PreviousContainerIndex = document.PreviousContainer.Index;
            }
        }

        return layoutDocument;
    }

    /// <summary>
    /// Always creates a LayoutDocumentFloatingWindow, returned as the base type that
    /// FloatingWindows accepts. A null RootPaneGroup leaves the window's RootPanel unassigned.
    /// </summary>
    private AvalonDock.Layout.LayoutFloatingWindow ConvertBackFloatingDocumentWindow(Layout.DocumentFloatingWindow floatingDocumentWindow)
    {
        var floatingWindow = new AvalonDock.Layout.LayoutDocumentFloatingWindow
        {
            Id = floatingDocumentWindow.Id
        };

        if (floatingDocumentWindow.RootPaneGroup != null)
        {
            floatingWindow.RootPanel = ConvertBackDocumentPaneGroup(floatingDocumentWindow.RootPaneGroup);
        }

        return floatingWindow;
    }

    /// <summary>
    /// Maps a pane id to the AvalonDock pane rebuilt for it during the current ConvertBack call;
    /// ConvertBackDocumentPane fills it and ConvertBackDocument reads it.
    /// </summary>
    private readonly Dictionary<string, AvalonDock.Layout.ILayoutPane> _panes = new();
}
