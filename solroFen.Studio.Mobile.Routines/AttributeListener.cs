/*
 * Clears references to a removed domain attribute from workflows that are open in workflow
 * editors. OnAttributeRemoved walks every FileAsset in the attribute's owning solution and finds a
 * WorkflowEditor showing that file. It passes the editor's in-memory workflow to UpdateWorkflow,
 * which sends each item by type to UpdateForm, UpdateTabBar or UpdateSetters. Each of those nulls
 * out matching references rather than removing elements, and returns whether it changed anything,
 * so one log entry is written for each changed workflow.
 */
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;
using System.Linq;

namespace solroFen.Studio.Mobile.Routines;

internal class AttributeListener : IAttributeListener
{
    private readonly Workspace _workspace;
    private readonly IWorkflowLogger _logger;

    public AttributeListener(Workspace workspace, IWorkflowLogger logger)
    {
        _workspace = workspace;
        _logger = logger;
    }

    public void OnAttributeRemoved(DomainAttribute domainAttribute)
    {
        foreach (var file in domainAttribute.OwningClass.Solution.AllItems.OfType<FileAsset>())
        {
            // Files without an open workflow editor are skipped, so workflows that exist only on
            // disk keep their references.
            var editor = _workspace.Editors.OfType<WorkflowEditor>().FirstOrDefault(e => e.File == file);
            if (editor != null)
            {
                UpdateWorkflow(editor.Workflow, domainAttribute);
            }
        }
    }

    private void UpdateWorkflow(Core.Entities.Workflow.Workflow? workflow, DomainAttribute domainAttribute)
    {
        if (workflow == null)
        {
            return;
        }

        var update = false;
        foreach (var item in workflow.Items)
        {
            if (item is Form form)
            {
                // The |= operator always evaluates its right side, so every item is cleaned even
                // after an earlier item has reported a change.
                update |= UpdateForm(form, domainAttribute);
            }
            else if (item is TabBar tabBar)
            {
                update |= UpdateTabBar(tabBar, domainAttribute);
            }
            else if (item is AttributeValueAction action)
            {
                update |= UpdateSetters(action, domainAttribute);
            }
        }

        if (update)
        {
            _logger.Log(workflow, $"Removed attribute '{domainAttribute}' from workflow '{workflow}'.");
        }
    }

    private bool UpdateForm(Form form, DomainAttribute domainAttribute)
    {
        var update = false;
        // A field matches when the Attributes collection of its Attribute contains the removed
        // attribute. Clearing the property leaves Fields itself unchanged, so the Where
        // enumeration stays valid.
        foreach (var field in form.Fields.Where(f => f.Attribute?.Attributes.Contains(domainAttribute) == true))
        {
            field.Attribute = null;
            update = true;
        }

        return update;
    }

    private bool UpdateTabBar(TabBar tabBar, DomainAttribute domainAttribute)
    {
        var update = false;
        foreach (var tab in tabBar.Tabs.Where(t => t.ChildList?.Attributes.Contains(domainAttribute) == true))
        {
            tab.ChildList = null;
            update = true;
        }

        return update;
    }

    private bool UpdateSetters(AttributeValueAction attributeValueAction, DomainAttribute domainAttribute)
    {
        var update = false;
        // Unlike fields and tabs, setters are matched by direct equality with the removed
        // attribute.
        foreach (var setter in attributeValueAction.Setters.Where(s => s.Attribute == domainAttribute))
        {
            setter.Attribute = null;
            update = true;
        }

        return update;
    }
}
