/*
 * When a domain class is removed, clears references to it in workflows. For each file asset in the
 * class's solution, it looks for an open workflow editor with a loaded workflow. It then sets the
 * Binding of databound views and the Class of attribute-value actions to null wherever they point
 * at the removed class. Files without an open editor are skipped. The fields are assigned
 * directly, with no undo unit added. One log entry is written per workflow that changed.
 */
using System.Linq;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Routines.Managers;

internal class ClassListener(Workspace workspace, IWorkflowLogger logger) : IClassListener
{
    private readonly Workspace _workspace = workspace;
    private readonly IWorkflowLogger _logger = logger;

    public void OnClassRemoved(DomainClass domainClass)
    {
        var files = domainClass.Solution.AllItems.OfType<Core.Entities.SolutionItems.FileAsset>();
        foreach (var file in files)
        {
            // Only workflows open in an editor of this workspace are found, and only the first
            // editor for each file is used.
            var editor = _workspace.Editors.OfType<WorkflowEditor>().FirstOrDefault(e => e.File == file);
            if (editor != null && editor.Workflow != null)
                UpdateWorkflow(editor.Workflow, domainClass);
        }
    }

    private void UpdateWorkflow(Workflow workflow, DomainClass domainClass)
    {
        var termReferenceChanged = false;
        foreach (var workflowItem in workflow.Items)
        {
          // The non-short-circuit |= means every item is visited even after an earlier match. The
          // flag only decides whether to log.
          if (workflowItem is DataboundView views)
            termReferenceChanged |= UpdateBinding(views, domainClass);
          else if (workflowItem is AttributeValueAction action)
            termReferenceChanged |= UpdateClass(action, domainClass);
        }

        if (termReferenceChanged)
            _logger.Log(workflow, $"Removed class '{domainClass}' from workflow '{workflow}'.");
    }

    /// <summary>
    /// Returns true only when the binding matched and was cleared.
    /// </summary>
    private bool UpdateBinding(DataboundView databoundView, DomainClass domainClass)
    {
        if (databoundView.Binding == domainClass)
        {
            databoundView.Binding = null;

            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns true only when the action's class matched and was cleared.
    /// </summary>
    private bool UpdateClass(AttributeValueAction attributeValueAction, DomainClass domainClass)
    {
        if (attributeValueAction.Class == domainClass)
        {
            attributeValueAction.Class = null;

            return true;
        }

        return false;
    }
}
