/*
 * Builds workflow item view models through the kernel, passing the editor, the item and an
 * optional parent as resolve arguments, then sets Parent and calls Initialize. The non-generic
 * path first picks the class by scanning the calling assembly for a concrete view model whose base
 * type's first generic argument equals the item's runtime type.
 */
using System;
using System.Reflection;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.Workflow;
using System.Linq;

namespace solroFen.Studio.Core.WorkflowEditor;

public class ViewModelFactory
{
    private readonly WorkflowEditorViewModel _editor;
    private readonly IApplicationKernel        _kernel;

    public ViewModelFactory(WorkflowEditorViewModel editor, IApplicationKernel kernel)
    {
        _editor = editor;
        _kernel = kernel;
    }

    internal T CreateViewModel<T>(WorkflowItem workflowItem, IWorkflowItemViewModel parent = null) where T : class, IWorkflowItemViewModel
    {
        T result;
        if (parent != null)
        {
            result = _kernel.Resolve<T>(_editor, workflowItem, parent);
            result.Parent = parent;
        }
        else
            result = _kernel.Resolve<T>(_editor, workflowItem);

        result.Initialize();
        return result;
    }

    internal IWorkflowItemViewModel CreateViewModel(IWorkflowItem workflowItem, Assembly callingAssembly, IWorkflowItemViewModel parent = null)
    {
        var viewModelType = GetViewModelType(workflowItem, callingAssembly);

        // No match returns null, so callers must check the result.
        if (viewModelType is null)
            return null;

        IWorkflowItemViewModel result;
        if (parent != null)
        {
            result = _kernel.Resolve(viewModelType, _editor, workflowItem, parent) as IWorkflowItemViewModel;

            if (result != null)
            {
                result.Parent = parent;
            }
        } 
        else
            result = _kernel.Resolve(viewModelType, _editor, workflowItem) as IWorkflowItemViewModel;

        // Skipped when the cast yields null.
        result?.Initialize();
        return result;
    }
    
    private Type GetViewModelType(IWorkflowItem workflowItem, Assembly callingAssembly)
    {
        foreach (var type in callingAssembly.GetTypes().Where(t => t.IsAssignableTo(typeof(IWorkflowItemViewModel)) && !t.IsAbstract))
        {
            // Only the direct base type is read, and the match is exact, so subclasses of the item
            // type are not found; the first match in assembly order wins.
            var itemType = type.BaseType?.GetGenericArguments().FirstOrDefault();
            
            if (workflowItem.GetType() == itemType)
            {
                return type;
            }
        }

        return null;
    }
}
