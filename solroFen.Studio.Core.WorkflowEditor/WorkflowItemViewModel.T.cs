using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Core.WorkflowEditor
{
    /// <summary>
    /// Base of the item view models of one model type; <see cref="Model"/> gives the model as that
    /// type. <see cref="ViewModelFactory"/> finds a view model by this type argument.
    /// </summary>
    public abstract class WorkflowItemViewModel<T> : WorkflowItemViewModel where T : WorkflowItem
    {
        protected WorkflowItemViewModel(WorkflowEditorViewModel editor, T model) : base(editor, model)
        {
            Model = model;
        }

        public new T Model { get; }
    }
}
