/*
 * Common base for mobile workflow item view models; it keeps the editor as its mobile type and
 * exposes the mobile project and the model. Inputs and Outputs are not stored here: each read
 * filters the mobile root's port lists for ports whose Item is this instance. They are empty when
 * the root is not a mobile root.
 */
using solroFen.Studio.Core.WorkflowEditor;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.WorkflowEditor.Ports;
using System;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable CS0108

namespace solroFen.Studio.Mobile.WorkflowEditor.Base
{
  public abstract class MobileWorkflowItemViewModel<T> : WorkflowItemViewModel<T>, IMobileWorkflowItemViewModel where T : MobileWorkflowItem
  {
    public MobileWorkflowItemViewModel(MobileWorkflowEditorViewModel editor, T item) : base(editor, item)
    {
      Editor = editor;
    }

    #region Properties

    public MobileWorkflowEditorViewModel Editor { get; }
    public MobileProject MobileProject => Model.MobileProject;
    public MobileWorkflowItem MobileWorkflowItem => Model;
    public IMobileRootWorkflowItemViewModel MobileRoot => Root as IMobileRootWorkflowItemViewModel;

    public IEnumerable<PortViewModel> Inputs => (Root as IMobileRootWorkflowItemViewModel)?.Inputs.Where(i => i.Item == this) ?? Array.Empty<PortViewModel>();

    public IEnumerable<PortViewModel> Outputs => (Root as IMobileRootWorkflowItemViewModel)?.Outputs.Where(o => o.Item == this) ?? Array.Empty<PortViewModel>();

    /// <summary>
    /// True only while the item manager reports no outgoing control edge for the model, so an item
    /// stops being an edge source once it has one.
    /// </summary>
    public override bool IsEdgeSource => !Editor.MobileItemManager.HasOutgoingControlEdge(Model);

    public override bool SupportsCustomProperties => false;

    #endregion
  }
}
