/*
 * Tree node for a workflow whose children are view nodes for the web views among its items that
 * pass the filter, kept in item order. The workflow node itself overrides IsValid to false.
 */
using System;
using System.Linq;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Controls.Routes
{
    public class WorkflowNodeViewModel : NodeViewModel
    {
        public override string Icon => "WorkflowFileIcon";
        public override bool IsValid => false;
        
        public WorkflowNodeViewModel(Workflow workflow, Predicate<Entity> filter)
        {
            Name = workflow.Name;
            foreach (var view in workflow.Items.OfType<WebView>())
            {
                // The filter is called without a null check, so callers must always pass one.
                if(!filter(view))
                    continue;
                Items.Add(new ViewNodeViewModel(view));
            }
        }
    }
}
