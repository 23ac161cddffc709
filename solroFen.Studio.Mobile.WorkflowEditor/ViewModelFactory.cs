/*
 * Resolves a translatable-text view model from the kernel for a workflow item and fills its text
 * with the item's name.
 */
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.TranslatableText;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.WorkflowEditor
{
    public class ViewModelFactory
    {
        private readonly IApplicationKernel _kernel;
        public ViewModelFactory(IApplicationKernel kernel)
        {
            _kernel = kernel;
        }

        internal TranslatableTextViewModel CreateTranslatableText(WorkflowItem item)
        {
            // Needs item and item.Project to be non-null, since the solution is read through both.
            var result = _kernel.Resolve<TranslatableTextViewModel>(item.Project.Solution);
            result.Text = item.Name;
            return result;            
        }
    }
}
