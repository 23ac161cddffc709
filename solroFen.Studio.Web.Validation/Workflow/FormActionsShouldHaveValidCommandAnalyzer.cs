/*
 * Warns when a save, delete or create action view can be reached from a view that cannot carry out
 * that command. GetOwningViews follows incoming web edges backwards through items that are not
 * views until it reaches views. The evaluation keeps the views that are not forms, or for create
 * neither forms nor lists, and lists their names in the message. Other action modes pass without
 * any walk.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace solroFen.Studio.Web.Validation.Workflow
{
    internal class FormActionsShouldHaveValidCommandAnalyzer : Analyzer<ActionView>
    {
        public override string Id => "SWF0032";

        public override Severity Severity => Severity.Warning;

        public override string PropertyName => "ActionMode";

        protected override async Task<ValidationResult> EvaluateAsync(ActionView target, EntityCache context)
        {
            await Task.Yield();
            if (target.ActionMode is not ActionMode.Save and not ActionMode.Delete and not ActionMode.Create)
            {
                return ValidationResult.ValidResult;
            }

            // The new visited list is shared by the whole recursive walk, so each root is expanded
            // once and cycles through non-view items end.
            var owningViews = GetOwningViews(target, []);
            IEnumerable<WebView> invalidViews;
            if (target.ActionMode == ActionMode.Create)
            {
                // Example: a create action reached from a List and a Form passes, but a save
                // action reached from the same List is reported.
                invalidViews = owningViews.Where(o => o is not Form && o is not List).Distinct();
            }
            else
            {
                invalidViews = owningViews.Where(o => o is not Form).Distinct();
            }

            if (invalidViews.Any())
            {
                // Names are joined with a comma and a space, for example "Orders, Customers", in
                // the order the walk found them.
                var viewNames = string.Join(", ", invalidViews.Select(o => o.Name));
                return new ValidationResult
                {
                    Message = string.Format(Translations.FormActionsShouldHaveValidCommandMessage, target.Name, viewNames),
                    PropertyMessage = string.Format(Translations.FormActionsShouldHaveValidCommandPropertyMessage, viewNames)
                };
            }

            return ValidationResult.ValidResult;
        }

        private List<WebView> GetOwningViews(WorkflowItem target, List<WorkflowItem> visited)
        {
            var result = new List<WebView>();
            // Only WebEdge edges count. Other incoming edge kinds, and edges without a start item,
            // are skipped.
            foreach (var incomingEdge in target.IncomingEdges.OfType<WebEdge>().Select(tr => tr.StartItem))
            {
                // The check is on the root of the start item, matching what the list stores.
                if (incomingEdge != null && !visited.Contains(incomingEdge.Root))
                {
                    if (incomingEdge.Root is WebView view)
                    {
                        visited.Add(view);
                        result.Add(view);
                    }
                    else if (incomingEdge.Root != null)
                    {
                        visited.Add(incomingEdge.Root);
                        // A root that is not a view is marked visited before the recursion. The
                        // search then goes on from that root's own incoming edges, and the views
                        // it finds are added to this result.
                        result.AddRange(GetOwningViews(incomingEdge.Root, visited));
                    }
                }
            }

            return result;
        }
    }
}
