/*
 * Picks a docking item's style from the interface its DataContext implements. Tool-window, editor
 * and document checks run in that order, and the first match wins. Items that match none, or are
 * not FrameworkElements, get the base selector's result.
 */
using System.Windows;
using System.Windows.Controls;
using solroFen.Studio.Core.Contract.Docking;

namespace solroFen.Studio.Core.Docking.Views;

public class DockingStyleSelector : StyleSelector
{
    public Style? ToolWindowStyle { get; set; }

    public Style? DocumentStyle { get; set; }

    public Style? EditorStyle { get; set; }

    public override Style? SelectStyle(object item, DependencyObject container)
    {
        // The tool-window check comes first, so a DataContext that also implements the editor or
        // document interface still gets ToolWindowStyle.
        if (item is FrameworkElement { DataContext: IDockableWindow }) 
        {
            return ToolWindowStyle;
        }

        if (item is FrameworkElement { DataContext: IDockableEditor })
        {
            return EditorStyle;
        }

        if (item is FrameworkElement { DataContext: IDockableDocument })
        {
            return DocumentStyle;
        }

        return base.SelectStyle(item, container);
    }
}
