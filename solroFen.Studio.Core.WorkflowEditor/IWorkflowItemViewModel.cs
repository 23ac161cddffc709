/*
 * Contract for an item in the workflow editor: its place in a tree of items, its model, its
 * position and size on the canvas, and its selection and edge roles.
 */
using System.Collections.Generic;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.Menus;
using System.Windows;

namespace solroFen.Studio.Core.WorkflowEditor;

public interface IWorkflowItemViewModel : IInspectableCustomProperties, IEdgeHitTestTarget
{
    WorkflowEditorViewModel Editor { get; }

    IEnumerable<IWorkflowItemViewModel> Items { get; }

    IWorkflowItemViewModel Parent { get; set; }

    IWorkflowItemViewModel Root { get; }

    WorkflowItem Model { get; }

    Point Position { get; set; }

    double Width { get; set; }

    double Height { get; set; }

    bool IsSelected { get; set; }

    bool IsEdgeSource { get; }

    bool IsEdgeTarget { get; }

    void Initialize();

    /// <summary>
    /// The resize adorner calls this when a handle drag ends.
    /// </summary>
    void ResizeModel();

    List<MenuDefinition> BuildContextMenuItems();
}
