using System.Collections.Generic;
using System.Linq;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Menus;

namespace solroFen.Studio.Core.WorkflowEditor;

/// <summary>
/// Builds the context menu of the editor's selection: the entries every selected item offers.
/// </summary>
public class ContextMenuBuilder : IContextMenuBuilder
{
    private readonly WorkflowEditorViewModel _editor;

    public ContextMenuBuilder(WorkflowEditorViewModel editor, ICommandManager commandManager, StudioContext context)
    {
        _editor = editor;
        ContextMenu = new MenuManager(commandManager, context);
    }

    public MenuManager ContextMenu { get; }

    public void Build()
    {
        ContextMenu.Clear();

        var selected = _editor.SelectedItems.ToList();
        if (selected.Count == 0)
        {
            return;
        }

        // Menu definitions are equal by id, so an entry offered by every selected item is kept
        // once.
        IEnumerable<MenuDefinition> common = selected[0].BuildContextMenuItems();
        foreach (var item in selected.Skip(1))
        {
            common = common.Intersect(item.BuildContextMenuItems());
        }

        foreach (var definition in common.ToList())
        {
            ContextMenu.RegisterMenu(definition);
        }
    }
}
