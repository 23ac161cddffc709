using solroFen.Studio.Core.WorkflowEditor;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.WorkflowEditor.Ports;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

#pragma warning disable CS0108

namespace solroFen.Studio.Mobile.WorkflowEditor.Base
{
  /// <summary>
  /// Base of the top-level items of the mobile workflow editor. The root owns the ports of itself
  /// and its children: a control input (when the item can be the target of an edge), one data port
  /// per port of the model, and one control output per item of <see cref="OutputItems"/>.
  /// </summary>
  public abstract class MobileRootWorkflowItemViewModel<T> : MobileWorkflowItemViewModel<T>, IMobileRootWorkflowItemViewModel where T : MobileRootWorkflowItem
  {
    public MobileRootWorkflowItemViewModel(MobileWorkflowEditorViewModel editor, T model) : base(editor, model)
    {
      // The managers add and remove ports of the model, for example the inputs of an Or; weak
      // subscriptions keep the model from holding this view model alive.
      CollectionChangedEventManager.AddHandler(model.Inputs, Ports_CollectionChanged);
      CollectionChangedEventManager.AddHandler(model.Outputs, Ports_CollectionChanged);
    }

    #region Properties

    public ObservableCollection<PortViewModel> Inputs { get; } = new ObservableCollection<PortViewModel>();

    public ObservableCollection<PortViewModel> Outputs { get; } = new ObservableCollection<PortViewModel>();

    /// <summary>
    /// The items that get a control output, each leading on to one other item. None by default;
    /// each kind of item adds itself or its children.
    /// </summary>
    public virtual IEnumerable<IMobileWorkflowItemViewModel> OutputItems => Enumerable.Empty<IMobileWorkflowItemViewModel>();

    #endregion

    #region Methods

    /// <summary>
    /// Builds the ports once the children exist; derived items whose children are built in their
    /// own constructor call <see cref="ResetPorts"/> again.
    /// </summary>
    public override void Initialize()
    {
      ResetPorts();
      base.Initialize();
    }

    /// <summary>
    /// Rebuilds all ports from the model's inputs and outputs and from <see cref="OutputItems"/>.
    /// </summary>
    protected void ResetPorts()
    {
      Inputs.Clear();
      if (IsEdgeTarget)
      {
        Inputs.Add(new ControlPortViewModel(this));
      }

      foreach (var input in Model.Inputs)
      {
        Inputs.Add(new DataInputViewModel(FindItem(input.WorkflowItem), input));
      }

      ResetControlOutputs();
    }

    /// <summary>
    /// Rebuilds the control outputs, one per item of <see cref="OutputItems"/>, followed by the data
    /// outputs of the model.
    /// </summary>
    public void ResetControlOutputs()
    {
      Outputs.Clear();

      foreach (var item in OutputItems)
      {
        Outputs.Add(new ControlPortViewModel(item));
      }

      foreach (var output in Model.Outputs)
      {
        Outputs.Add(new DataOutputViewModel(FindItem(output.WorkflowItem), output));
      }
    }

    /// <summary>
    /// The view model of a port's item: this item or one of its descendants, this item if none
    /// matches.
    /// </summary>
    private IMobileWorkflowItemViewModel FindItem(MobileWorkflowItem item)
    {
      return AllItems.OfType<IMobileWorkflowItemViewModel>().FirstOrDefault(i => i.MobileWorkflowItem == item) ?? this;
    }

    private void Ports_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      ResetPorts();
    }

    /// <summary>
    /// A moved or resized item moves the ends of the edges attached to it.
    /// </summary>
    protected override void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      base.Model_PropertyChanged(sender, e);

      if (e.PropertyName is nameof(Model.Position) or nameof(Model.Size))
      {
        Editor.UpdateEdges();
      }
    }

    #endregion
  }
}
