/*
 * Mirrors AvalonDock state into the shared StudioContext.Docking so that menu predicates can read
 * it. On each active-content change it derives the active panel type and id, and on each document
 * collection change it recounts the documents. Both handlers are hooked up in the constructor.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Contract.Docking;

namespace solroFen.Studio.Core.Docking;

public class DockingContextManager
{
    private readonly IAvalonDockManager _dockingManager;
    private readonly StudioContext _context;

    public DockingContextManager(IAvalonDockManager dockingManager, StudioContext context)
    {
        _context = context;
        _dockingManager = dockingManager;
        _dockingManager.DockingManager.ActiveContentChanged += DockingManager_ActiveContentChanged;

        if (_dockingManager.Documents is INotifyCollectionChanged coll)
        {
            // CollectionChangedEventManager subscribes weakly, so the documents collection does
            // not keep this object alive; the ActiveContentChanged subscription above is an
            // ordinary strong one.
            CollectionChangedEventManager.AddHandler(coll, Documents_CollectionChanged);
        }
    }

    private void DockingManager_ActiveContentChanged(object? sender, EventArgs e)
    {
        var activeContent = _dockingManager.ActivePanel?.DataContext;

        if (activeContent is IDockableWindow)
        {
            _context.Docking.ActivePanelType = PanelType.Window;
        }
        else if (activeContent is IDockableDocument)
        {
            _context.Docking.ActivePanelType = PanelType.Document;
        }
        else
        {
            _context.Docking.ActivePanelType = null;
        }

        // EditorViewModel is tested first, so an editor reports its Manager.Id; any other document
        // yields null.
        _context.Docking.ActivePanel = activeContent switch
        {
            EditorViewModel model => model.Manager.Id,
            IDockableWindow window => window.Id,
            _ => null
        };
    }

    private void Documents_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        _context.Docking.DocumentCount = _dockingManager.Documents.Count();
    }
}
