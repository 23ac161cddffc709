/*
 * Contract for driving an AvalonDock DockingManager and its LayoutRoot, with FrameworkElement
 * content split into tool windows and documents, each group having its own add, remove and clear
 * calls.
 */
using AvalonDock;
using AvalonDock.Layout;
using System.Collections.Generic;
using System.Windows;

namespace solroFen.Studio.Core.Docking;

public interface IAvalonDockManager
{
    DockingManager DockingManager { get; }

    LayoutRoot Layout { get; }

    IEnumerable<FrameworkElement> Windows { get; }

    IEnumerable<FrameworkElement> Documents { get; }

    FrameworkElement ActivePanel { get; }

    void AddNewWindow(FrameworkElement window, string contentId);

    void AddExistingWindow(FrameworkElement window);

    void RemoveAllWindows();

    void RemoveAllDocuments();

    bool RemoveWindow(FrameworkElement window);

    /// <summary>
    /// Unlike AddNewWindow, the content id here may be left out and then defaults to null.
    /// </summary>
    void AddNewDocument(FrameworkElement document, string contentId = null);

    void AddExistingDocument(FrameworkElement document);

    bool RemoveDocument(FrameworkElement document);

    void Activate(FrameworkElement content);
}
