using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.WorkflowEditor;

namespace solroFen.Studio.Mobile.WorkflowEditor.Base
{
  /// <summary>
  /// The view models of a list of child items (tiles, tabs, pages, cells, setters), kept in the
  /// order of the model's list. After every change <c>changed</c> runs, so the parent can rebuild
  /// the ports that depend on its children.
  /// </summary>
  public class ChildViewModelCollection<TModel, TViewModel> : ObservableCollection<TViewModel>
    where TModel : WorkflowItem
    where TViewModel : class, IWorkflowItemViewModel
  {
    private readonly MobileWorkflowEditorViewModel _editor;
    private readonly IWorkflowItemViewModel _parent;
    private readonly ObservableCollection<TModel> _models;
    private readonly Action _changed;

    public ChildViewModelCollection(MobileWorkflowEditorViewModel editor, IWorkflowItemViewModel parent, ObservableCollection<TModel> models, Action changed = null)
    {
      _editor = editor;
      _parent = parent;
      _models = models;
      _changed = changed;

      // A weak subscription, so the model's list does not keep the view models alive.
      CollectionChangedEventManager.AddHandler(models, Models_CollectionChanged);
      Reset();
    }

    private void Models_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      switch (e.Action)
      {
        case NotifyCollectionChangedAction.Add:
        case NotifyCollectionChangedAction.Remove:
        case NotifyCollectionChangedAction.Replace:
          foreach (var model in e.OldItems?.OfType<TModel>() ?? Enumerable.Empty<TModel>())
          {
            var viewModel = this.FirstOrDefault(v => v.Model == model);
            if (viewModel != null)
              Remove(viewModel);
          }
          var index = e.NewStartingIndex;
          foreach (var model in e.NewItems?.OfType<TModel>() ?? Enumerable.Empty<TModel>())
          {
            Insert(index < 0 || index > Count ? Count : index++, _editor.CreateViewModel<TViewModel>(model, _parent));
          }
          break;
        case NotifyCollectionChangedAction.Move:
          Move(e.OldStartingIndex, e.NewStartingIndex);
          break;
        case NotifyCollectionChangedAction.Reset:
          Reset();
          break;
      }

      _changed?.Invoke();
    }

    private void Reset()
    {
      Clear();
      foreach (var model in _models)
      {
        Add(_editor.CreateViewModel<TViewModel>(model, _parent));
      }
    }
  }
}
