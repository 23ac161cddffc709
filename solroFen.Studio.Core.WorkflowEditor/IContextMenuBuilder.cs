/*
 * Builds a context menu and exposes it through a MenuManager.
 */
using solroFen.Studio.Core.Menus;

namespace solroFen.Studio.Core.WorkflowEditor;

public interface IContextMenuBuilder
{
    MenuManager ContextMenu { get; }

    void Build();
}
